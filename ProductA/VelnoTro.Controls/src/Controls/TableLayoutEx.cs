using System.Windows.Forms;

namespace VelnoTro.Controls
{
    /// <summary>
    /// Represents the method that handles a change in the number of rows and columns.
    /// </summary>
    /// <param name="newColumnCount"></param>
    /// <param name="newRowCount"></param>
    public delegate void DimensionsChangedHandler(int newColumnCount, int newRowCount);
}
