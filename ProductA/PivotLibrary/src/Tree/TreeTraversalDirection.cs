namespace PivotLibrary.Tree
{
	/// <summary>
	/// Direction of travel when topologically sorting (ordering) a tree.
	/// </summary>
	public enum TreeTraversalDirection
	{
		/// <summary>
		/// Top down.
		/// </summary>
		TopDown,

		/// <summary>
		/// Bottom up.
		/// </summary>
		BottomUp
	}
}
