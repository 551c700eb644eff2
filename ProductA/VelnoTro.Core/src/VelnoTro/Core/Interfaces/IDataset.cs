using System.Collections.Generic;

namespace VelnoTro.Core.Interfaces
{
    /// <summary>
    /// The variables of a loaded dataset, as the variables lists show them.
    /// </summary>
    public interface IDataset
    {
        IList<IVariable> GetAllVariables();
        int GetVarIndexByName(string name);
        IVariable GetVariable(int index);
    }
}
