using SpreadsheetGear;

namespace Out.Editable
{
    /// <summary>
    /// The colours of the module charts: named palettes for series and the fixed colours of grids,
    /// contrasts, confidence bands and the male/female pairs. An unknown palette name gives the
    /// default palette, Stata's s2color.
    /// </summary>
    public static class PaletteManager
    {
        public static readonly Color GridColor = Color.FromArgb(217, 217, 217);
        public static readonly Color ContrastColor = Color.FromArgb(0, 0, 0);
        public static readonly Color ConfidenceColor = Color.FromArgb(191, 191, 191);
        public static readonly Color StataBlue = Color.FromArgb(26, 71, 111);
        public static readonly Color StataRed = Color.FromArgb(144, 53, 59);
        public static readonly Color MalesDark = Color.FromArgb(31, 73, 125);
        public static readonly Color MalesLight = Color.FromArgb(149, 179, 215);
        public static readonly Color FemalesDark = Color.FromArgb(149, 55, 53);
        public static readonly Color FemalesLight = Color.FromArgb(230, 185, 184);

        // Stata's s2color series colours: navy, maroon, forest green, dark orange, teal, cranberry,
        // lavender, khaki, sienna, emidblue, emerald, brown, erose, gold, bluish gray.
        private static readonly Color[] S2Color =
        {
            Color.FromArgb(26, 71, 111), Color.FromArgb(144, 53, 59), Color.FromArgb(85, 117, 47),
            Color.FromArgb(227, 126, 0), Color.FromArgb(110, 142, 132), Color.FromArgb(193, 5, 52),
            Color.FromArgb(147, 141, 210), Color.FromArgb(202, 194, 126), Color.FromArgb(160, 82, 45),
            Color.FromArgb(123, 146, 168), Color.FromArgb(45, 109, 102), Color.FromArgb(156, 136, 71),
            Color.FromArgb(191, 161, 156), Color.FromArgb(255, 210, 0), Color.FromArgb(217, 230, 235)
        };

        private static readonly Color[] Rainbow =
        {
            Color.FromArgb(228, 26, 28), Color.FromArgb(255, 127, 0), Color.FromArgb(230, 200, 0),
            Color.FromArgb(77, 175, 74), Color.FromArgb(55, 126, 184), Color.FromArgb(72, 61, 139),
            Color.FromArgb(152, 78, 163), Color.FromArgb(166, 86, 40), Color.FromArgb(247, 129, 191),
            Color.FromArgb(153, 153, 153)
        };

        public static Color[] GetPalette(string name)
        {
            switch (name)
            {
                case "rainbow":
                    return (Color[])Rainbow.Clone();
                default:
                    return (Color[])S2Color.Clone();
            }
        }
    }
}
