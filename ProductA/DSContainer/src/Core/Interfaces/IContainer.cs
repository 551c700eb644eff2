using DSContainer.Core.Calculators;

namespace DSContainer.Core.Interfaces
{
  using Variables;

  /// <summary>
  /// Combines cell access from IValueContainer with variable lookup from IVarContainer. Rows are
  /// addressed by index and variables by name.
  /// </summary>
  public interface IContainer : IValueContainer, IVarContainer
  {
    /// <summary>
    /// Gets the row count of the container
    /// </summary>
    int Count { get; }

    bool DataTypePromotion { get; set; }

    string[] SortedVars { get; }

    string Label { get; set; }

    /// <summary>
    /// Performs row indexing.    
    /// </summary>
    /// <param name="varName">Name of variable</param>
    /// <param name="row">Row Index</param>
    /// <returns>Value at the specified row in the specified variable</returns>
    object this[string varName, int row] { get; set; }

    /// <summary>
    /// Occurs right after adding variable
    /// </summary>
    event VariableEventHandler VariableAdded;

    /// <summary>
    /// Occurs right after dropping variable
    /// </summary>
    event VariableEventHandler VariableDropped;

    event VariableEventHandler VariablePromoted;

    /// <summary>
    /// Adds one row to the container
    /// </summary>
    /// <returns>Index of new row</returns>
    int AddRow();

    /// <summary>
    /// Drops row at index from container
    /// </summary>
    void DropRow(int index);

    /// <summary>
    /// Returns the values of one variable as an array of T.
    /// </summary>
    T[] GetVariableData<T>(string varName);

    /// <summary>
    /// Adds new variable to the container
    /// </summary>
    bool AddVariable(VariableType type, string name);
    /// <summary>
    /// Reports the outcome as a bool rather than by throwing. This overload also supplies the value
    /// for the new variable.
    /// </summary>
    bool AddVariable(VariableType type, string name, object defaultValue);

    /// <summary>
    /// Removes variable from the container
    /// </summary>
    bool DropVariable(string name);

    /// <summary>
    /// Cell readers that return a number or text, whatever type the variable stores.
    /// </summary>
    double GetValueAsNumeric(string varName, int i);
    string GetValueAsString(string varName, int i);

    string GetVarFormat(string name);

    void SetValue(string name, int index, object value);

    /// <summary>
    /// Reorders rows by the given variables. params accepts one or several names.
    /// </summary>
    void Sort(params string[] varNames);
  }
}
