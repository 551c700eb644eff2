/*
 * Chooses tree colours and fonts for logical nodes. Groups get fixed group colours and a bold
 * font, while leaves take colours from their table's state. ChildrenSelectionChanged recolours a
 * group after its children change and keeps the group's check mark in line with its selected and
 * feasible counts. Colour codes are turned into colours through AColor.
 */
using System.Drawing;
using VelnoTro.Core.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Tables;

namespace VelnoTro.Modules
{
	internal class NodeDecorator
	{
		public Color DetermineNodeForeColor(ILogicalNode node)
		{
			if (!node.IsAGroup)
				return DetermineTableForeColor(node.Table);

			return AColor.GetColorItem(VelnotroColorItem.TableName);
		}

		public Color DetermineNodeBackColor(ILogicalNode node)
		{
			if (!node.IsAGroup)
				return DetermineTableBackColor(node.Table);

			return AColor.GetColorItem(VelnotroColorItem.TableName_Bk);
		}

		public Font DetermineNodeFont(ILogicalNode node, Font treeFont)
		{
			// A group gets a newly created bold Font on every call; a leaf reuses the tree's own
			// font object.
			Font newFont = node.IsAGroup ? new Font(treeFont, FontStyle.Bold) : treeFont;

			return newFont;
		}

		protected Color DetermineTableForeColor(IVelnotroTable table)
		{
			Color result;
			// An impossible table overrides every other state with the system highlight colours.
			if (table.Status == TableStatus.Impossible)
				result = SystemColors.HighlightText;
			else
				result = AColor.GetColorItem(DetermineTableForeColorCode(table));

			return result;
		}

		protected Color DetermineTableBackColor(IVelnotroTable table)
		{
			Color result;
			if (table.Status == TableStatus.Impossible)
				result = SystemColors.Highlight;
			else
				result = AColor.GetColorItem(DetermineTableBackColorCode(table));

			return result;
		}

		/// <summary>
		/// Precedence is: computed, then selected, then feasible. For example, a computed table
		/// that is also selected gets ComputedDone unless its status is SquareProblem.
		/// </summary>
		protected VelnotroColorItem DetermineTableForeColorCode(IVelnotroTable table)
		{
			VelnotroColorItem result;
			if (table.TableComputed)
			{
				if (table.Status == TableStatus.SquareProblem)
					result = VelnotroColorItem.TableName_ComputedSquare;
				else
					result = VelnotroColorItem.TableName_ComputedDone;
			}
			else
			{
				if (table.Selected)
					result = VelnotroColorItem.TableName_Selected;
				else
					if (table.Feasible)
						result = VelnotroColorItem.TableName_Feasible;
					else
						result = VelnotroColorItem.TableName_Infeasible;
			}

			return result;
		}

		protected VelnotroColorItem DetermineTableBackColorCode(IVelnotroTable table)
		{
			VelnotroColorItem result;

			// A table with a condition gets the conditional background regardless of selection or
			// feasibility.
			if (table.HasCondition)
				return VelnotroColorItem.TableName_Bk_Conditional;

			if (table.Selected)
				result = VelnotroColorItem.TableName_Bk_Selected;
			else
				if (table.Feasible)
					result = VelnotroColorItem.TableName_Bk_Feasible;
				else
					result = VelnotroColorItem.TableName_Bk_Infeasible;

			return result;
		}

		public void ChildrenSelectionChanged(ILogicalNode node, ITreeDisplayingComponent tree)
		{
			if (node == null)
				return;

			// Only groups shown in an actual tree are recoloured.
			if (!node.IsAGroup || tree == null)
				return;

			Color c;
			if (node.IsCheckable())
			{
				// With 3 feasible children: 0 selected gives TableName, 1 gives GroupPartial, and
				// 3 gives Selected.
				if (node.GetNumberOfFeasibleChildren() != node.GetNumberOfSelectedChildren())
				{
					VelnotroColorItem itemCode = node.GetNumberOfSelectedChildren() > 0 ? VelnotroColorItem.TableName_GroupPartial : VelnotroColorItem.TableName;
					c = AColor.GetColorItem(itemCode);
				}
				else
				{
					c = AColor.GetColorItem(VelnotroColorItem.TableName_Selected);
				}
			}
			else
				c = AColor.GetColorItem(VelnotroColorItem.TableName_Infeasible);

			tree.SetNodeForeColor(node, c);

			// Uncheck the group node in the tree, if no child is selected
			if (node.GetNumberOfSelectedChildren() == 0 && tree.NodeIsChecked(node))
				tree.SetNodeChecked(node, false);

			// Check the group node in the tree, if all children are selected
			if (node.GetNumberOfSelectedChildren() == node.GetNumberOfFeasibleChildren() && node.GetNumberOfSelectedChildren() > 0 && !tree.NodeIsChecked(node))
				tree.SetNodeChecked(node, true);

		}
	}
}
