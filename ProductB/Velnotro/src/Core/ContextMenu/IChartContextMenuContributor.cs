using Zalvedor.Core.Geo;
using System.Linq;

namespace Velnotro.Core.ContextMenu
{
    /// <summary>
    /// Implementations add entries to the context they are given, nearest to the clicked point
    /// first.
    /// </summary>
    public interface IChartContextMenuContributor
    {
        /// <summary>
        /// Context Menu is opening - if there is something interesting to add, then
        /// update Context.Items on the outed object.
        /// Pass it either a single element or a list - chart will handle it.
        /// Sort them in order of distance from centre-clicked item (nearest first)
        /// </summary>
        void ContextMenuOpening(ChartContextMenuCreation context);
    }
}
