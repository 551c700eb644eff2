/*
 * Formats a SpreadsheetGear shape line, given the line's format and an integer index.
 */
using SpreadsheetGear.Shapes;

namespace Out.SeriesColorizers {
    public interface IVelnotroSeriesColorizer {
        void FormatLine( ILineFormat format, int index );
    }
}
