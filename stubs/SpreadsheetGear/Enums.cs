// Stand-in for SpreadsheetGear (a commercial library that is not served here): the enumerations
// that Out uses, with the member names SpreadsheetGear gives them.
namespace SpreadsheetGear
{
    public enum HAlign { Left, Center, Right }

    public enum VAlign { Center }

    public enum LineStyle { None, Continuous, Double }

    public enum BorderWeight { Hairline, Thin, Medium, Thick }

    public enum BordersIndex { EdgeLeft, EdgeTop, EdgeBottom, EdgeRight }

    public enum UnderlineStyle { None, Single }

    public enum PageOrientation { Portrait, Landscape }

    public enum PaperSize { A4 }

    public enum SheetVisibility { Visible, Hidden, VeryHidden }

    /// <summary>
    /// The format asked for on save. The stand-in writes .xlsx content for both.
    /// </summary>
    public enum FileFormat { Excel8, OpenXMLWorkbook }
}

namespace SpreadsheetGear.Charts
{
    public enum LegendPosition { Right, Bottom, Top, NotDocked }
}
