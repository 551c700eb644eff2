/*
 * Shows a tree of logical nodes as a check-box TreeView and turns its WinForms events into the
 * controller's events. Each TreeNode keeps its logical node in Tag, and the logical node points
 * back through RepresentationNode, so every method accepts either kind and resolves it with T.
 * Check changes made through SetNodeChecked neither ask FeasibleConfirmator nor raise
 * AfterNodeSelectedChanged, while a user's click does both. Clicks, double-clicks and the Delete
 * key pass the node's Tag to their events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Modules
{
    /// <summary>
    /// The tables tree: a check-box TreeView whose nodes carry their logical node in Tag. A node
    /// can be checked only if FeasibleConfirmator agrees.
    /// </summary>
    public class VelnotroExtendedTreeView : TreeView, ITreeDisplayingComponent
    {
        /// <summary>
        /// Every handler receives the logical node taken from Tag, never the TreeNode itself; the
        /// overrides copy each event to a local before testing it for null.
        /// </summary>
        public event NodeEvent AfterNodeDelete;
        public event NodeEvent AfterNodeClicked;
        public event NodeEvent AfterNodeDoubleClicked;
        public event NodeBoolEvent AfterNodeSelectedChanged;
        public event FeasibleConfirmator FeasibleConfirmator;

        public VelnotroExtendedTreeView()
        {
            CheckBoxes = true;
            HideSelection = false;
        }

        public void ClearNodes() { Nodes.Clear(); }

        public void ResetScroll()
        {
            if (Nodes.Count > 0) Nodes[0].EnsureVisible();
        }

        public Color GetDefaultBackColor() { return BackColor; }
        public Color GetDefaultForeColor() { return ForeColor; }
        public Font GetDefaultFont() { return Font; }

        public void SetHideSelectionStatus(bool value) { HideSelection = value; }

        public void Localize() { }

        /// <summary>
        /// The controller names nodes by their logical node; the tree root has no tree node.
        /// </summary>
        private static TreeNode T(object node)
        {
            // A logical node is mapped to its RepresentationNode and anything else is cast
            // directly, so null, or an object of neither kind, yields null.
            var l = node as ILogicalNode;
            return l != null ? l.RepresentationNode as TreeNode : node as TreeNode;
        }

        public object AddChildNode(object parentNode, ILogicalNode logNode)
        {
            // Both links are set before the node is added, so from now on T resolves this logical
            // node to this TreeNode.
            var n = new TreeNode { Tag = logNode };
            logNode.RepresentationNode = n;
            // A parent that resolves to null puts the node at the top level.
            if (T(parentNode) == null) Nodes.Add(n);
            else T(parentNode).Nodes.Add(n);
            return n;
        }

        public void RemoveNode(object node)
        {
            // Unlike the other node methods, this one expects the node to resolve to a TreeNode
            // that is in the tree.
            T(node).Remove();
        }

        public void ExpandNode(object node) { if (T(node) != null) T(node).Expand(); }
        public void EnsureNodeIsVisible(object node) { if (T(node) != null) T(node).EnsureVisible(); }
        public bool NodeIsChecked(object node) { return T(node) != null && T(node).Checked; }
        public void SetNodeText(object node, string newText) { if (T(node) != null) T(node).Text = newText; }

        public void SetNodeChecked(object node, bool checkedStatus)
        {
            if (T(node) == null) return;
            // The flag lets OnBeforeCheck and OnAfterCheck tell this programmatic change from a
            // user's, and it is cleared as soon as the assignment returns.
            _settingCheck = true;
            T(node).Checked = checkedStatus;
            _settingCheck = false;
        }

        public void SetNodeBackColor(object node, Color newBackColor) { if (T(node) != null) T(node).BackColor = newBackColor; }
        public void SetNodeForeColor(object node, Color newForeColor) { if (T(node) != null) T(node).ForeColor = newForeColor; }

        public void SetNodeForeAndBackColor(object node, Color newForeColor, Color newBackColor)
        {
            SetNodeForeColor(node, newForeColor);
            SetNodeBackColor(node, newBackColor);
        }

        public void SetNodeFont(object node, Font newFont) { if (T(node) != null) T(node).NodeFont = newFont; }

        private bool _settingCheck;

        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);
            // The double negation reduces to Checked being true, so the method returns when the
            // node is already checked. Only a change from unchecked to checked is put to
            // FeasibleConfirmator, and a programmatic change never is.
            if (_settingCheck || !e.Node.Checked == false) return;
            var f = FeasibleConfirmator;
            // A false answer cancels the check, so the box stays empty; with no handler attached
            // every check is allowed.
            if (f != null && !f(e.Node.Tag)) e.Cancel = true;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            // Programmatic changes stay silent, so the controller is not called back for checks it
            // set itself.
            if (_settingCheck) return;
            var s = AfterNodeSelectedChanged;
            if (s != null) s(e.Node.Tag, e.Node.Checked);
        }

        /// <summary>
        /// Delete on a node asks the controller to remove it.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            var d = AfterNodeDelete;
            // Fires only for Delete with a node selected; the node is not removed here, and the
            // handler decides what happens to it.
            if (e.KeyCode == Keys.Delete && SelectedNode != null && d != null) d(SelectedNode.Tag);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            var c = AfterNodeClicked;
            // Any mouse button on a node raises this with the node's Tag.
            if (c != null) c(e.Node.Tag);
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            var c = AfterNodeDoubleClicked;
            if (c != null) c(e.Node.Tag);
        }
    }
}
