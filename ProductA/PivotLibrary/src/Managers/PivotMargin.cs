/*
 * Holds one page setup (paper kind, orientation and four margins) and updates it from a key/value
 * section. A new instance starts at Letter, portrait and 72 on every side. The copy constructor
 * starts from another instance, and ParseMargins then overwrites only the keys a section gives, so
 * one margin can be built on top of another.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using Out;

namespace PivotLibrary.Managers
{
    /// <summary>
    /// Named print margins of a table, read from a MARGIN! section of the print rules: Size,
    /// Orientation, Left, Right, Top and Bottom, as in the paper settings string. Keys a section
    /// leaves out keep the values of the margin it starts from.
    /// </summary>
    public class PivotMargin : IFormatOptions
    {
        public PivotMargin()
        {
            Name = string.Empty;
            PageType = PaperKind.Letter;
            PortraitOrientation = true;
            Left = Right = Top = Bottom = 72;
        }

        /// <summary>
        /// A null source leaves the defaults set by the parameterless constructor.
        /// </summary>
        public PivotMargin(PivotMargin source)
            : this()
        {
            if (source == null)
                return;
            Name = source.Name;
            PageType = source.PageType;
            PortraitOrientation = source.PortraitOrientation;
            Left = source.Left;
            Right = source.Right;
            Top = source.Top;
            Bottom = source.Bottom;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public bool PortraitOrientation { get; set; }
        public string Name { get; set; }
        public PaperKind PageType { get; set; }

        /// <summary>
        /// Keys are trimmed and lower-cased before matching; unknown keys and values that fail to
        /// parse are skipped, keeping the earlier value. Two keys that differ only in case or
        /// spaces are both applied, the one enumerated later winning.
        /// </summary>
        public void ParseMargins(Dictionary<string, string> section)
        {
            foreach (var pair in section)
            {
                var value = pair.Value.Trim();
                int n;
                switch (pair.Key.Trim().ToLower())
                {
                    case "size":
                        PaperKind kind;
                        // Paper names parse case-insensitively, so "a4" gives PaperKind.A4; a
                        // numeric string is accepted as well.
                        if (Enum.TryParse(value, true, out kind))
                            PageType = kind;
                        break;
                    case "orientation":
                        // Only "Landscape" in any case selects landscape; any other value, an
                        // empty one included, means portrait.
                        PortraitOrientation = !value.Equals("Landscape", StringComparison.OrdinalIgnoreCase);
                        break;
                    case "left":
                        // int.TryParse uses the current culture; a value such as "72.5" fails and
                        // leaves the margin as it was.
                        if (int.TryParse(value, out n)) Left = n;
                        break;
                    case "right":
                        if (int.TryParse(value, out n)) Right = n;
                        break;
                    case "top":
                        if (int.TryParse(value, out n)) Top = n;
                        break;
                    case "bottom":
                        if (int.TryParse(value, out n)) Bottom = n;
                        break;
                }
            }
        }
    }
}
