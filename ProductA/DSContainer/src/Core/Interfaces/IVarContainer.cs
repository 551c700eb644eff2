/*
 * Defines read-only lookup of variables by name, type, existence and count. On top of that, it
 * defines reading a single value by variable name and row index.
 */
using DSContainer.Core.Variables;

namespace DSContainer.Core.Interfaces
{
  public interface IValueContainer : IVarContainer
  {
    object GetValue(string name, int index);
    T GetValue<T>(string name, int index);
  }

  public interface IVarContainer
  {
    bool DoesVarExist(string name);
    VariableType GetVarType(string name);

    string[] VarNames { get; }
    int VarCount { get; }
  };
}
