/*
 * Copies one named column of a DataTable into a dictionary keyed by zero-based position, skipping
 * detached and deleted rows, so later reads use this snapshot.
 */
using System.Collections.Generic;
using System.Data;

namespace GridInput
{
	/// <summary>
	/// Represents a column of data in the grid.
	/// </summary>
	public class Column
	{
		/// <summary>
		/// Initializes a new instance of the Column class.
		/// </summary>
		/// <param name="table">Data table for column values.</param>
		/// <param name="columnTag">The tag name of the column.</param>
		public Column(DataTable table, string columnTag)
		{
			// With a null table or tag the dictionary stays null, so Count returns -1 and
			// GetValueAt throws.
			if (table == null || columnTag == null) return;

			this.columnValues = new Dictionary<int, object>();

			DataColumn column = table.Columns[columnTag];
			var index = 0;
			foreach (DataRow row in table.Rows)
			{
				if (row.RowState != DataRowState.Detached && row.RowState != DataRowState.Deleted)
				{
					// The index advances only for kept rows, so positions stay contiguous; if row
					// 1 is deleted, row 2 is read at position 1.
					columnValues.Add(index++, row.ItemArray[column.Ordinal]);
				}

			}
		}

		/// <summary>
		/// Gets the value at the specified row index.
		/// </summary>
		public object GetValueAt(int rowIndex)
		{
			return columnValues[rowIndex];
		}

		/// <summary>
		/// Gets the total number of column values.
		/// </summary>
		public int Count
		{
			get
			{
				return columnValues != null ? columnValues.Count : -1;
			}
		}

		private Dictionary<int, object> columnValues;
	}
}
