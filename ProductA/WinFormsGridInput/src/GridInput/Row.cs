/*
 * Copies a DataRow's values into a dictionary keyed by column name at construction, so later edits
 * to the row do not show; an unknown name makes GetValueAt throw.
 */
using System.Collections.Generic;
using System.Data;

namespace GridInput
{
	public class Row
	{
		private Dictionary<string, object> cellValues;

		public Row (DataRow row)
		{
			if (row == null)
			{
				return;
			}
			cellValues = new Dictionary<string, object>();
			foreach (DataColumn c in row.Table.Columns)
			{
				cellValues.Add (c.ColumnName, row.ItemArray[c.Ordinal]);
			}
		}

		public object GetValueAt(string columnName)
		{
			return cellValues[columnName];
		}
	}
}
