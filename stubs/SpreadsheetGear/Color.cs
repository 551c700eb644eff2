// Stand-in for SpreadsheetGear (a commercial library that is not served here): the colour type and
// the named colours that Out uses. Cells and styles hand it to EPPlus as a System.Drawing.Color.
namespace SpreadsheetGear
{
    /// <summary>
    /// A colour held as one ARGB value.
    /// </summary>
    public struct Color
    {
        private readonly int _argb;

        private Color(int argb)
        {
            _argb = argb;
        }

        public static Color FromArgb(int alpha, int red, int green, int blue)
        {
            return new Color(System.Drawing.Color.FromArgb(alpha, red, green, blue).ToArgb());
        }

        public static Color FromArgb(int red, int green, int blue)
        {
            return FromArgb(255, red, green, blue);
        }

        public int ToArgb()
        {
            return _argb;
        }

        internal System.Drawing.Color ToDrawing()
        {
            return System.Drawing.Color.FromArgb(_argb);
        }

        internal static Color FromDrawing(System.Drawing.Color color)
        {
            return new Color(color.ToArgb());
        }

        public static bool operator ==(Color a, Color b)
        {
            return a._argb == b._argb;
        }

        public static bool operator !=(Color a, Color b)
        {
            return a._argb != b._argb;
        }

        public override bool Equals(object obj)
        {
            return obj is Color && ((Color)obj)._argb == _argb;
        }

        public override int GetHashCode()
        {
            return _argb;
        }

        public override string ToString()
        {
            return _argb.ToString("X8");
        }
    }

    /// <summary>
    /// Named colours, with the same values as System.Drawing's.
    /// </summary>
    public static class Colors
    {
        public static readonly Color Black = Color.FromArgb(255, 0, 0, 0);
        public static readonly Color Transparent = Color.FromArgb(0, 255, 255, 255);
        public static readonly Color Red = Color.FromArgb(255, 255, 0, 0);
        public static readonly Color Yellow = Color.FromArgb(255, 255, 255, 0);
        public static readonly Color Gray = Color.FromArgb(255, 128, 128, 128);
        public static readonly Color DimGray = Color.FromArgb(255, 105, 105, 105);
    }
}
