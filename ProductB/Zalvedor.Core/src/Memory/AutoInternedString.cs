namespace Zalvedor.Core.Memory;

/// <summary>
/// A string taken from a span and interned, so the many repeats of a short value (a cell name, a
/// data server id) share one string instance.
/// </summary>
public readonly struct AutoInternedString
{
    private readonly string? _value;

    private AutoInternedString(string value)
    {
        _value = value;
    }

    public static AutoInternedString Empty => new AutoInternedString(string.Empty);

    public static explicit operator AutoInternedString(ReadOnlySpan<char> span) =>
        new AutoInternedString(string.Intern(span.ToString()));

    /// <summary>
    /// The default value gives null.
    /// </summary>
    public static explicit operator string?(AutoInternedString s) => s._value;

    public override string ToString() => _value ?? string.Empty;
}
