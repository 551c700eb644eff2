/*
 * Wraps a tree node holding a Header; Position reads the position stored in that header.
 */
using PivotLibrary.Tree;

namespace PivotLibrary.Matrix
{
	public class MatrixCellListHeader
	{
		public SimpleTreeNode<Header> Header { get; set; }

		public MatrixCellListHeader()
		{
			Header = new SimpleTreeNode<Header>(new Header());
		}

		public int Position
		{
			get { return Header.Value.Position; }
		}
	}

}
