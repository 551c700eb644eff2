/*
 * Builds a tab page whose checkbox switches a text filter on and off, and raises FilterChanged
 * with the resulting filter string. CreateTabControls creates both inputs and must run before the
 * other members, since Filter, TabIsActive, SetControlsEnabled and ResetStatus all use those
 * fields. The event is raised when the checkbox changes, when the text box loses focus, or when
 * Return reaches the page. Each time it passes the trimmed text while the checkbox reads "1", and
 * otherwise an empty string.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Controls;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Library;

namespace VelnoTro.Modules.CustomTabs
{
    internal class FilterTabPage : ModuleCustomTab, IModuleCustomTab
    {
        public event FilterChangeHandler FilterChanged;
        private BinaryInput _filterCheckBox;
        private TextboxInput _filterTb;

        public FilterTabPage(IModuleExt m, TabControl value) : base(m, value) { }

        protected override string MenuItemTag
        {
            get { return "MENU_TLS_FLTRPAGE"; }
        }

        private string Filter
        {
            get
            {
                // Any checkbox value but "1", including the "0" set by ResetStatus, gives an empty
                // filter, so listeners get no filter text; for example "  abc " with the box
                // checked gives "abc".
                if ("1" != _filterCheckBox.StringValue) return "";
                return _filterTb.StringValue.Trim();
            }
        }

        public override void CreateTabControls()
        {
            Trace.WriteLine("FilterTabPage.CreateTabControls()");
            _filterTb = new TextboxInput();
            _filterTb.TagVelnotro = Configuration.FilterTextTag;
            Controls.Add(_filterTb);
            _filterTb.Location = new System.Drawing.Point(6, 40);
            _filterTb.LabelHidden = true;
            _filterTb.Width = this.Width -12;
            _filterTb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            // This is hooked to Leave, not to every keystroke, so typing alone raises nothing
            // until focus moves away or Return is pressed.
            _filterTb.Leave += filterText_Leave;

            _filterCheckBox = new BinaryInput();
            Controls.Add(_filterCheckBox);
            _filterCheckBox.Location = new System.Drawing.Point(6, 10);
            _filterCheckBox.AutoSize = false;
            _filterCheckBox.Width = this.Width - 12;
            _filterCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            _filterCheckBox.TagVelnotro = Configuration.FilterCheckBoxTag;
            // Both handlers are attached, so a toggle updates the tab's active status through the
            // base class and also raises FilterChanged.
            _filterCheckBox.InputTextChanged += ActiveStatusChanged;
            _filterCheckBox.InputTextChanged += filterCheckBox_StateChanged;
            
        }

        private void filterCheckBox_StateChanged(object sender, EventArgs e)
        {
            OnFilterChange();
        }

        private void filterText_Leave(object sender, EventArgs e)
        {
            OnFilterChange();
        }

        /// <summary>
        /// Return is consumed here by returning true, so it goes no further; every other key goes
        /// to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (Keys.Return == keyData)
            {
                OnFilterChange();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void OnFilterChange()
        {
            // The null check covers the case with no subscribers, and Filter is read at this
            // moment, so listeners get the current checkbox and text state.
            if (FilterChanged != null) FilterChanged(Filter);
        }

        public override void SetControlsEnabled(bool newEnabledStatus)
        {
            // Only the text box is disabled; the checkbox stays usable, so TabIsActive can still
            // change.
            _filterTb.Enabled = newEnabledStatus;
        }

        public override bool TabIsActive
        {
            get
            {
                return _filterCheckBox.StringValue == "1";
            }
        }

        public override void Localize()
        {
            base.Localize();
            this.Text = TEXT.GetInterface("FILELIST_COMPONENT", "FilterTab");
        }
        /// <summary>
        /// After the reset, Filter returns an empty string and TabIsActive is false.
        /// </summary>
        public override void ResetStatus()
        {
            Trace.WriteLine("FilterTabPage.ResetStatus()");
            _filterCheckBox.StringValue = "0";
            _filterTb.SetStringValue(string.Empty);
        }
    }
}
