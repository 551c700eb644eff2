namespace DSContainer.Calculators
{
  public delegate bool ConfirmReplacementDelegate(string varName);

  /// <summary>
  /// Outcome of generating a variable: added, replaced an existing one, replacement declined, an
  /// expression that does not parse, or an existing variable with no one to confirm replacing it.
  /// </summary>
  public enum GenerateResultType
  {
    None,
    Adding,
    Replacement,
    ReplaceCanceled,
    BadSynax,
    VariableExistsAndGenerationNotAllowed
  }

  public delegate void ValueCalculatorDelegate(Core.Container container, int index);
}
