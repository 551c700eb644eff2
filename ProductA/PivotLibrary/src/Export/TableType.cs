/*
 * Lists the kinds of table content used by export.
 */
namespace PivotLibrary.Export
{
	public enum TableType
	{
		Message,
		DataTable,
		Graph,
		/// <summary>
		/// Value 3 is skipped, so ExtraInfo is 5 and Chart is 6.
		/// </summary>
		Regression = 4,
		ExtraInfo,
		Chart,
	}
}
