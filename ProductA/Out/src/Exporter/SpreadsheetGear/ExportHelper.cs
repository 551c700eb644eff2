using System.Drawing;
using SpreadsheetGear;

namespace Out.Exporter.SpreadsheetGear
{
    public static class ExportHelper
    {
        /// <summary>
        /// Border thickness in pixels to a workbook line weight: 0 gives a hairline, 1 thin, 2
        /// medium, 3 and more thick.
        /// </summary>
        public static BorderWeight GetBorderWeight(int thickness)
        {
            if (thickness <= 0) return BorderWeight.Hairline;
            if (thickness == 1) return BorderWeight.Thin;
            if (thickness == 2) return BorderWeight.Medium;
            return BorderWeight.Thick;
        }

        /// <summary>
        /// The paper the sheets are printed on, A4, in points (210 x 297 mm).
        /// </summary>
        public static Size GetDefaultPaperSize()
        {
            return new Size(595, 842);
        }
    }
}
