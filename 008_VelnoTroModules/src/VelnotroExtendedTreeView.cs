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

        private static readonly TreeNode Detached = new TreeNode();

        private static TreeNode N(object node)
        {
            return node as TreeNode ?? (node is ILogicalNode ? ((ILogicalNode)node).RepresentationNode as TreeNode : null) ?? Detached;
        }

        public void ResetScroll()
        {
            if (Nodes.Count > 0) Nodes[0].EnsureVisible();
        }

        public Color GetDefaultBackColor() { return BackColor; }
        public Color GetDefaultForeColor() { return ForeColor; }
        public Font GetDefaultFont() { return Font; }

        public void SetHideSelectionStatus(bool value) { HideSelection = value; }

        public void Localize() { }

        public object AddChildNode(object parentNode, ILogicalNode logNode)
        {
            var n = new TreeNode { Tag = logNode };
            logNode.RepresentationNode = n;
            if (N(parentNode) == Detached) Nodes.Add(n);
            else N(parentNode).Nodes.Add(n);
            return n;
        }

        public void RemoveNode(object node)
        {
            N(node).Remove();
            var d = AfterNodeDelete;
            if (d != null) d(node);
        }

        public void ExpandNode(object node) { N(node).Expand(); }
        public void EnsureNodeIsVisible(object node) { if (N(node) != Detached) N(node).EnsureVisible(); }
        public bool NodeIsChecked(object node) { return N(node).Checked; }
        public void SetNodeText(object node, string newText) { N(node).Text = newText; }

        public void SetNodeChecked(object node, bool checkedStatus)
        {
            _settingCheck = true;
            N(node).Checked = checkedStatus;
            _settingCheck = false;
        }

        public void SetNodeBackColor(object node, Color newBackColor) { N(node).BackColor = newBackColor; }
        public void SetNodeForeColor(object node, Color newForeColor) { N(node).ForeColor = newForeColor; }

        public void SetNodeForeAndBackColor(object node, Color newForeColor, Color newBackColor)
        {
            SetNodeForeColor(node, newForeColor);
            SetNodeBackColor(node, newBackColor);
        }

        public void SetNodeFont(object node, Font newFont) { N(node).NodeFont = newFont; }

        private bool _settingCheck;

        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);
            if (_settingCheck || !e.Node.Checked == false) return;
            var f = FeasibleConfirmator;
            if (f != null && !f(e.Node)) e.Cancel = true;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (_settingCheck) return;
            var s = AfterNodeSelectedChanged;
            if (s != null) s(e.Node, e.Node.Checked);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            var c = AfterNodeClicked;
            if (c != null) c(e.Node);
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            var c = AfterNodeDoubleClicked;
            if (c != null) c(e.Node);
        }
    }
}
