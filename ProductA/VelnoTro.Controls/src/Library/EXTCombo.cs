using System;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Library
{
    /// <summary>
    /// Combo box whose drop-down is a hosted control (the variables list of a VarComponent):
    /// opening the combo shows that control below the box; confirming an item there puts it into
    /// the text, appended when the owning input takes a list of variables.
    /// </summary>
    public class EXTCombo : ComboBox
    {
        private ToolStripDropDown _dropDown;
        private Control _hosted;

        public EXTCombo()
        {
            DropDownHeight = 1;
        }

        public void AddControl(Control c)
        {
            _hosted = c;
            var host = new ToolStripControlHost(c)
                           {
                               AutoSize = false,
                               Margin = Padding.Empty,
                               Padding = Padding.Empty
                           };
            _dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            _dropDown.Items.Add(host);
            var selector = c as MultiSelect4Combo;
            if (selector != null)
                selector.UpdateComboDelegate = TakeSelectorItem;
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            if (_dropDown == null) return;
            var list = _hosted as ListBox;
            int rows = list == null ? 8 : Math.Max(1, Math.Min(12, list.Items.Count));
            _hosted.Size = new System.Drawing.Size(Width, rows * (Font.Height + 2) + 4);
            BeginInvoke(new MethodInvoker(() =>
                                              {
                                                  DroppedDown = false;
                                                  _dropDown.Show(this, 0, Height);
                                                  _hosted.Focus();
                                              }));
        }

        private void TakeSelectorItem()
        {
            var list = _hosted as ListBox;
            if (list == null || list.SelectedIndex < 0) return;
            string item = list.Items[list.SelectedIndex].ToString();
            var owner = Parent;
            while (owner != null && !(owner is IInputVarComboMarkup))
                owner = owner.Parent;
            var markup = owner as IInputVarComboMarkup;
            if (markup != null && markup.AllowMultiVarSelect)
            {
                if (!(" " + Text + " ").Contains(" " + item + " "))
                    Text = (Text + " " + item).Trim();
            }
            else
            {
                Text = item;
            }
            SelectionStart = Text.Length;
            _dropDown.Close();
            Focus();
        }
    }

    /// <summary>
    /// The owner-drawn list shown in the drop-down of an EXTCombo; UpdateComboDelegate confirms
    /// the selected item into the combo.
    /// </summary>
    public class MultiSelect4Combo : ListBox
    {
        public UpdateComboHandler UpdateComboDelegate;
    }
}
