using System;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core;
using VelnoTro.Controls;

namespace VelnoTro.Modules.CustomTabs
{
    public class TabPageSvy : ModuleCustomTab, IModuleCustomTab
    {
        #region VARIABLES
        private SVY_Inputs _svy1;
        private BinaryInput _svyCheckBox;
        #endregion

        #region CONSTRUCTORS
        public TabPageSvy(IModuleExt m, System.Windows.Forms.TabControl value)
            : base(m, value)
        {
        }

        protected override string MenuItemTag
        {
            get { return "MENU_TLS_SVYPAGE"; }
        }

        #endregion

        #region METHODS
        /// <summary>
        /// Creates the input containers for the survey tab page.
        /// </summary>
        public override void CreateTabControls()
        {
            _svyCheckBox = new BinaryInput();
            _svyCheckBox.Parent = this;
            _svyCheckBox.Location = new Point(6, 10);
            _svyCheckBox.AutoSize = false;
            // Stretches the checkbox to the tab width minus 10, keeping its own height.
            _svyCheckBox.Size = new Size(base.Width - 10, _svyCheckBox.Height);
            // A check box needs no wider input column, so the label keeps the rest.
            _svyCheckBox.InputWidth = 15;
            _svyCheckBox.TagVelnotro = "UseSVY";
            _svyCheckBox.InputTextChanged += new EventHandler(this.ActiveStatusChanged);

            _svy1 = new SVY_Inputs();
            _svy1.Parent = this;
            _svy1.Location = new Point(0, 30);
            // No narrower than it was scaled to for the font (wider under Mono), as its inputs keep
            // their widths: a narrower page cuts the post-stratification labels.
            _svy1.Size = new Size(Math.Max(590, _svy1.Width), 285);
           
            // Applies the checkbox's initial state right away, so the survey inputs start enabled
            // or disabled to match it instead of waiting for the first change.
            this.ActiveStatusChanged(_svyCheckBox, new EventArgs());
        }

        public override void Localize()
        {
            base.Localize();
            this.Text = Local.TEXT.GetInterface("SVY_FORM", "SVY_Form");
            _svy1.Localize();
        }

        public override Boolean TabIsActive
        {
            // Only the exact string "1" counts as active; any other value, including an empty one,
            // means the tab is off.
            get { return (_svyCheckBox.StringValue == "1"); }
        }

        public override void SetControlsEnabled(Boolean newEnabledStatus)
        {
            _svy1.Enabled = newEnabledStatus;
        }

        public override void ResetStatus()
        {
            // Unchecks the box; TabIsActive then reports false.
            _svyCheckBox.StringValue = "0";
        }

        public void SetSurveySettings(StataSurveySetting s)
        {
            // A null setting leaves the checkbox as it is rather than clearing it; the inputs
            // still receive the null.
            if (s !=null)
                _svyCheckBox.SetStringValue("1");
                          
            _svy1.SetSurveySettings(s);
          
        }
        #endregion
    }
}
