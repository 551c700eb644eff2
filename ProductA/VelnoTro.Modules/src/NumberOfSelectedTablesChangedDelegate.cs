/*
 * Declares a delegate that receives the current table tree statistics.
 */
using VelnoTro.Core.Tables;

namespace VelnoTro.Modules
{
    public delegate void NumberOfSelectedTablesChangedDelegate(TableTreeStats stats);
}
