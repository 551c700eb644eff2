/*
 * Remembers the last imported file, null at first, and a filter index that starts at zero.
 */
using Velnotro.Settings;

namespace Velnotro.Core.Settings
{
    [Setting("RouteImportExport")]
    public class RouteImportExportOptions
    {
        public string? LastFileImport { get; set; }
        public int LastFilterIndex { get; set; }
    }
}
