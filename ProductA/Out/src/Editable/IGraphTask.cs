/*
 * Groups the settable context a task needs: a work folder, a SpreadsheetGear worksheet and table
 * code, format options, text decoding and line coloring.
 */
using Out.SeriesColorizers;

namespace Out.Editable {
    public interface IGraphTask {
        // sheet info
        string workfolder { get; set; }
        SpreadsheetGear.IWorksheet sheet { get; set; }
        string tableCode { get; set; }
        IFormatOptions formatting { get; set; }

        ILocalizerV Localizer { get; set; }
        IVelnotroSeriesColorizer SeriesColorizer { get; set; }
    }
}
