using System;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;

namespace VelnoTro.Core.BasicControls
{
    /// <summary>
    /// The if-condition of the table or group selected in the tree: a text box and a button that
    /// hands the text to the tables controller.
    /// </summary>
    public class ConditionEditor : UserControl, IConditionEditor
    {
        private readonly TextBox _condition;
        private readonly Button _set;

        public event SetConditionDelegate SetConditionPressed;

        public ConditionEditor()
        {
            _set = new Button { Dock = DockStyle.Right, Width = 60, Text = "Set" };
            _condition = new TextBox { Dock = DockStyle.Fill };
            Controls.Add(_condition);
            Controls.Add(_set);
            _set.Click += SetClick;
        }

        private void SetClick(object sender, EventArgs e)
        {
            var s = SetConditionPressed;
            if (s != null) s(_condition.Text.Trim());
        }

        /// <summary>
        /// Shows the condition of the selected node; only a feasible node can take one.
        /// </summary>
        public void SetInfo(IConditionInfo info)
        {
            // No node chosen: nothing to edit.
            _condition.Text = info == null ? string.Empty : info.ConditionText;
            Enabled = info != null && info.IsFeasible;
        }

        public void Localize()
        {
            _set.Text = TEXT.GetInterface("TABLES_COMPONENT", "SetCondition");
        }
    }
}
