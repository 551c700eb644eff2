/*
 * Collects settings for exporting one sheet: tab color, sheet name, title, table code, freeze
 * counts and the two switch values, margins and alternating row colors.
 */
using System.Collections.Generic;
using SpreadsheetGear;

namespace Out.Exporter
{
    public class ExportSheetOptions : Out.IExportSheetOptions
    {

        public Color TabColor { get; set; }

        public string SheetName { get; set; }

        public string TableTitle { get; set; }

        public string TableCode { get; set; }

        public int FreezeRowsCount { get; set; }

        public int FreezeColsCount { get; set; }

        public IFormatOptions Margins { get; set; }

        public List<Color> AlternatingRowsColors { get; set; }

        public int FreezeRowsSwitch { get; set; }

        public int FreezeColsSwitch { get; set; }

        /// <summary>
        /// Defaults are a transparent tab, no frozen rows or columns, FreezeRowsSwitch 30 and
        /// FreezeColsSwitch 20. Margins and AlternatingRowsColors stay null until set.
        /// </summary>
        public ExportSheetOptions()
        {
            TabColor = Colors.Transparent;
            FreezeRowsCount = 0;
            FreezeColsCount = 0;
            FreezeRowsSwitch = 30;
            FreezeColsSwitch = 20;
        }
    }
}
