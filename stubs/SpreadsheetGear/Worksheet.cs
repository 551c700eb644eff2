// Stand-in for SpreadsheetGear (a commercial library that is not served here): a worksheet with its
// window, page setup, tab and links, on an EPPlus 4.5.3.3 worksheet. EPPlus ties pictures and
// comment boxes to cells, so their places are worked out on save, from the final column widths and
// row heights.
using System.Collections.Generic;
using System.Xml;
using OfficeOpenXml;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear
{
    internal class Worksheet : IWorksheet, Advanced.Cells.IValues, ITab, IWorksheetWindowInfo, IPageSetup, IHyperlinks
    {
        private const string MainNamespace = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        private readonly List<ISavedShape> _shapes = new List<ISavedShape>();
        private bool _freezePanes;
        private int _splitRows;
        private int _splitColumns;
        private int _firstPageNumber = 1;

        public Worksheet(IWorkbook workbook, ExcelWorksheet sheet)
        {
            Workbook = workbook;
            Sheet = sheet;
            Cells = new Range(this, 0, 0, ExcelPackage.MaxRows - 1, ExcelPackage.MaxColumns - 1);
            Shapes = new WorksheetShapes(this);
        }

        internal ExcelWorksheet Sheet { get; private set; }

        public IWorkbook Workbook { get; private set; }

        public IRange Cells { get; private set; }

        public IShapes Shapes { get; private set; }

        public IHyperlinks Hyperlinks
        {
            get { return this; }
        }

        public IPageSetup PageSetup
        {
            get { return this; }
        }

        public IWorksheetWindowInfo WindowInfo
        {
            get { return this; }
        }

        public ITab Tab
        {
            get { return this; }
        }

        public string Name
        {
            get { return Sheet.Name; }
            set { Sheet.Name = value; }
        }

        public SheetVisibility Visible
        {
            get { return (SheetVisibility)(int)Sheet.Hidden; }
            set { Sheet.Hidden = (eWorkSheetHidden)(int)value; }
        }

        Color ITab.Color
        {
            get { return Color.FromDrawing(Sheet.TabColor); }
            set { Sheet.TabColor = value.ToDrawing(); }
        }

        public void SetText(int row, int column, string text)
        {
            Sheet.Cells[row + 1, column + 1].Value = text;
        }

        /// <summary>
        /// Marks the sheet's tab as selected; EPPlus 4.5.3.3 drops the flag when set through its view.
        /// </summary>
        internal void Select()
        {
            ((XmlElement)Sheet.WorksheetXml.GetElementsByTagName("sheetView", MainNamespace)[0]).SetAttribute("tabSelected", "1");
        }

        internal void AddShape(ISavedShape shape)
        {
            _shapes.Add(shape);
        }

        internal int ShapeCount
        {
            get { return _shapes.Count; }
        }

        internal IShape ShapeAt(int index)
        {
            return (IShape)_shapes[index];
        }

        internal void RemoveShape(ISavedShape shape)
        {
            _shapes.Remove(shape);
        }

        /// <summary>
        /// A drawing name not yet taken on this sheet, such as "Chart 2".
        /// </summary>
        internal string NewDrawingName(string kind)
        {
            int n = Sheet.Drawings.Count + 1;
            while (Sheet.Drawings[string.Format("{0} {1}", kind, n)] != null)
            {
                n++;
            }

            return string.Format("{0} {1}", kind, n);
        }

        /// <summary>
        /// Places the pictures and comment boxes and writes what EPPlus keeps no setting for.
        /// </summary>
        internal void Complete()
        {
            foreach (ISavedShape shape in _shapes)
            {
                shape.Place();
            }

            var pageSetup = (XmlElement)Sheet.WorksheetXml.GetElementsByTagName("pageSetup", MainNamespace)[0];
            // Without a pageSetup element in the sheet's XML, the first page number is never
            // written, whereas SpreadsheetGear saves it with the page setup.
            if (pageSetup != null)
            {
                pageSetup.SetAttribute("firstPageNumber", _firstPageNumber.ToString());
                pageSetup.SetAttribute("useFirstPageNumber", "1");
            }
        }

        /// <summary>
        /// Column width in pixels, as Excel draws it at 96 dpi.
        /// </summary>
        internal double ColumnPixels(int column)
        {
            return Sheet.Column(column + 1).Width * 7 + 5;
        }

        internal double RowPixels(int row)
        {
            return Sheet.Row(row + 1).Height * 96 / 72;
        }

        #region Hyperlinks

        /// <summary>
        /// The address argument is ignored and only subAddress becomes the link target, whereas
        /// SpreadsheetGear uses the address as the link's target.
        /// </summary>
        public void Add(IRange range, string address, string subAddress, string screenTip, string textToDisplay)
        {
            ExcelRange cell = ((Range)range).Excel;
            cell.Hyperlink = new ExcelHyperLink(subAddress, textToDisplay) { ToolTip = screenTip };
            cell.Value = textToDisplay;
        }

        #endregion

        #region Window

        public bool DisplayGridlines
        {
            get { return Sheet.View.ShowGridLines; }
            set { Sheet.View.ShowGridLines = value; }
        }

        public bool FreezePanes
        {
            get { return _freezePanes; }
            set
            {
                _freezePanes = value;
                ApplyPanes();
            }
        }

        public int SplitRows
        {
            get { return _splitRows; }
            set
            {
                _splitRows = value;
                ApplyPanes();
            }
        }

        public int SplitColumns
        {
            get { return _splitColumns; }
            set
            {
                _splitColumns = value;
                ApplyPanes();
            }
        }

        /// <summary>
        /// Kept only: EPPlus opens the scrolling pane at the first column after the frozen ones.
        /// </summary>
        public int ScrollColumn { get; set; }

        private void ApplyPanes()
        {
            if (_freezePanes)
            {
                Sheet.View.FreezePanes(_splitRows + 1, _splitColumns + 1);
            }
            else
            {
                Sheet.View.UnFreezePanes();
            }
        }

        #endregion

        #region Page setup

        public int FirstPageNumber
        {
            get { return _firstPageNumber; }
            set { _firstPageNumber = value; }
        }

        public bool CenterHorizontally
        {
            get { return Sheet.PrinterSettings.HorizontalCentered; }
            set { Sheet.PrinterSettings.HorizontalCentered = value; }
        }

        // Margins are given in points; EPPlus keeps them in inches.
        public double LeftMargin
        {
            get { return (double)Sheet.PrinterSettings.LeftMargin * 72; }
            set { Sheet.PrinterSettings.LeftMargin = (decimal)(value / 72); }
        }

        public double RightMargin
        {
            get { return (double)Sheet.PrinterSettings.RightMargin * 72; }
            set { Sheet.PrinterSettings.RightMargin = (decimal)(value / 72); }
        }

        public double TopMargin
        {
            get { return (double)Sheet.PrinterSettings.TopMargin * 72; }
            set { Sheet.PrinterSettings.TopMargin = (decimal)(value / 72); }
        }

        public double BottomMargin
        {
            get { return (double)Sheet.PrinterSettings.BottomMargin * 72; }
            set { Sheet.PrinterSettings.BottomMargin = (decimal)(value / 72); }
        }

        public PageOrientation Orientation
        {
            get { return Sheet.PrinterSettings.Orientation == eOrientation.Landscape ? PageOrientation.Landscape : PageOrientation.Portrait; }
            set { Sheet.PrinterSettings.Orientation = value == PageOrientation.Landscape ? eOrientation.Landscape : eOrientation.Portrait; }
        }

        public bool PrintGridlines
        {
            get { return Sheet.PrinterSettings.ShowGridLines; }
            set { Sheet.PrinterSettings.ShowGridLines = value; }
        }

        /// <summary>
        /// The value given is ignored: every sheet is set to A4 and reads back as A4, whereas
        /// SpreadsheetGear keeps the paper size asked for.
        /// </summary>
        public PaperSize PaperSize
        {
            get { return PaperSize.A4; }
            set { Sheet.PrinterSettings.PaperSize = ePaperSize.A4; }
        }

        #endregion
    }
}
