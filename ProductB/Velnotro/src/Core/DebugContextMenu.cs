/*
 * Adds a "Copy cursor position" item to the chart context menu, which puts the string form of the
 * cursor's geodetic point on the clipboard.
 */
using Velnotro.Core.ContextMenu;
using Zalvedor.Core.Geo;

namespace Velnotro.Core
{
    /// <summary>
    /// A context menu with debug items
    /// </summary>
    public class DebugContextMenu : IChartContextMenuContributor
    {
        public static void CopyPosition<T>(T sp) where T:ILatLon
        {
            Copy(sp.ToString());
        }

        public static void Copy(string text)
        {
            ClipboardUtils.TrySet(text);
        }

        public void ContextMenuOpening(ChartContextMenuCreation context)
        {
            // No item is added when the cursor position is not an SPoint.
            if (context.Position.GeodeticPoint is SPoint sp)
            {
                context.Add("Copy cursor position", () => CopyPosition(sp));

            }

        }
    }


}
