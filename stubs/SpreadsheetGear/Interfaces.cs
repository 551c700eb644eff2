// Stand-in for SpreadsheetGear (a commercial library that is not served here): the interfaces of
// the workbook, sheet and range members that Out calls. Rows and columns count from 0, as in
// SpreadsheetGear; sizes are in points and column widths in characters.
namespace SpreadsheetGear
{
    using SpreadsheetGear.Shapes;

    public interface IWorkbook
    {
        IWorkbookSet WorkbookSet { get; }
        IWorksheets Worksheets { get; }
        ISheets Sheets { get; }
        IWorkbookWindowInfo WindowInfo { get; }
        void SaveAs(string filename, FileFormat fileFormat);
    }

    public interface IWorkbookSet
    {
        string DefaultFontName { get; set; }
        double DefaultFontSize { get; set; }
    }

    public interface IWorksheets
    {
        IWorksheet this[int index] { get; }
        int Count { get; }
        IWorksheet Add();
    }

    public interface ISheets
    {
        ISheet this[int index] { get; }
        int Count { get; }
    }

    public interface IWorkbookWindowInfo
    {
        ISheet ActiveSheet { get; set; }
    }

    public interface ISheet
    {
        IWorkbook Workbook { get; }
        string Name { get; set; }
        ITab Tab { get; }
        SheetVisibility Visible { get; set; }
    }

    public interface ITab
    {
        Color Color { get; set; }
    }

    public interface IWorksheet : ISheet
    {
        IRange Cells { get; }
        IHyperlinks Hyperlinks { get; }
        IPageSetup PageSetup { get; }
        IShapes Shapes { get; }
        IWorksheetWindowInfo WindowInfo { get; }
    }

    public interface IWorksheetWindowInfo
    {
        bool DisplayGridlines { get; set; }
        bool FreezePanes { get; set; }
        int SplitRows { get; set; }
        int SplitColumns { get; set; }
        int ScrollColumn { get; set; }
    }

    public interface IPageSetup
    {
        int FirstPageNumber { get; set; }
        bool CenterHorizontally { get; set; }
        double LeftMargin { get; set; }
        double RightMargin { get; set; }
        double TopMargin { get; set; }
        double BottomMargin { get; set; }
        PageOrientation Orientation { get; set; }
        bool PrintGridlines { get; set; }
        PaperSize PaperSize { get; set; }
    }

    public interface IHyperlinks
    {
        /// <summary>
        /// Links the range to a place in the workbook (subAddress, such as 'TOC'!A1) and shows
        /// textToDisplay in it. The callers pass no outside address.
        /// </summary>
        void Add(IRange range, string address, string subAddress, string screenTip, string textToDisplay);
    }

    public interface IRange
    {
        IRange this[int row, int column] { get; }
        IRange this[int row1, int column1, int row2, int column2] { get; }
        object Value { get; set; }
        string NumberFormat { get; set; }
        bool WrapText { get; set; }
        HAlign HorizontalAlignment { get; set; }
        VAlign VerticalAlignment { get; set; }
        double ColumnWidth { get; set; }
        double RowHeight { get; set; }
        IFont Font { get; }
        IInterior Interior { get; }
        IStyle Style { get; }
        IBorders Borders { get; }
        void Merge();
        IComment AddComment(string text);
    }

    public interface IFont
    {
        string Name { get; set; }
        double Size { get; set; }
        bool Bold { get; set; }
        bool Italic { get; set; }
        Color Color { get; set; }
        UnderlineStyle Underline { get; set; }
        /// <summary>
        /// A palette index; a negative value means the automatic colour.
        /// </summary>
        int ColorIndex { get; set; }
    }

    public interface IInterior
    {
        Color Color { get; set; }
    }

    public interface IStyle
    {
        IFont Font { get; }
    }

    public interface IBorders
    {
        IBorder this[BordersIndex index] { get; }
    }

    public interface IBorder
    {
        BorderWeight Weight { get; set; }
        LineStyle LineStyle { get; set; }
        Color Color { get; set; }
    }

    public interface IComment
    {
        IShape Shape { get; }
    }
}

namespace SpreadsheetGear.Advanced.Cells
{
    /// <summary>
    /// Raw cell access: the text is stored as text, never read as a number or date.
    /// </summary>
    public interface IValues
    {
        void SetText(int row, int column, string text);
    }
}

namespace SpreadsheetGear.Shapes
{
    using SpreadsheetGear.Charts;

    public partial interface IShapes
    {
        /// <summary>
        /// Places the picture in the file at the given position and size, in points.
        /// </summary>
        IShape AddPicture(string filename, double left, double top, double width, double height);
    }

    /// <summary>
    /// A picture, a chart or a comment box. Chart is null for shapes that hold no chart.
    /// </summary>
    public partial interface IShape
    {
        double Width { get; set; }
        double Height { get; set; }
        IChart Chart { get; }
        ITextFrame TextFrame { get; }
    }

    public partial interface ITextFrame
    {
        ICharacters Characters { get; }
    }

    public partial interface ICharacters
    {
        IFont Font { get; }
    }

    /// <summary>
    /// The line of a chart series. Its members come with the charts of the module Graphers.
    /// </summary>
    public partial interface ILineFormat
    {
    }
}

namespace SpreadsheetGear.Charts
{
    public partial interface IChart
    {
        ILegend Legend { get; }
        IPlotArea PlotArea { get; }
    }

    public partial interface ILegend
    {
        LegendPosition Position { get; set; }
        double Left { get; set; }
        double Top { get; set; }
        double Width { get; set; }
        double Height { get; set; }
    }

    public partial interface IPlotArea
    {
        double Left { get; set; }
        double Top { get; set; }
        double Width { get; set; }
        double Height { get; set; }
    }
}
