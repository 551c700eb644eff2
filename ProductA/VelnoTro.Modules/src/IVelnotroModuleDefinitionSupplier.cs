using System.Windows.Forms;
using VelnoTro.Core.Interfaces;
using VelnoTro.Modules.CustomTabs;

namespace VelnoTro.Modules
{
    /// <summary>
    /// Supplies the definition object that describes an VelnoTro module.
    /// </summary>
    public interface IVelnotroModuleDefinitionSupplier
    {
        #region Methods

        IVelnotroModuleDefinition GetVelnotroModuleDefinition();

        #endregion
    }
}
