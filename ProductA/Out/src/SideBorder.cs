using SpreadsheetGear;

namespace Out
{
    /// <summary>
    /// One side of a cell border: colour, thickness in pixels and line style.
    /// </summary>
    public class SideBorder
    {
        public Color Color { get; private set; }
        public int Thickness { get; private set; }
        public SideBorderStyle Style { get; private set; }

        public SideBorder(Color color, int thickness, SideBorderStyle style)
        {
            Color = color;
            Thickness = thickness;
            Style = style;
        }
    }
}
