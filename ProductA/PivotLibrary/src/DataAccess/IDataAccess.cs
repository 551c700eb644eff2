using System.Collections.Generic;
using PivotLibrary.Matrix;

namespace PivotLibrary.DataAccess
{
	public interface IDataAccess
	{
		/// <summary>
		/// Take a list of VariablePairs to filter the data with, return the count.
		/// </summary>
		/// <param name="filters">Searches the data for the filters {VARIABLE,VALUE} pairs, return the sum of the outcome in the matching rows.</param>
		/// <returns>The value of the counted outcome</returns>
		string GetFilteredValue(PairRow filters, string outcome);
		/// <summary>
		/// Find the global unique values for a variable
		/// </summary>
		List<string> GetUniqueValues(string varName);
		/// <summary>
		/// Returns a bool reporting whether the order was added for the variable.
		/// </summary>
		bool AddVarOrder(string name, List<PairRow> order);
		List<PairRow> GetVarOrders(string variable);
		/// <summary>
		/// Gets all the variable names of the data structure
		/// </summary>
		List<string> GetVariableNames();
	}

}
