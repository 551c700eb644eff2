using Out.Editable;
using SpreadsheetGear;
using SpreadsheetGear.Shapes;

namespace Out.SeriesColorizers {
    /// <summary>
    /// The series colouring a graph task gets unless its Grapher sets its own: series i takes the
    /// i-th colour of the default palette; once the colours are used up, the next dash pattern.
    /// </summary>
    public class VelnotroSeriesColorizer : IVelnotroSeriesColorizer {
        private static readonly LineDashStyle[] Patterns = { LineDashStyle.Solid, LineDashStyle.Dash, LineDashStyle.RoundDot, LineDashStyle.LongDash };

        public void FormatLine( ILineFormat format, int index ) {
            Color[] colors = PaletteManager.GetPalette( "default" );
            int[] combination = new AttributesIterator().GetCombination( index, new[] { colors.Length, Patterns.Length } );
            format.ForeColor.RGB = colors[combination[0]];
            format.DashStyle = Patterns[combination[1]];
            format.Visible = true;
        }
    }
}
