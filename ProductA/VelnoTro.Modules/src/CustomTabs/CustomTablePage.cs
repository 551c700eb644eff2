using System;
using System.Windows.Forms;
using VelnoTro.Controls;
using VelnoTro.Library;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Modules.Common;

namespace VelnoTro.Modules.CustomTabs
{
    /// <summary>
    /// Custom table tab: rows, columns, their totals and the function of a user-defined table; the
    /// button adds it to the tree under the custom group. The inputs carry the tags the preview
    /// reads (ROWTOT CUSTROW COLTOT CUSTCOL CUSTFUNC).
    /// </summary>
    internal class CustomTablePage : ModuleCustomTab, IModuleCustomTab
    {
        private readonly CommonMExt _module;
        private TextboxInput _title, _row, _col, _func;
        private BinaryInput _rowTot, _colTot;
        private Button _add;

        public CustomTablePage(CommonMExt m, TabControl value) : base(m, value) { _module = m; }

        protected override string MenuItemTag
        {
            get { return "MENU_TLS_CUSTPAGE"; }
        }

        public override void CreateTabControls()
        {
            int y = 10;
            _title = AddText("CUSTTITLE", ref y);
            _row = AddText("CUSTROW", ref y);
            _rowTot = AddCheck("ROWTOT", ref y);
            _col = AddText("CUSTCOL", ref y);
            _colTot = AddCheck("COLTOT", ref y);
            _func = AddText("CUSTFUNC", ref y);
            _add = new Button { Location = new System.Drawing.Point(6, y), AutoSize = true, Text = "Add" };
            _add.Click += AddClick;
            Controls.Add(_add);
        }

        private TextboxInput AddText(string tag, ref int y)
        {
            var t = new TextboxInput { TagVelnotro = tag };
            Controls.Add(t);
            t.Location = new System.Drawing.Point(6, y);
            t.Width = Width - 12;
            t.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            y += 30;
            return t;
        }

        private BinaryInput AddCheck(string tag, ref int y)
        {
            var b = new BinaryInput { TagVelnotro = tag };
            Controls.Add(b);
            b.Location = new System.Drawing.Point(6, y);
            // As wide as the text inputs, so the label keeps the room its text needs.
            b.Width = Width - 12;
            b.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            y += 30;
            return b;
        }

        /// <summary>
        /// The settings travel as "key=value" items separated by '|', as the engine writes them
        /// into the module's tables file.
        /// </summary>
        private void AddClick(object sender, EventArgs e)
        {
            string settings = string.Join("|", new[] {
                "CUSTROW=" + _row.StringValue, "ROWTOT=" + _rowTot.StringValue,
                "CUSTCOL=" + _col.StringValue, "COLTOT=" + _colTot.StringValue,
                "CUSTFUNC=" + _func.StringValue });
            _module.AddCustomTable(_title.StringValue.Trim(), settings);
        }

        public override void SetControlsEnabled(bool newEnabledStatus)
        {
            foreach (Control c in Controls) c.Enabled = newEnabledStatus;
        }

        /// <summary>
        /// The page is in use while it is shown: its fields are enabled then.
        /// </summary>
        public override bool TabIsActive
        {
            get { return Parent != null; }
        }

        public override void Localize()
        {
            base.Localize();
            Text = TEXT.GetInterface("CUSTOM_TABLE", "CustomTab");
            _add.Text = TEXT.GetInterface("CUSTOM_TABLE", "AddTable");
        }

        public override void ResetStatus()
        {
            foreach (TextboxInput t in new[] { _title, _row, _col, _func }) t.SetStringValue(string.Empty);
            _rowTot.StringValue = "0";
            _colTot.StringValue = "0";
        }
    }
}
