/*
 * Carries what a graph-building step works with: a worksheet, a table code, a working folder, page
 * formatting, a localizer and a series colorizer, all set by the caller.
 */
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using Out.SeriesColorizers;

namespace Out.Editable
{
    public class GraphTask : IGraphTask
    {
        // обязательные настройки
        public string workfolder { get; set; }
        public IWorksheet sheet { get; set; }
        public string tableCode { get; set; }
        public IFormatOptions formatting { get; set; }
        public ILocalizerV Localizer { get; set; }
        public IVelnotroSeriesColorizer SeriesColorizer { get; set; }
    }
}
