/*
 * A node in the table tree is either a leaf wrapping a table, or a group (Table is null) whose
 * counts sum over its children recursively. Selected, feasible and total counts are normally
 * recomputed on every call. RecalculateChildrenStats freezes them into cache fields, and the
 * getters return those cached values until it is called again. A cache therefore goes stale when
 * tables under the node change without a recalculation.
 */
using System.Collections.Generic;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Tables;

namespace VelnoTro.Modules
{
	public class LogicalNode : ILogicalNode
	{
		/// <summary>
		/// Marks a count as not cached; real counts are never negative.
		/// </summary>
		private const int CacheUndefined = -1;

		private int _numChildrenSel = CacheUndefined;
		private int _numChildrenFea = CacheUndefined;
		private int _numChildrenAll = CacheUndefined;

		#region Properties

		public string ModuleName { get; set; }
		public string NodeTag { get; set; }

		public IVelnotroTable Table { get; set; }
		public object RepresentationNode { get; set; }

		public ILogicalNode ParentNode { get; set; }
		public List<ILogicalNode> ChildNodes { get; private set; }

		#endregion

		public LogicalNode()
		{
			ChildNodes = new List<ILogicalNode>();

			NodeTag = string.Empty;
			ParentNode = null;
		}

		public bool IsAGroup
		{
			get
			{
				return Table == null;
			}
		}

		/// <summary>
		/// A group is checkable only if at least one leaf below it is feasible.
		/// </summary>
		public bool IsCheckable()
		{
			if (!IsAGroup)
				return Table.Feasible;
			else
				return GetNumberOfFeasibleChildren() > 0;
		}

		#region Counters of Tables

		/// <summary>
		/// A leaf counts 1 if its table is selected. For example, a group with leaves selected,
		/// unselected and selected returns 2.
		/// </summary>
		public int GetNumberOfSelectedChildren()
		{
			if (_numChildrenSel != CacheUndefined)
				return _numChildrenSel;

			if (!IsAGroup)
			{
				if (!Table.Selected)
					return 0;
				else
					return 1;
			}

			int result = 0;
			foreach (ILogicalNode N in ChildNodes)
				result += N.GetNumberOfSelectedChildren();

			return result;
		}

		public int GetNumberOfFeasibleChildren()
		{
			if (_numChildrenFea != CacheUndefined)
				return _numChildrenFea;

			if (!IsAGroup)
			{
				if (!Table.Feasible)
					return 0;
				else
					return 1;
			}

			int result = 0;
			foreach (ILogicalNode N in ChildNodes)
				result += N.GetNumberOfFeasibleChildren();

			return result;
		}

		public int GetNumberOfAllChildren()
		{
			if (_numChildrenAll != CacheUndefined)
				return _numChildrenAll;

			if (!IsAGroup)
				return 1;

			int result = 0;
			foreach (ILogicalNode n in ChildNodes)
				result += n.GetNumberOfAllChildren();

			return result;
		}

		/// <summary>
		/// Each cache is reset before its getter runs; otherwise the getter would just return the
		/// old cached value. Children's own caches, if set, are still used in the sums.
		/// </summary>
		public void RecalculateChildrenStats()
		{
			_numChildrenAll = CacheUndefined;
			_numChildrenAll = this.GetNumberOfAllChildren();

			_numChildrenFea = CacheUndefined;
			_numChildrenFea = this.GetNumberOfFeasibleChildren();

			_numChildrenSel = CacheUndefined;
			_numChildrenSel = this.GetNumberOfSelectedChildren();
		}

		public TableTreeStats GetNodeStats()
		{
			TableTreeStats TTS = new TableTreeStats();

			TTS.Feasible = GetNumberOfFeasibleChildren();
			TTS.Selected = GetNumberOfSelectedChildren();
			TTS.Total = GetNumberOfAllChildren();

			return TTS;
		}

		#endregion
	}
}
