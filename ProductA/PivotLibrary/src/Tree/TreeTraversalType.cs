namespace PivotLibrary.Tree
{
	/// <summary>
	/// Chooses depth-first or breadth-first order when walking a tree.
	/// </summary>
	public enum TreeTraversalType
	{
		/// <summary>
		/// Depth first search.
		/// </summary>
		DepthFirst,

		/// <summary>
		/// Breadth first search.
		/// </summary>
		BreadthFirst
	}
}
