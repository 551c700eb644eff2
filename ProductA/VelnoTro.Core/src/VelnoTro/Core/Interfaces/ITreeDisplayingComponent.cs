/*
 * Abstraction over a tree display in which nodes are handled as plain objects rather than a
 * control's node type. Callers add a child for an ILogicalNode and keep the returned object as the
 * handle for later text, check, colour, font, expand, visibility or removal calls. The node events
 * report these handles, while AfterCheck uses the WinForms TreeViewEventHandler.
 */
using System;

using System.Windows.Forms;

namespace VelnoTro.Core.Interfaces
{
	public interface ITreeDisplayingComponent
	{
		void ClearNodes();
		void ResetScroll();

		void ExpandAll();
		void CollapseAll();

		bool Enabled { get; }
		System.Drawing.Color GetDefaultBackColor();
		System.Drawing.Color GetDefaultForeColor();
		System.Drawing.Font GetDefaultFont();

		void SetHideSelectionStatus(bool value);
		void Localize();

		/// <summary>
		/// Returns the new node's handle, which can be passed back as parentNode to nest further
		/// children.
		/// </summary>
		object AddChildNode(object parentNode, ILogicalNode logNode);
		void RemoveNode(object node);

		void ExpandNode(object node);
		void EnsureNodeIsVisible(object node);

		bool NodeIsChecked(object node);

		void SetNodeText(object node, string newText);
		void SetNodeChecked(object node, bool checkedStatus);

		void SetNodeBackColor(object node, System.Drawing.Color newBackColor);
		void SetNodeForeColor(object node, System.Drawing.Color newForeColor);
		void SetNodeForeAndBackColor(object node, System.Drawing.Color newForeColor, System.Drawing.Color newBackColor);
		void SetNodeFont(object node, System.Drawing.Font newFont);

		event EventHandler LostFocus;

		event NodeEvent AfterNodeDelete;
		event NodeEvent AfterNodeClicked;
		event NodeEvent AfterNodeDoubleClicked;

		event TreeViewEventHandler AfterCheck;
        event NodeBoolEvent AfterNodeSelectedChanged;
		event FeasibleConfirmator FeasibleConfirmator;
        
		void BeginUpdate();
		void EndUpdate();
	}
}
