/*
 * Operations over a given set of tables: acting on the current table, checking for processed ones,
 * marking pending ones unknown, listing pivot input tables and reading one table's time.
 */
using System.Collections.Generic;

using VelnoTro.Core.Tables;

namespace VelnoTro.Core.Interfaces
{
    public interface ITablesProcessor
	{
		void KillCurrentTable(IEnumerable<IVelnotroTable> tables);
		bool HasProcessedTables(IEnumerable<IVelnotroTable> tables);
		void SetUnknownForPendingTables(IEnumerable<IVelnotroTable> tables);
		string[] GetPivotInputTables(IEnumerable<IVelnotroTable> tables);
		double GetTableTime(IEnumerable<IVelnotroTable> tables, string table);
	}
}
