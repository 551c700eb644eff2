/*
 * Holds a line's pattern, width and color as plain integers.
 */
namespace Out.Editable
{
    public class VelnotroLineStyle
    {
        public int LinePattern;
        public int LineWidth;
        public int LineColor;
    }
}
