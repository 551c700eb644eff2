/*
 * Set up from a tag string, then asked per table name whether that table is feasible.
 */
namespace ValidationBuilder
{
	public interface ITablesValidator
	{
		void SetupHash(string availableTags);
		bool IsTableFeasible(string tableName);
	}
}
