// Stand-in for SpreadsheetGear (a commercial library that is not served here): a block of cells
// with its value, number format, alignment, font, fill and borders, on EPPlus 4.5.3.3 cells.
using OfficeOpenXml;
using OfficeOpenXml.Style;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear
{
    internal class Range : IRange, IStyle, IBorders
    {
        private readonly Worksheet _sheet;
        private readonly int _row1;
        private readonly int _column1;
        private readonly int _row2;
        private readonly int _column2;

        public Range(Worksheet sheet, int row1, int column1, int row2, int column2)
        {
            _sheet = sheet;
            _row1 = row1;
            _column1 = column1;
            _row2 = row2;
            _column2 = column2;
        }

        internal int Rows
        {
            get { return _row2 - _row1 + 1; }
        }

        internal int Columns
        {
            get { return _column2 - _column1 + 1; }
        }

        internal ExcelRange Excel
        {
            get { return _sheet.Sheet.Cells[_row1 + 1, _column1 + 1, _row2 + 1, _column2 + 1]; }
        }

        private ExcelStyle ExcelStyle
        {
            get { return Excel.Style; }
        }

        public IRange this[int row, int column]
        {
            get { return this[row, column, row, column]; }
        }

        public IRange this[int row1, int column1, int row2, int column2]
        {
            get { return new Range(_sheet, _row1 + row1, _column1 + column1, _row1 + row2, _column1 + column2); }
        }

        /// <summary>
        /// The value of the top left cell; a set fills every cell of the range. A text beginning
        /// with = is the cells' formula, worked out at once so the cells hold its result.
        /// </summary>
        public object Value
        {
            get { return _sheet.Sheet.Cells[_row1 + 1, _column1 + 1].Value; }
            set
            {
                var text = value as string;
                if (text == null || !text.StartsWith("="))
                {
                    Excel.Value = value;
                    return;
                }

                Excel.Formula = text.Substring(1);
                Excel.Calculate();
            }
        }

        /// <summary>
        /// An empty format is the General one.
        /// </summary>
        public string NumberFormat
        {
            get { return ExcelStyle.Numberformat.Format; }
            set { ExcelStyle.Numberformat.Format = string.IsNullOrEmpty(value) ? "General" : value; }
        }

        public bool WrapText
        {
            get { return ExcelStyle.WrapText; }
            set { ExcelStyle.WrapText = value; }
        }

        /// <summary>
        /// Only Center and Right are kept: any other HAlign is written as Left, and any other
        /// EPPlus alignment, General included, reads back as Left, whereas SpreadsheetGear keeps
        /// each alignment as given.
        /// </summary>
        public HAlign HorizontalAlignment
        {
            get
            {
                switch (ExcelStyle.HorizontalAlignment)
                {
                    case ExcelHorizontalAlignment.Center:
                        return HAlign.Center;
                    case ExcelHorizontalAlignment.Right:
                        return HAlign.Right;
                    default:
                        return HAlign.Left;
                }
            }
            set
            {
                ExcelStyle.HorizontalAlignment = value == HAlign.Center ? ExcelHorizontalAlignment.Center
                    : value == HAlign.Right ? ExcelHorizontalAlignment.Right : ExcelHorizontalAlignment.Left;
            }
        }

        /// <summary>
        /// The value given is ignored: the setter always centres the cells vertically and the
        /// getter always reads Center, whereas SpreadsheetGear sets and reports the alignment asked
        /// for.
        /// </summary>
        public VAlign VerticalAlignment
        {
            get { return VAlign.Center; }
            set { ExcelStyle.VerticalAlignment = ExcelVerticalAlignment.Center; }
        }

        /// <summary>
        /// Width of the range's columns, in characters.
        /// </summary>
        public double ColumnWidth
        {
            get { return _sheet.Sheet.Column(_column1 + 1).Width; }
            set
            {
                for (int column = _column1; column <= _column2; column++)
                {
                    _sheet.Sheet.Column(column + 1).Width = value;
                }
            }
        }

        /// <summary>
        /// Height of the range's rows, in points.
        /// </summary>
        public double RowHeight
        {
            get { return _sheet.Sheet.Row(_row1 + 1).Height; }
            set
            {
                for (int row = _row1; row <= _row2; row++)
                {
                    _sheet.Sheet.Row(row + 1).Height = value;
                }
            }
        }

        public IFont Font
        {
            get { return new CellFont(ExcelStyle.Font); }
        }

        public IInterior Interior
        {
            get { return new Interior(ExcelStyle.Fill); }
        }

        /// <summary>
        /// The stand-in keeps no named styles: the style's font is the cells' own font.
        /// </summary>
        public IStyle Style
        {
            get { return this; }
        }

        public IBorders Borders
        {
            get { return this; }
        }

        public IBorder this[BordersIndex index]
        {
            get
            {
                Border border = ExcelStyle.Border;
                switch (index)
                {
                    case BordersIndex.EdgeLeft:
                        return new BorderSide(border.Left);
                    case BordersIndex.EdgeTop:
                        return new BorderSide(border.Top);
                    case BordersIndex.EdgeRight:
                        return new BorderSide(border.Right);
                    // Every index other than left, top and right falls here, diagonal and inside
                    // ones included, and gives the bottom edge, whereas SpreadsheetGear returns
                    // the border the index names.
                    default:
                        return new BorderSide(border.Bottom);
                }
            }
        }

        /// <summary>
        /// Merges the range into one cell; a single cell stays as it is.
        /// </summary>
        public void Merge()
        {
            if (_row1 != _row2 || _column1 != _column2)
            {
                Excel.Merge = true;
            }
        }

        public IComment AddComment(string text)
        {
            ExcelComment comment = _sheet.Sheet.Cells[_row1 + 1, _column1 + 1].AddComment(text, System.Environment.UserName);
            var shape = new CommentShape(_sheet, comment);
            _sheet.AddShape(shape);
            return shape;
        }
    }

    internal class CellFont : IFont
    {
        private readonly ExcelFont _font;

        public CellFont(ExcelFont font)
        {
            _font = font;
        }

        public string Name
        {
            get { return _font.Name; }
            set { _font.Name = value; }
        }

        public double Size
        {
            get { return _font.Size; }
            set { _font.Size = (float)value; }
        }

        public bool Bold
        {
            get { return _font.Bold; }
            set { _font.Bold = value; }
        }

        public bool Italic
        {
            get { return _font.Italic; }
            set { _font.Italic = value; }
        }

        public Color Color
        {
            get { return Colours.Read(_font.Color); }
            set { _font.Color.SetColor(value.ToDrawing()); }
        }

        /// <summary>
        /// Only a single underline or none is kept: any other underline style is written and read
        /// back as Single, whereas SpreadsheetGear keeps each style.
        /// </summary>
        public UnderlineStyle Underline
        {
            get { return _font.UnderLine ? UnderlineStyle.Single : UnderlineStyle.None; }
            set { _font.UnderLine = value != UnderlineStyle.None; }
        }

        /// <summary>
        /// A negative index leaves the automatic colour, which a new cell has.
        /// </summary>
        public int ColorIndex
        {
            get { return _font.Color.Indexed; }
            set
            {
                if (value >= 0)
                {
                    _font.Color.Indexed = value;
                }
            }
        }
    }

    internal class Interior : IInterior
    {
        private readonly ExcelFill _fill;

        public Interior(ExcelFill fill)
        {
            _fill = fill;
        }

        /// <summary>
        /// A solid fill; a fully transparent colour removes the fill.
        /// </summary>
        public Color Color
        {
            get { return _fill.PatternType == ExcelFillStyle.None ? Colors.Transparent : Colours.Read(_fill.BackgroundColor); }
            set
            {
                if (value.ToDrawing().A == 0)
                {
                    _fill.PatternType = ExcelFillStyle.None;
                    return;
                }

                _fill.PatternType = ExcelFillStyle.Solid;
                _fill.BackgroundColor.SetColor(value.ToDrawing());
            }
        }
    }

    /// <summary>
    /// One edge. EPPlus has one style per edge for what SpreadsheetGear keeps as line style and
    /// weight; as in Excel, giving a weight to an edge with no line draws a continuous one.
    /// </summary>
    internal class BorderSide : IBorder
    {
        private readonly ExcelBorderItem _item;

        public BorderSide(ExcelBorderItem item)
        {
            _item = item;
        }

        public BorderWeight Weight
        {
            get
            {
                switch (_item.Style)
                {
                    case ExcelBorderStyle.Hair:
                        return BorderWeight.Hairline;
                    case ExcelBorderStyle.Medium:
                        return BorderWeight.Medium;
                    case ExcelBorderStyle.Thick:
                        return BorderWeight.Thick;
                    default:
                        return BorderWeight.Thin;
                }
            }
            set { _item.Style = Compose(LineStyle == LineStyle.None ? LineStyle.Continuous : LineStyle, value); }
        }

        public LineStyle LineStyle
        {
            get
            {
                switch (_item.Style)
                {
                    case ExcelBorderStyle.None:
                        return LineStyle.None;
                    case ExcelBorderStyle.Double:
                        return LineStyle.Double;
                    default:
                        return LineStyle.Continuous;
                }
            }
            set { _item.Style = Compose(value, Weight); }
        }

        public Color Color
        {
            get { return Colours.Read(_item.Color); }
            set { _item.Color.SetColor(value.ToDrawing()); }
        }

        private static ExcelBorderStyle Compose(LineStyle lineStyle, BorderWeight weight)
        {
            if (lineStyle == LineStyle.None)
            {
                return ExcelBorderStyle.None;
            }

            if (lineStyle == LineStyle.Double)
            {
                return ExcelBorderStyle.Double;
            }

            switch (weight)
            {
                case BorderWeight.Hairline:
                    return ExcelBorderStyle.Hair;
                case BorderWeight.Medium:
                    return ExcelBorderStyle.Medium;
                case BorderWeight.Thick:
                    return ExcelBorderStyle.Thick;
                default:
                    return ExcelBorderStyle.Thin;
            }
        }
    }

    internal static class Colours
    {
        /// <summary>
        /// Reads an EPPlus colour written as ARGB hex; one never set reads as black.
        /// </summary>
        public static Color Read(ExcelColor color)
        {
            int argb;
            if (string.IsNullOrEmpty(color.Rgb) || !int.TryParse(color.Rgb, System.Globalization.NumberStyles.HexNumber, null, out argb))
            {
                return Colors.Black;
            }

            return Color.FromDrawing(System.Drawing.Color.FromArgb(argb));
        }
    }
}
