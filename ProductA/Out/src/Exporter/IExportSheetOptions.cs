/*
 * Describes how one exported worksheet should look as settable properties: its tab color, its
 * names and title, frozen row and column counts, margins and a list of colors for alternating
 * rows.
 */
using System;
using System.Collections.Generic;
using SpreadsheetGear;

namespace Out {
    public interface IExportSheetOptions {
        Color TabColor { get; set; }
        String SheetName { get; set; }
        String TableTitle { get; set; }
        String TableCode { get; set; }        
        int FreezeRowsCount { get; set; }
        int FreezeColsCount { get; set; }
        IFormatOptions Margins { get; set; }
        List<Color> AlternatingRowsColors { get; set; }

        int FreezeRowsSwitch { get; set; }
        int FreezeColsSwitch { get; set; }
    }
}
