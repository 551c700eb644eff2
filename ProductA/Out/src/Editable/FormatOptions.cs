/*
 * Keeps page layout settings (paper kind, orientation and four margins) and converts them to and
 * from a semicolon-separated key=value string and System.Drawing PageSettings. Each instance holds
 * a default string that the constructors parse at once. SetFormatting resets to that default
 * before applying a new string, and ToString writes the same format back, so its output can be
 * parsed again. Margins are kept in points, while PageSettings margins are in hundredths of an
 * inch, so the PageSettings paths convert with a 0.72 factor and its inverse.
 */
using System;
using System.Drawing.Printing;
using System.Globalization;

namespace Out.Editable
{
    public class FormatOptions : Out.IFormatOptions
    {
        #region private-fields

        /// <summary>
        /// Letter, portrait, and 72 points (one inch) on every margin; being readonly, only a
        /// constructor can replace it.
        /// </summary>
        private readonly string _defaultPaperSettings = "Size=Letter;Orientation=Portrait;Left=72;Right=72;Top=72;Bottom=72";

        #endregion

        public FormatOptions()
        {
            SetToDefaults();
        }

        /// <summary>
        /// The given string becomes this instance's default and is parsed at once, so it must
        /// follow the key=value rules of SetToSpecific.
        /// </summary>
        public FormatOptions(string paperSettings)
        {
            _defaultPaperSettings = paperSettings;
            SetToDefaults();
        }

        #region public-props

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public bool PortraitOrientation { get; set; }
        public string Name { get; set; }
        public PaperKind PageType { get; set; }

        #endregion

        public void SetToDefaults()
        {
            SetToSpecific(_defaultPaperSettings);
        }

        /// <summary>
        /// Resetting first makes keys absent from formattingString fall back to the default instead
        /// of keeping earlier values; for example, "Top=36" gives Top 36 and default values
        /// everywhere else.
        /// </summary>
        public void SetFormatting(string formattingString)
        {
            SetToDefaults();
            SetToSpecific(formattingString);
        }

        /// <summary>
        /// Applies each ';'-separated key=value part on top of the current values. Every part needs
        /// an '=' or entries[1] throws. Keys are case-sensitive and unknown ones are ignored. A
        /// margin that fails int.TryParse keeps its old value, and an Orientation other than
        /// Portrait or Landscape changes nothing. Size goes through Enum.Parse, which throws when
        /// the value is not a PaperKind name or number.
        /// </summary>
        private void SetToSpecific(string formattingString)
        {
            var parts = formattingString.Split(';');
            foreach (var part in parts)
            {
                var entries = part.Split('=');
                var key = entries[0];
                var value = entries[1];
                int n;

                switch (key)
                {
                    case "Size":
                        PageType = (PaperKind)Enum.Parse(typeof(PaperKind), value);
                        break;
                    case "Orientation":
                        if (value == "Portrait") PortraitOrientation = true;
                        if (value == "Landscape") PortraitOrientation = false;
                        break;
                    case "Left":
                        if (!int.TryParse(value, out n)) break;
                        Left = n;
                        break;
                    case "Right":
                        if (!int.TryParse(value, out n)) break;
                        Right = n;
                        break;
                    case "Top":
                        if (!int.TryParse(value, out n)) break;
                        Top = n;
                        break;
                    case "Bottom":
                        if (!int.TryParse(value, out n)) break;
                        Bottom = n;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Parses like SetToSpecific, but onto a fresh instance built from the Letter default,
        /// never a custom default; null or empty input returns that default unchanged.
        /// </summary>
        public static FormatOptions GetFormatting(string formattingString)
        {
            var formatOptions = new FormatOptions();
            if (string.IsNullOrEmpty(formattingString)) return formatOptions;
            var parts = formattingString.Split(';');
            foreach (var part in parts)
            {
                var entries = part.Split('=');
                var key = entries[0];
                var value = entries[1];
                int n;

                switch (key)
                {
                    case "Size":
                        formatOptions.PageType = (PaperKind)Enum.Parse(typeof(PaperKind), value);
                        break;
                    case "Orientation":
                        if (value == "Portrait") formatOptions.PortraitOrientation = true;
                        if (value == "Landscape") formatOptions.PortraitOrientation = false;
                        break;
                    case "Left":
                        if (!int.TryParse(value, out n)) break;
                        formatOptions.Left = n;
                        break;
                    case "Right":
                        if (!int.TryParse(value, out n)) break;
                        formatOptions.Right = n;
                        break;
                    case "Top":
                        if (!int.TryParse(value, out n)) break;
                        formatOptions.Top = n;
                        break;
                    case "Bottom":
                        if (!int.TryParse(value, out n)) break;
                        formatOptions.Bottom = n;
                        break;
                    default:
                        break;
                }
            }
            return formatOptions;
        }

        /// <summary>
        /// Hundredths of an inch to points, floored: 100 * 0.72 gives 72.
        /// </summary>
        private static int InchToPoint(double x)
        {
            int m = (int)(Math.Floor(x * 0.72));
            return m;
        }

        /// <summary>
        /// Inverse of InchToPoint, from points to hundredths of an inch, also floored, so
        /// fractional parts are dropped.
        /// </summary>
        private static int PointToInch(double x)
        {
            int m = (int)Math.Floor(x * 1.3888888888888888);
            return m;
        }

        /// <summary>
        /// Reads paper kind, orientation and margins from p; Name on the result stays null.
        /// </summary>
        public static FormatOptions GetFormatting(System.Drawing.Printing.PageSettings p)
        {
            return new FormatOptions
            {
                PageType = p.PaperSize.Kind,
                PortraitOrientation = !p.Landscape,
                Left = InchToPoint(p.Margins.Left),
                Right = InchToPoint(p.Margins.Right),
                Top = InchToPoint(p.Margins.Top),
                Bottom = InchToPoint(p.Margins.Bottom)
            };
        }

        /// <summary>
        /// Builds a new PaperSize whose RawKind is the numeric value of PageType, and converts the
        /// margins back to hundredths of an inch.
        /// </summary>
        public void SetFormatting(System.Drawing.Printing.PageSettings p)
        {
            var ps = new System.Drawing.Printing.PaperSize { RawKind = (int)this.PageType };
            p.Landscape = !this.PortraitOrientation;
            p.Margins.Left = PointToInch(this.Left);
            p.Margins.Top = PointToInch(this.Top);
            p.Margins.Right = PointToInch(this.Right);
            p.Margins.Bottom = PointToInch(this.Bottom);
            p.PaperSize = ps;
        }

        /// <summary>
        /// Writes numbers with the invariant culture. With the defaults this gives
        /// Size=Letter;Orientation=Portrait;Left=72;Right=72;Top=72;Bottom=72, the same format the
        /// parsers read.
        /// </summary>
        public override string ToString()
        {
            var culture = CultureInfo.InvariantCulture;
            string format = "";
            format += "Size=" + this.PageType + ";";
            format += this.PortraitOrientation ? "Orientation=Portrait" : "Orientation=Landscape";
            format += ";Left=" + this.Left.ToString(culture);
            format += ";Right=" + this.Right.ToString(culture);
            format += ";Top=" + this.Top.ToString(culture);
            format += ";Bottom=" + this.Bottom.ToString(culture);
            return format;
        }

        public static string PageSettingsToString(System.Drawing.Printing.PageSettings ps)
        {
            var formattingOptions = GetFormatting(ps);
            return formattingOptions.ToString();
        }
    }
}
