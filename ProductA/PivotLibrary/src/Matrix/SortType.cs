namespace PivotLibrary.Matrix
{
	/// <summary>
	/// Used when sorting is dynamic.
	/// </summary>
	public enum SortType
	{
		/// <summary>
		/// Merged cells use None; other cells sort numerically or by text.
		/// </summary>
		None,//Only used for the merged cells
		Num,
		AsciiNum,
		Ascii,
	}
}
