/*
 * Delegate types for tree-node events with or without a flag, for logical-node events and for
 * condition strings.
 */
using System.Windows.Forms;

namespace VelnoTro.Core.Interfaces
{
	public delegate void NodeEvent(object node);
	public delegate void NodeBoolEvent(object node, bool value);
	public delegate void LogNodeEvent(ILogicalNode node);

	public delegate void SetConditionDelegate(string conditionString);
}
