using System.Drawing;
using System.Drawing.Printing;
using System.Security.Cryptography;

namespace Out
{
    /// <summary>
    /// Page margins, orientation and paper kind for one printed sheet.
    /// </summary>
    public interface IFormatOptions
    {
        int Left { get; set; }
        int Right { get; set;}
        int Top { get; set; }
        int Bottom { get; set; }
        bool PortraitOrientation { get;set; }
        string Name { get; set; }
        PaperKind PageType { get; set; }
    }
    public enum MatrixCellContentType
    {
        Data = 0,
        Image = 1,
        Chart = 2,
        // The pivot library's name for an image given by its file path.
        Path = Image
    }
    public enum MatrixCellType
    {
        DataCell = 0,
        RowHeader = 1,
        ColHeader = 2,
        Title = 3,
        Note = 4,
        AddedRow = 5,
        // The pivot library's names for the same cell types.
        Data = DataCell,
        ColumnHeader = ColHeader,
        Header = Title,
        Text = AddedRow,
    }
    /// <summary>
    /// Only Double maps to a double line in the exporter; other values draw as continuous.
    /// </summary>
    public enum SideBorderStyle
    {
        None = 0,
        Solid = 1,
        Double = 2
    }
}
