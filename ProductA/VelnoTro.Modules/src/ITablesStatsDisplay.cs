/*
 * Shows table stats for a named module and raises a request to forget all tables.
 */
using System;
using VelnoTro.Core.Tables;

namespace VelnoTro.Modules
{
    public interface ITablesStatsDisplay
    {
        void DisplayStats(TableTreeStats stats);
        String ModuleName { get; set; }
        event EventHandler ForgetAllTables;
    }
}
