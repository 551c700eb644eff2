namespace DSContainer.Formats
{
  /// <summary>
  /// Represents formats for displaing information about variables.
  /// "%" sign is omitted here.
  /// </summary>
  public enum FormatType
  {
    /// <summary>
    /// Format for fixed floating type (%fmt)
    /// </summary>
    f,
        
    /// <summary>
    /// Format for general floating type (%fmt)
    /// </summary>
    g,        
        
    /// <summary>
    /// Format for scientific notation (%fmt)
    /// </summary>
    E,

    /// <summary>
    /// Member names act as the format letters themselves, so renaming one changes the format text
    /// it stands for.
    /// </summary>
    x21,

    H16,

    L16,

    H8,

    L8,

    T,

    s
  }

  /// <summary>
  /// Represents date/time formats
  /// </summary>
  public enum DateTimeType
  {
    b,

    C,

    d,

    W,

    M,

    q,

    H,

    /// <summary>
    /// A full four digit year
    /// </summary>
    Y
  }
}
