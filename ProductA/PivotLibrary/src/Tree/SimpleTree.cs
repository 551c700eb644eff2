/*
 * Prints the tree as indented text. The root's value goes on the first line, then each descendant
 * follows depth-first on its own line after "|_", indented four more spaces for each level below
 * the root's children.
 */
using System.Text;

namespace PivotLibrary.Tree
{
	public class SimpleTree<T> : SimpleTreeNode<T>
	{
		public SimpleTree() { }
	    
        public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			string prefixString = "";

			stringBuilder.AppendLine(Root.Value.ToString());
			Append(stringBuilder, prefixString, Root);

			return stringBuilder.ToString();
		}

		public void Append(StringBuilder sb, string prefix, SimpleTreeNode<T> node)
		{
			foreach (SimpleTreeNode<T> n in node.Children)
			{
				sb.AppendLine(prefix + "|_" + n.Value);
				if (n.Children.Count > 0)
				{
					Append(sb, prefix + "    ", n);
				}
			}
		}
	}
}
