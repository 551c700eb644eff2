/*
 * Builds a tab page with a checkbox that marks the tab active and a grid control for missing-value
 * input. CreateTabControls creates both and must run before Localize, TabIsActive,
 * SetControlsEnabled and ResetStatus, which all use those fields. This page raises no event of its
 * own, and a checkbox toggle reaches only the base class's ActiveStatusChanged.
 */
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Controls;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Modules.Common;

namespace VelnoTro.Modules.CustomTabs
{
    internal class MissingValuesTabPage : ModuleCustomTab, IModuleCustomTab
    {
        private BinaryInput _missCheckBox;
        private VelnoTro_Missings_Input_3 _mvGrid;

        public MissingValuesTabPage(IModuleExt m, TabControl value) : base(m, value) { }

        protected override string MenuItemTag
        {
            get { return "MENU_TLS_MISSPAGE"; }
        }
        public override void CreateTabControls()
        {
            _mvGrid = new VelnoTro_Missings_Input_3();
            Controls.Add(_mvGrid);
            _mvGrid.Location = new System.Drawing.Point(6, 40);
            // Sized from this page, 22 px narrower and ending 30 px above its bottom, and anchored,
            // so it follows the page when the page takes the size of the tab control.
            _mvGrid.Size = new System.Drawing.Size(Width - 22, Height - _mvGrid.Top - 30);
            _mvGrid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            // The grid takes this value through the standard Control.Tag, while the checkbox below
            // uses TagVelnotro.
            _mvGrid.Tag = "MISSRECODE";

            _missCheckBox = new BinaryInput();
            Controls.Add(_missCheckBox);
            _missCheckBox.Location = new System.Drawing.Point(6, 10);
            _missCheckBox.AutoSize = true;
            _missCheckBox.TagVelnotro = "RECMISS";
            _missCheckBox.InputTextChanged += ActiveStatusChanged;
        }

        public override void Localize()
        {
            base.Localize();
            this.Text = TEXT.GetInterface("MISSINGS_PAGE", "PageText");
            _missCheckBox.Text = TEXT.GetInterface("MISSINGS_PAGE", "MissCheckBoxText");
            // The grid localizes its own text, so it must already exist, which means
            // CreateTabControls has run.
            _mvGrid.Localize();
        }
        public override bool TabIsActive
        {
            get
            {
                // Only the exact string "1" counts as active, the same test FilterTabPage uses.
                return _missCheckBox.StringValue == "1";
            }
        }
        public override void SetControlsEnabled(bool newEnabledStatus)
        {
            // Only the grid is disabled; the checkbox stays usable, so the tab can still be
            // switched on or off.
            _mvGrid.Enabled = newEnabledStatus;
        }
        /// <summary>
        /// After this, TabIsActive reads false.
        /// </summary>
        public override void ResetStatus()
        {
            // The grid is an input: a reset empties it with the others.
            _missCheckBox.StringValue = "0";
        }
    }
}
