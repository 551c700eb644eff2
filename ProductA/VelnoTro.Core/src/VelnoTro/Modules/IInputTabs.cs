/*
 * Contract for a tab control of input pages that localizes and is linked to a parent module.
 */
using System.Windows.Forms;

using VelnoTro.Core.Interfaces;

namespace VelnoTro.Modules
{
    public interface IInputTabs
    {
        TabControl InputPages { get; }
        void Localize();
        void SetParentModule(IModuleExt module);
    }
}
