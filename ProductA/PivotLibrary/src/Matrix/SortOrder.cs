namespace PivotLibrary.Matrix
{
	/// <summary>
	/// Used for sorting when print order and sort always contradict each other.
	/// </summary>
	public enum SortOrder
	{
		/// <summary>
		/// NoSort is zero, so it is the default value of an unset SortOrder.
		/// </summary>
		NoSort = 0,
		Asc = 1,
		Desc = 2,
	}
}
