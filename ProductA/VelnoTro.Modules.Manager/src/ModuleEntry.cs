/*
 * Holds a module's tag, display name and enabled flag, and sorts entries alphabetically by name.
 */
using System;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Modules.Manager
{
    public class ModuleEntry : IComparable, IModuleEntry
    {
        public string ModuleTag { get; set; }
        public string ModuleName { get; set; }

        public override string ToString()
        {
            return ModuleName;
        }

        public int CompareTo(object obj)
        {
            // String CompareTo uses the current culture's rules, so the sort order can vary with
            // culture.
            return this.ModuleName.CompareTo((obj as ModuleEntry).ModuleName);
        }

        /// <summary>
        /// New entries start enabled.
        /// </summary>
        public bool Enabled = true;
    }
}
