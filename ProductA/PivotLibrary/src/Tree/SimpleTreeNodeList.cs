/*
 * Holds a node's children together with the owning node; Add(node) appends the node and sets its
 * Parent to that owner.
 */
using System.Collections.Generic;

namespace PivotLibrary.Tree
{
	public class SimpleTreeNodeList<T> : List<SimpleTreeNode<T>>
	{
		public SimpleTreeNode<T> Parent;

		//constructor
		public SimpleTreeNodeList(SimpleTreeNode<T> Parent)
		{
			this.Parent = Parent;
		}

		/// <summary>
		/// Add hides List.Add rather than overriding it, so adding through a List or IList
		/// reference skips setting Parent.
		/// </summary>
		new public SimpleTreeNode<T> Add(SimpleTreeNode<T> Node)
		{
			base.Add(Node);
			Node.Parent = Parent;
			return Node;
		}

		public SimpleTreeNode<T> Add(T Value)
		{
			SimpleTreeNode<T> Node = new SimpleTreeNode<T>(Parent);
			Node.Value = Value;

			return Node;
		}

		public override string ToString()
		{
			return "Count=" + this.Count;
		}
	}
}
