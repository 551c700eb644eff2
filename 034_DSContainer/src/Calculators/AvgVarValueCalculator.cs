namespace DSContainer.Calculators
{
  public delegate bool ConfirmReplacementDelegate(string varName);

  /// <summary>
  /// Outcome of generating a variable: added, replaced an existing one, or replacement declined.
  /// </summary>
  public enum GenerateResultType
  {
    None,
    Adding,
    Replacement,
    ReplaceCanceled
  }

  public delegate void ValueCalculatorDelegate(Core.Container container, int index);
}
