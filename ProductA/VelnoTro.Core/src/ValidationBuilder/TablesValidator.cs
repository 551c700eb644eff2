using System;
using System.Collections.Generic;

namespace ValidationBuilder
{
	/// <summary>
	/// Base of the module validators: SetupHash keeps the module's current tags (space
	/// separated, ex. "DATAFILE HHID LBFT.SOME_LIST"), and Val tells whether one whole tag is
	/// among them.
	/// </summary>
	public abstract class TablesValidator : ITablesValidator
	{
		private HashSet<string> _tags = new HashSet<string>();

		public void SetupHash(string availableTags)
		{
			_tags = new HashSet<string>((availableTags ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
		}

		/// <summary>
		/// A table that the module's validator does not name is not feasible.
		/// </summary>
		public virtual bool IsTableFeasible(string tableName)
		{
			return false;
		}

		protected bool Val(string tag)
		{
			return _tags.Contains(tag.Trim());
		}
	}
}
