using System.Collections.Generic;

namespace PivotLibrary.Tree
{
	/// <summary>
	/// A node of a simple ordered tree: a value, its parent and its children. Setting Parent moves
	/// the node from the old parent's children to the new parent's.
	/// </summary>
	public class SimpleTreeNode<T>
	{
		private SimpleTreeNode<T> _parent;

		public SimpleTreeNode()
		{
			Children = new SimpleTreeNodeList<T>(this);
		}

		public SimpleTreeNode(SimpleTreeNode<T> parent)
			: this()
		{
			Parent = parent;
		}

		public SimpleTreeNode(T value)
			: this()
		{
			Value = value;
		}

		public T Value { get; set; }

		public SimpleTreeNodeList<T> Children { get; private set; }

		/// <summary>
		/// The node that follows this one in a list the caller links up itself.
		/// </summary>
		public SimpleTreeNode<T> Next { get; set; }

		public SimpleTreeNode<T> Parent
		{
			get { return _parent; }
			set
			{
				if (value == _parent)
					return;
				if (_parent != null)
					_parent.Children.Remove(this);
				_parent = value;
				if (value != null && !value.Children.Contains(this))
					value.Children.Add(this);
			}
		}

		public SimpleTreeNode<T> Root
		{
			get
			{
				SimpleTreeNode<T> node = this;
				while (node.Parent != null)
					node = node.Parent;
				return node;
			}
		}

		public bool IsLeaf
		{
			get { return Children.Count == 0; }
		}

		/// <summary>
		/// Distance from the root: 0 for the root, 1 for its children.
		/// </summary>
		public int Depth
		{
			get
			{
				int depth = 0;
				for (SimpleTreeNode<T> node = Parent; node != null; node = node.Parent)
					depth++;
				return depth;
			}
		}

		/// <summary>
		/// Number of levels from this node down to its deepest leaf: 1 for a leaf.
		/// </summary>
		public int ReverseDepth
		{
			get
			{
				int max = 0;
				foreach (SimpleTreeNode<T> child in Children)
					if (child.ReverseDepth > max)
						max = child.ReverseDepth;
				return max + 1;
			}
		}

		/// <summary>
		/// Depth, counted from this node, of the deepest node below it.
		/// </summary>
		public int MaxDepth
		{
			get
			{
				int max = 0;
				foreach (SimpleTreeNode<T> child in Children)
					if (child.MaxDepth + 1 > max)
						max = child.MaxDepth + 1;
				return max;
			}
		}

		/// <summary>
		/// Number of leaves under this node; a leaf counts itself.
		/// </summary>
		public int Width
		{
			get
			{
				if (IsLeaf)
					return 1;
				int width = 0;
				foreach (SimpleTreeNode<T> child in Children)
					width += child.Width;
				return width;
			}
		}

		/// <summary>
		/// This node and all below it. The nodes are collected first, so the tree may change while
		/// the result is walked.
		/// </summary>
		public IEnumerable<SimpleTreeNode<T>> GetEnumerable(TreeTraversalType traversalType, TreeTraversalDirection traversalDirection)
		{
			var result = new List<SimpleTreeNode<T>>();
			if (traversalType == TreeTraversalType.DepthFirst)
			{
				Collect(this, result, traversalDirection);
			}
			else
			{
				var level = new List<SimpleTreeNode<T>> { this };
				while (level.Count > 0)
				{
					var next = new List<SimpleTreeNode<T>>();
					foreach (var node in level)
					{
						result.Add(node);
						next.AddRange(node.Children);
					}
					level = next;
				}
				if (traversalDirection == TreeTraversalDirection.BottomUp)
					result.Reverse();
			}
			return result;
		}

		private static void Collect(SimpleTreeNode<T> node, List<SimpleTreeNode<T>> result, TreeTraversalDirection direction)
		{
			if (direction == TreeTraversalDirection.TopDown)
				result.Add(node);
			foreach (SimpleTreeNode<T> child in node.Children)
				Collect(child, result, direction);
			if (direction == TreeTraversalDirection.BottomUp)
				result.Add(node);
		}

		/// <summary>
		/// The nodes whose depth below this node is the given level, left to right.
		/// </summary>
		public IEnumerable<SimpleTreeNode<T>> GetLevelEnumerable(int level)
		{
			var result = new List<SimpleTreeNode<T>>();
			foreach (var node in GetEnumerable(TreeTraversalType.DepthFirst, TreeTraversalDirection.TopDown))
			{
				int depth = 0;
				for (var n = node; n != this && n != null; n = n.Parent)
					depth++;
				if (depth == level)
					result.Add(node);
			}
			return result;
		}

		/// <summary>
		/// Takes the node out of the tree; its children take its place under its parent.
		/// </summary>
		public void Delete()
		{
			if (_parent == null)
				return;
			var siblings = _parent.Children;
			int index = siblings.IndexOf(this);
			var children = new List<SimpleTreeNode<T>>(Children);
			foreach (var child in children)
			{
				Children.Remove(child);
				child._parent = _parent;
			}
			siblings.InsertRange(index + 1, children);
			siblings.Remove(this);
			_parent = null;
		}

		public override string ToString()
		{
			return Value == null ? string.Empty : Value.ToString();
		}
	}
}
