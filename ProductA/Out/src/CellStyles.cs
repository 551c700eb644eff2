/*
 * Holds one cell's visual style (font, colour, alignment, four borders, background, size limits
 * and a value format) and turns it into a Font and Border, CSS text or a flat key/value map. A
 * style starts from defaults or as a copy of another, then ParseStyles applies string settings
 * pairs keyed by upper-case names, recording them in IniData and, for origin calls, also in
 * OriginIniData. OverloadWith replays another style's origin pairs over this one, so layering only
 * works if that source was parsed with isOrigin true. GetCssStyle and GetXmlStyles both build on
 * GetStyleDictionary, and GetXmlStyles adds the size and format entries. Equality and hashing
 * compare style values, not the recorded pairs.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Out
{
    using System;
    using System.Globalization;
    using System.Text;

    using SpreadsheetGear;

    using ColorEx = System.Drawing.Color;

    /// <summary>
    /// All style values are public fields or settable properties, and GetHashCode reads them, so an
    /// instance used as a dictionary or set key must not be changed afterwards.
    /// </summary>
    public class CellStyles
    {
        /// <summary>
        /// Gives a style with every value at its default by passing null down to the copy
        /// constructor.
        /// </summary>
        public CellStyles()
            : this(null)
        {
        }

        /// <summary>
        /// Copies c without its origin pairs; a null c gives the defaults.
        /// </summary>
        public CellStyles(CellStyles c)
            : this(c, false)
        {
            
        }
        
        /// <summary>
        /// Copies every style value and IniData from c, or takes the defaults when c is null. Name
        /// is not copied, so the new style starts with a null Name. OriginIniData is copied only
        /// when isOriginal is true; otherwise it starts empty, and OverloadWith using the copy as
        /// source then applies nothing.
        /// </summary>
        public CellStyles(CellStyles c, bool isOriginal)
        {
            this.FontFamily = c == null ? FontFamilyDefault : c.FontFamily;
            this.FontSize = c == null ? FontSizeDefault : c.FontSize;

            this.IsBold = c == null ? false : c.IsBold;
            this.IsItalic = c == null ? false : c.IsItalic;

            this.Color = c == null ? ColorDefault : c.Color;
            // Default alignment is Far, which GetStyleDictionary writes as text-align right.
            this.Alignment = c == null ? StringAlignment.Far : c.Alignment;

            this.BorderTopColor = c == null ? BorderColorDefault : c.BorderTopColor;
            this.BorderTopWidth = c == null ? BorderWidthDefault : c.BorderTopWidth;
            this.BorderTopStyle = c == null ? BorderStyleDefault : c.BorderTopStyle;

            this.BorderBottomColor = c == null ? BorderColorDefault : c.BorderBottomColor;
            this.BorderBottomWidth = c == null ? BorderWidthDefault : c.BorderBottomWidth;
            this.BorderBottomStyle = c == null ? BorderStyleDefault : c.BorderBottomStyle;

            this.BorderRightColor = c == null ? BorderColorDefault : c.BorderRightColor;
            this.BorderRightWidth = c == null ? BorderWidthDefault : c.BorderRightWidth;
            this.BorderRightStyle = c == null ? BorderStyleDefault : c.BorderRightStyle;

            this.BorderLeftColor = c == null ? BorderColorDefault : c.BorderLeftColor;
            this.BorderLeftWidth = c == null ? BorderWidthDefault : c.BorderLeftWidth;
            this.BorderLeftStyle = c == null ? BorderStyleDefault : c.BorderLeftStyle;

            this.BgColor = c == null ? BgColorDefault : c.BgColor;

            this.MaxWidth = c == null ? WidthDefault : c.MaxWidth;
            this.MinWidth = c == null ? MinWidthDefault : c.MinWidth;
            this.Height = c == null ? HeightDefault : c.Height;
            
            this.ValuesFormat = c == null ? ValuesFormatDefault : c.ValuesFormat;

            // Fresh dictionaries, so later ParseStyles calls on the copy never change the recorded
            // pairs of c.
            this.IniData = new Dictionary<string, string>();
            this.OriginIniData = new Dictionary<string, string>();

            if (c != null && c.IniData != null)
            {
                foreach (KeyValuePair<string, string> item in c.IniData)
                {
                    this.IniData.Add(item.Key, item.Value);
                }
            }

            if (c != null && c.IniData != null)
            {
                if (isOriginal)
                {
                    foreach (KeyValuePair<string, string> item in c.OriginIniData)
                    {
                        this.OriginIniData.Add(item.Key, item.Value);
                    }
                }
            }
        }
            
        /// <summary>
        /// Two styles are equal when every style value matches; IniData, OriginIniData and a blank
        /// Name play no part.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj is CellStyles)
            {
                var p = obj as CellStyles;
                
                // Names decide only when both are non-empty: "a" against "b" is unequal at once,
                // but "a" against null or "" falls through to the value comparison.
                if (this.Name != p.Name && !string.IsNullOrEmpty(this.Name) && !string.IsNullOrEmpty(p.Name))
                {
                    return false;
                }


                // Each line ANDs in one field; this set of fields is the same one GetHashCode
                // combines, which keeps equal styles on equal hashes.
                var r = this.FontFamily == p.FontFamily;
                r = r && this.ValuesFormat == p.ValuesFormat;
                r = r && this.FontSize == p.FontSize;
                r = r && this.IsBold == p.IsBold;
                r = r && this.IsItalic == p.IsItalic;
                r = r && this.Color == p.Color;
                r = r && this.Alignment == p.Alignment;
                r = r && this.BgColor == p.BgColor;
                r = r && this.BorderTopColor == p.BorderTopColor;
                r = r && this.BorderTopWidth == p.BorderTopWidth;
                r = r && this.BorderTopStyle == p.BorderTopStyle;
                r = r && this.BorderBottomColor == p.BorderBottomColor;
                r = r && this.BorderBottomWidth == p.BorderBottomWidth;
                r = r && this.BorderBottomStyle == p.BorderBottomStyle;
                r = r && this.BorderRightColor == p.BorderRightColor;
                r = r && this.BorderRightWidth == p.BorderRightWidth;
                r = r && this.BorderRightStyle == p.BorderRightStyle;
                r = r && this.BorderLeftColor == p.BorderLeftColor;
                r = r && this.BorderLeftWidth == p.BorderLeftWidth;
                r = r && this.BorderLeftStyle == p.BorderLeftStyle;
                r = r && this.MaxWidth == p.MaxWidth;
                r = r && this.Height == p.Height;
                r = r && this.MinWidth == p.MinWidth;

                return r;
            }

            return false;
        }

        /// <summary>
        /// Leaves Name out because Equals can treat differently named styles as equal. Uses a
        /// multiply-by-39-and-add scheme; int arithmetic wraps on overflow in the default unchecked
        /// context. FontFamily and ValuesFormat must be non-null here, since their GetHashCode is
        /// called directly.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = 19;

            hash = hash * 39 + this.FontFamily.GetHashCode();
            hash = hash * 39 + this.ValuesFormat.GetHashCode();
            hash = hash * 39 + this.FontSize.GetHashCode();
            hash = hash * 39 + this.IsBold.GetHashCode();
            hash = hash * 39 + this.IsItalic.GetHashCode();
            hash = hash * 39 + this.Color.GetHashCode();
            // Enum values are added as their underlying int.
            hash = hash * 39 + (int)this.Alignment;
            hash = hash * 39 + this.BorderTopColor.GetHashCode();
            hash = hash * 39 + this.BorderTopWidth.GetHashCode();
            hash = hash * 39 + (int)this.BorderTopStyle;
            hash = hash * 39 + this.BorderBottomColor.GetHashCode();
            hash = hash * 39 + this.BorderBottomWidth.GetHashCode();
            hash = hash * 39 + (int)this.BorderBottomStyle;
            hash = hash * 39 + this.BorderRightColor.GetHashCode();
            hash = hash * 39 + this.BorderRightWidth.GetHashCode();
            hash = hash * 39 + (int)this.BorderRightStyle;
            hash = hash * 39 + this.BorderLeftColor.GetHashCode();
            hash = hash * 39 + this.BorderLeftWidth.GetHashCode();
            hash = hash * 39 + (int)this.BorderLeftStyle;
            hash = hash * 39 + this.BgColor.GetHashCode();
            hash = hash * 39 + this.MaxWidth.GetHashCode();
            hash = hash * 39 + this.Height.GetHashCode();
            hash = hash * 39 + this.MinWidth.GetHashCode();
       
            return hash;
        }

        /// <summary>
        /// Returns Name, which is null until a caller sets it.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        #region Constants

        /// <summary>
        /// Defaults used by the constructor when there is no source style; several also serve as
        /// ParseStyles fallbacks for unreadable numbers.
        /// </summary>
        private const string FontFamilyDefault = "Times New Roman";
        private const string ValuesFormatDefault = "";
        private const int FontSizeDefault = 12;
        /// <summary>
        /// Colors.Black and Colors.Transparent are also the fallbacks ParseStyles passes to
        /// GetColor for text and background.
        /// </summary>
        private static readonly Color ColorDefault = Colors.Black;
        private const StringAlignment AlingDefault = StringAlignment.Far;
        private const int BorderWidthDefault = 1;
        private const SideBorderStyle BorderStyleDefault = SideBorderStyle.None;
        private static readonly Color BgColorDefault = Colors.Transparent;
        private static readonly Color BorderColorDefault = Colors.Black;
        /// <summary>
        /// WidthDefault seeds MaxWidth and is also the ParseStyles fallback for both MAXWIDTH and
        /// MINWIDTH.
        /// </summary>
        private const float WidthDefault = 80F;
        private const float MinWidthDefault = 40F;
        private const float HeightDefault = 17F;

        #endregion

        #region Properties

        /// <summary>
        /// Set from the FONT key and passed to the Font constructor as the family name.
        /// </summary>
        public string FontFamily;

        /// <summary>
        /// Set from the PRECISION key, exported as-is by GetXmlStyles and also reachable through
        /// ValuesFormatString.
        /// </summary>
        public string ValuesFormat;

        /// <summary>
        /// Whole points; written to CSS as "&lt;n&gt;pt" and used as the Font size.
        /// </summary>
        public int FontSize;

        public bool IsBold;

        public bool IsItalic;
        public Color Color;

        public StringAlignment Alignment;
        
        
        /// <summary>
        /// Each side has a colour, width and style; a side whose style is SideBorderStyle.None is
        /// left out of both Border and the CSS output, whatever its colour and width.
        /// </summary>
        public Color BorderTopColor;

        public int BorderTopWidth;

        public SideBorderStyle BorderTopStyle;
        
        public Color BorderBottomColor;

        public int BorderBottomWidth;

        public SideBorderStyle BorderBottomStyle;
       
        public Color BorderRightColor;

        public int BorderRightWidth;

        public SideBorderStyle BorderRightStyle;
       
        public Color BorderLeftColor;

        public int BorderLeftWidth;

        public SideBorderStyle BorderLeftStyle;
        
        public Color BgColor;

        /// <summary>
        /// Only stored, compared and exported by GetXmlStyles; nothing here enforces MinWidth not
        /// exceeding MaxWidth.
        /// </summary>
        public float MaxWidth { get; set; }
        
        public float MinWidth { get; set; }
        
        public float Height { get; set; }

        private Font _font;
        private Border _border;

        /// <summary>
        /// Builds a new Font on every read from the family, size and flags; for example IsBold and
        /// IsItalic both true give Italic | Bold. _font only keeps the last one built.
        /// </summary>
        public Font Font
        {
            get
            {
                var style = FontStyle.Regular;
                if (this.IsItalic)
                {
                    style |= FontStyle.Italic;
                }

                if (this.IsBold)
                {
                    style |= FontStyle.Bold;
                }

                this._font = new Font(this.FontFamily, this.FontSize, style);

                return this._font;
            }
        }

        /// <summary>
        /// ForeColor, BackColor and HorizontalAlignment are read-only views of Color, BgColor and
        /// Alignment.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return this.Color;
            }
        }

        public Color BackColor
        {
            get
            {
                return this.BgColor;
            }
        }

        /// <summary>
        /// Builds a new Border on every read, passing the sides in left, top, right, bottom order,
        /// with null for each side whose style is None.
        /// </summary>
        public Border Border {
            get
            {
                this._border = new Border(this.BorderLeftStyle == SideBorderStyle.None ? (SideBorder)null : new SideBorder(this.BorderLeftColor, this.BorderLeftWidth, this.BorderLeftStyle),
                                     this.BorderTopStyle == SideBorderStyle.None ? (SideBorder)null : new SideBorder(this.BorderTopColor, this.BorderTopWidth, this.BorderTopStyle),
                                     this.BorderRightStyle == SideBorderStyle.None ? (SideBorder)null : new SideBorder(this.BorderRightColor, this.BorderRightWidth, this.BorderRightStyle),
                                     this.BorderBottomStyle == SideBorderStyle.None ? (SideBorder)null : new SideBorder(this.BorderBottomColor, this.BorderBottomWidth, this.BorderBottomStyle));
            
                return this._border;            
            }
        }


        /// <summary>
        /// Not set by any constructor; used by ToString, as {0} in GetCssStyle and in the loose
        /// name check of Equals.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Every pair ever passed to ParseStyles, latest value per key, including keys no case
        /// handles.
        /// </summary>
        public Dictionary<string, string> IniData;
        
        /// <summary>
        /// Only the pairs from ParseStyles calls with isOrigin true; OverloadWith replays these
        /// onto another style.
        /// </summary>
        public Dictionary<string, string> OriginIniData;
        
        #endregion

        public StringAlignment HorizontalAlignment 
        {
            get
            {
                return this.Alignment;
            }
        }

        /// <summary>
        /// Reads and writes the same ValuesFormat field.
        /// </summary>
        public string ValuesFormatString
        {
            get
            {
                return this.ValuesFormat;
            }

            set
            {
                this.ValuesFormat = value;
            }
        }

        /// <summary>
        /// Rewrites each CSS key as joined capitalised words, e.g. "background-color" becomes
        /// "background color" and then "BackgroundColor", and then adds the format and the three
        /// sizes. None of the converted CSS keys equals the four added names, so the Add calls do
        /// not collide.
        /// </summary>
        public Dictionary<string, string> GetXmlStyles()
        {
            var localStyles = this.GetStyleDictionary();
            var styles = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> item in localStyles)
            {
                styles.Add(ToCamelCase(item.Key.Replace('-', ' ')), item.Value);
            }

            styles.Add("ValuesFormat", this.ValuesFormat);
            // float.ToString uses the current culture, so 17.5 may come out as "17,5" on some
            // systems.
            styles.Add("Height", this.Height.ToString());
            styles.Add("MinWidth", this.MinWidth.ToString());
            styles.Add("MaxWidth", this.MaxWidth.ToString());

            return styles;
        }

        /// <summary>
        /// Applies settings pairs to this style. A null ini changes nothing. Keys are matched
        /// case-sensitively, and unknown keys are only recorded. Without isOrigin the pairs are not
        /// kept for OverloadWith.
        /// </summary>
        public void ParseStyles(Dictionary<string, string> ini, bool isOrigin = false)
        {
            if (ini == null)
            {
                return;
            }

            // The first pass records the raw pairs, overwriting earlier values of the same key,
            // before any is interpreted; if the second pass throws, the pairs stay recorded while
            // some fields may be left unapplied.
            foreach (var propertiesRow in ini)
            {
                if (this.IniData.ContainsKey(propertiesRow.Key))
                {
                    this.IniData[propertiesRow.Key] = propertiesRow.Value;
                }
                else
                {
                    this.IniData.Add(propertiesRow.Key, propertiesRow.Value);
                }

                if (isOrigin)
                {
                    if (this.OriginIniData.ContainsKey(propertiesRow.Key))
                    {
                        this.OriginIniData[propertiesRow.Key] = propertiesRow.Value;
                    }
                    else
                    {
                        this.OriginIniData.Add(propertiesRow.Key, propertiesRow.Value);
                    }
                }
            }

            
            // The second pass maps known upper-case keys onto fields; unknown keys reach the
            // default case and change nothing.
            foreach (var item in ini)
            {
                switch (item.Key)
                {
                    case "PRECISION":
                        this.ValuesFormat = item.Value;
                        break;
                    case "HEIGHT":
                        float h;
                        // Unreadable text resets Height to HeightDefault, 17, rather than keeping
                        // the previous value.
                        if (!float.TryParse(item.Value, out h))
                        {
                            h = HeightDefault;
                        }

                        this.Height = h;
                        break;
                    case "MAXWIDTH":
                        float w;
                        if (!float.TryParse(item.Value, out w))
                        {
                            w = WidthDefault;
                        }

                        this.MaxWidth = w;
                        break;
                    case "MINWIDTH":
                        float mw;
                        // An unreadable MINWIDTH becomes WidthDefault, 80, the same fallback as
                        // MAXWIDTH.
                        if (!float.TryParse(item.Value, out mw))
                        {
                            mw = WidthDefault;
                        }

                        this.MinWidth = mw;
                        break;
                    case "FONT":
                        this.FontFamily = item.Value;
                        break;
                    case "ITALIC":
                        this.IsItalic = GetBoolValue(item.Value);
                        break;
                    case "BOLD":
                        this.IsBold = GetBoolValue(item.Value);
                        break;
                    case "FONT_SIZE":
                        int v;
                        // Unreadable text resets FontSize to 12.
                        if (!int.TryParse(item.Value, out v))
                        {
                            this.FontSize = FontSizeDefault;
                        }
                        else
                        {
                            this.FontSize = v;
                        }

                        break;
                    case "ALIGN":

                        // Matching is case-sensitive: "left" or any other unlisted value gives
                        // Center.
                        switch (item.Value)
                        {
                            case "Left":
                                this.Alignment = StringAlignment.Near;
                                break;
                            case "Right":
                                this.Alignment = StringAlignment.Far;
                                break;
                            case "Center":
                                this.Alignment = StringAlignment.Center;
                                break;
                            default:
                                this.Alignment = StringAlignment.Center;
                                break;
                        }

                        break;
                    case "BORDER_TOP_WIDTH":
                        // Unreadable widths become 1 via GetBorderWidth.
                        this.BorderTopWidth = GetBorderWidth(item.Value);
                        break;
                    case "BORDER_BOTTOM_WIDTH":
                        this.BorderBottomWidth = GetBorderWidth(item.Value);
                        break;
                    case "BORDER_RIGHT_WIDTH":
                        this.BorderRightWidth = GetBorderWidth(item.Value);
                        break;
                    case "BORDER_LEFT_WIDTH":
                        this.BorderLeftWidth = GetBorderWidth(item.Value);
                        break;
                    case "BORDER_LEFT_STYLE":
                        // GetBorderStyle throws on text that is not a SideBorderStyle name, which
                        // stops the rest of this pass.
                        this.BorderLeftStyle = GetBorderStyle(item.Value);
                        break;
                    case "BORDER_RIGHT_STYLE":
                        this.BorderRightStyle = GetBorderStyle(item.Value);
                        break;
                    case "BORDER_BOTTOM_STYLE":
                        this.BorderBottomStyle = GetBorderStyle(item.Value);
                        break;
                    case "BORDER_TOP_STYLE":
                        this.BorderTopStyle = GetBorderStyle(item.Value);
                        break;
                    case "BORDER_TOP_COLOR":
                        // Unreadable colour text gives black; BGCOLOR below falls back to
                        // transparent instead.
                        this.BorderTopColor = GetColor(item.Value, Colors.Black);
                        break;
                    case "BORDER_BOTTOM_COLOR":
                        this.BorderBottomColor = GetColor(item.Value, Colors.Black);
                        break;
                    case "BORDER_RIGHT_COLOR":
                        this.BorderRightColor = GetColor(item.Value, Colors.Black);
                        break;
                    case "BORDER_LEFT_COLOR":
                        this.BorderLeftColor = GetColor(item.Value, Colors.Black);
                        break;
                    case "COLOR":
                        this.Color = GetColor(item.Value, Colors.Black);
                        break;
                    case "BGCOLOR":
                        this.BgColor = GetColor(item.Value, Colors.Transparent);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gives the colour as a CSS hex value in RGBA order. For example,
        /// 0xFF336699 gives "#336699ff".
        /// </summary>
        private string GetColorName(Color scolor)
        {
            // Goes through the packed ARGB int to get a System.Drawing colour whose channels can
            // be read.
            var c = ColorEx.FromArgb(scolor.ToArgb());
            return string.Format("#{0:x2}{1:x2}{2:x2}{3:x2}", c.R, c.G, c.B, c.A);
        }

        /// <summary>
        /// nameFormat is a composite format whose {0} receives Name: ".{0}" with Name "hdr" gives
        /// ".hdr{ font-family:Times New Roman;" followed by one declaration per line and then " }".
        /// Values are not quoted, so a family name with spaces is written bare.
        /// </summary>
        public string GetCssStyle(string nameFormat)
        {
            var styles = this.GetStyleDictionary();

            var builder = new StringBuilder();

            builder.AppendFormat(nameFormat, this.Name);
            builder.Append("{ ");
            foreach (KeyValuePair<string, string> pair in styles)
            {
                // AppendLine after each declaration puts every property on its own line.
                builder.AppendFormat("{0}:{1};", pair.Key, pair.Value).AppendLine();
            }

            builder.Append(" }");

            return builder.ToString();
        }

        #region Utility

        /// <summary>
        /// Lower-cases first because TextInfo.ToTitleCase leaves all-upper-case words unchanged,
        /// then removes the spaces, so "font size" becomes "FontSize". The fixed "en" culture gives
        /// the same casing on every machine.
        /// </summary>
        private static string ToCamelCase(string text)
        {
            var cultureInfo = new CultureInfo("en");
            var txt = cultureInfo.TextInfo.ToTitleCase(text.ToLower());

            return txt.Replace(" ", "");
        }

        /// <summary>
        /// Shared source for GetCssStyle and GetXmlStyles. It always has font-family, font-size,
        /// text-align, color and background-color; font-style, font-weight and each border side
        /// appear only when set.
        /// </summary>
        private Dictionary<string, string> GetStyleDictionary()
        {
            string h;
            switch (this.Alignment)
            { 
                // Far maps to right and Center to center; Near and any other value map to left.
                case StringAlignment.Far:
                    h = "right";
                    break;
                case StringAlignment.Center:
                    h = "center";
                    break;                
                default:
                    h = "left";
                    break;
            }

            var res = new Dictionary<string, string>
            {
                { "font-family", this.FontFamily },
                { "font-size", string.Format("{0}pt", this.FontSize) },
                { "text-align", h },
                { "color", this.GetColorName(this.Color) },
                { "background-color", this.GetColorName(this.BgColor) },
            };

            if (this.IsItalic)
            {
                res.Add("font-style", "italic");
            }

            if (this.IsBold)
            {
                res.Add("font-weight", "bold");
            }

            // A side becomes e.g. "2px <style name> #000000ff": the width in px, the
            // SideBorderStyle member name as it stands, and the RGBA colour.
            if (this.BorderTopStyle != SideBorderStyle.None)
            {
                res.Add(
                    "border-top",
                    string.Format(
                        "{0}px {1} {2}", this.BorderTopWidth, Enum.GetName(typeof(SideBorderStyle), this.BorderTopStyle), this.GetColorName(this.BorderTopColor)));
            }

            if (this.BorderBottomStyle != SideBorderStyle.None)
            {
                res.Add(
                    "border-bottom",
                    string.Format("{0}px {1} {2}", this.BorderBottomWidth, Enum.GetName(typeof(SideBorderStyle), this.BorderBottomStyle), this.GetColorName(this.BorderBottomColor)));
            }

            if (this.BorderLeftStyle != SideBorderStyle.None)
            {
                res.Add(
                    "border-left",
                    string.Format("{0}px {1} {2}", this.BorderLeftWidth, Enum.GetName(typeof(SideBorderStyle), this.BorderLeftStyle), this.GetColorName(this.BorderLeftColor)));
            }

            if (this.BorderRightStyle != SideBorderStyle.None)
            {
                res.Add(
                    "border-right",
                    string.Format("{0}px {1} {2}", this.BorderRightWidth, Enum.GetName(typeof(SideBorderStyle), this.BorderRightStyle), this.GetColorName(this.BorderRightColor)));
            }

            return res;
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and throws ArgumentException for an unknown name; a numeric
        /// string is also accepted.
        /// </summary>
        private static SideBorderStyle GetBorderStyle(string value)
        {
            return (SideBorderStyle)Enum.Parse(typeof(SideBorderStyle), value);
        }

        /// <summary>
        /// Returns the System.Drawing colour. Converter exceptions are not caught here, so
        /// unreadable text throws; only a result that is not a colour gives defaultColor.
        /// </summary>
        public static ColorEx GetColor(string value, ColorEx defaultColor)
        {
            var converter = new ColorConverter();

            var result = converter.ConvertFromString(value);
            if (!(result is ColorEx))
            {
                return defaultColor;
            }

            return (ColorEx)result;
        }


        /// <summary>
        /// Same parse, but it returns the cell's Color type. The ParseStyles calls pick this
        /// overload because their Colors.* defaults are of that type. Text the converter cannot
        /// read also gives the default.
        /// </summary>
        public static Color GetColor(string value, Color defaultColor)
        {
            var converter = new ColorConverter();

            object result;
            try
            {
                result = converter.ConvertFromString(value);
            }
            catch (Exception)
            {
                return defaultColor;
            }
            if (!(result is ColorEx))
            {
                return defaultColor;
            }

            var c = (ColorEx)result;
            // Rebuilds the colour channel by channel in the cell's Color type, keeping alpha.
            return Color.FromArgb(c.A, c.R, c.G, c.B);
        }

        /// <summary>
        /// Any text int.TryParse rejects, including null, gives 1, the same as BorderWidthDefault;
        /// negative numbers pass through.
        /// </summary>
        private static int GetBorderWidth(string value)
        {
            int v;
            if (!int.TryParse(value, out v))
            {
                v = 1;
            }

            return v;
        }

        /// <summary>
        /// Accepts "true" or "false" in any case, and otherwise an integer where values above zero
        /// mean true: "1" gives true, "0" or "-3" false. Text that is neither leaves v false, since
        /// bool.TryParse sets it to false on failure.
        /// </summary>
        private static bool GetBoolValue(string value)
        {
            bool v;

            if (!bool.TryParse(value, out v))
            {
                int intValue;
                if (int.TryParse(value, out intValue))
                {
                    v = intValue > 0;
                }
            }

            return v;
        }

        /// <summary>
        /// Applies the other style's origin pairs on top of this one's values, so keys set there
        /// win and every other value stays as it is. The pairs also enter IniData but not
        /// OriginIniData, since isOrigin is false. cellStyles must not be null.
        /// </summary>
        public void OverloadWith(CellStyles cellStyles)
        {
            this.ParseStyles(cellStyles.OriginIniData, false);
        }
        #endregion
 }
}
