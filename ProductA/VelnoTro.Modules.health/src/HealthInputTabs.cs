/*
 * Code-behind for the health module's tabbed input control. The constructor builds the designer
 * layout, attaches tab icons and stacks the second benefit-incidence grid on top of the first.
 * After the parent module loads, and whenever a checkbox input's text changes, the Enable methods
 * read that checkbox's StringValue and set the Enabled state of the controls that depend on it.
 * The out-of-pocket checkbox also chooses which of the two grids is shown.
 */
namespace VelnoTro.Modules.Health {
    using System;
    using System.Windows.Forms;
    using VelnoTro.Library;

    public partial class HealthInputTabs : BaseInputTabs, IInputTabs {
        /// <summary>
        /// Kept as a field because tabControl1 keeps referencing it; the order of Images.Add calls
        /// defines the ImageIndex values used below.
        /// </summary>
        private readonly ImageList _icons = new ImageList();

        public HealthInputTabs() {
            // Must run first, since SetIcons and SetupUtilizationGrid read designer-created
            // controls such as tabControl1 and both grids.
            this.InitializeComponent();
            this.SetIcons();
            this.SetupUtilizationGrid();
        }

        private void SetIcons() {
            this._icons.Images.Add(Properties.Resources.IconHome);
            this._icons.Images.Add(Properties.Resources.IconSyringe);
            this._icons.Images.Add(Properties.Resources.IconGraph);
            this.tabControl1.ImageList = this._icons;

            // Indexes follow the order of the Images.Add calls: 0 home for Main, 1 syringe for
            // Determination, 2 graph for Subsidy.
            this.tabMain.ImageIndex = 0;
            this.tabDetermination.ImageIndex = 1;
            this.tabSubsidy.ImageIndex = 2;
        }

        protected override void ParentModule_AfterLoad(object sender, EventArgs e) {
            base.ParentModule_AfterLoad(sender, e);

            // Runs after the base handler so the dependent controls match whatever checkbox values
            // exist at that point, not only the designer default "0".
            this.EnableOutX();
            this.EnableOutZ();
            this.EnableUtilX();
            this.EnableUtilZ();
            this.EnableOOPControls();
        }

        private void SetupUtilizationGrid() {
            this.SetIdenticalDimensionsForGrids();
        }

        private void SetIdenticalDimensionsForGrids() {
            // Gives equal left and right margins inside the parent; with the designer tab page
            // width 601 and Left 8, the width becomes 601 - 16 = 585.
            this.newGridInput1.Width = this.newGridInput1.Parent.Width - 2*this.newGridInput1.Left;
            this.newGridInput1.Anchor =
                (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            // Both grids share one location and size so that toggling visibility swaps them in
            // place; grid 2 starts hidden and disabled until EnableOOPControls runs.
            this.newGridInput2.Location = this.newGridInput1.Location;
            this.newGridInput2.Size = this.newGridInput1.Size;
            this.newGridInput2.Visible = false;
            this.newGridInput2.Enabled = false;
            this.newGridInput2.Anchor =
                (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
        }

        private void CheckOutxusedCheckedChanged(object sender, EventArgs e) {
            this.EnableOutX();
        }

        private void CheckOutzusedCheckedChanged(object sender, EventArgs e) {
            this.EnableOutZ();
        }

        private void CheckUtilxusedCheckedChanged(object sender, EventArgs e) {
            this.EnableUtilX();
        }

        private void CheckUtilzusedCheckedChanged(object sender, EventArgs e) {
            this.EnableUtilZ();
        }

        private void CheckHasoopsCheckedChanged(object sender, EventArgs e) {
            this.EnableOOPControls();
        }

        private void EnableOutX() {
            // Only the exact string "1" enables the combo; "0", empty or any other value disables
            // it.
            this.Var_OUTXVAR.Enabled = "1" == this.chk_OUTXUSED.StringValue;
        }

        private void EnableOutZ() {
            this.Var_OUTZVAR.Enabled = "1" == this.chk_OUTZUSED.StringValue;
        }

        private void EnableUtilX() {
            this.Var_UTILXVAR.Enabled = "1" == this.chk_UTILXUSED.StringValue;
        }

        private void EnableUtilZ() {
            this.Var_UTILZVAR.Enabled = "1" == this.chk_UTILZUSED.StringValue;
        }

        private void EnableOOPControls() {
            var hasOOPs = "1" == this.chk_HASOOPS.StringValue;
            //if we have out of pocket expenditures then we need a variable, otherwise not
            this.var_OOP.Enabled = hasOOPs;
            //whether we have out of pocket expenditures or not, we still need to display the correct grid
            this.newGridInput2.Enabled = hasOOPs;
            // Grid 2 and grid 1 always take opposite states, so exactly one of them is visible and
            // editable at a time.
            this.newGridInput2.Visible = hasOOPs;

            this.newGridInput1.Visible = !hasOOPs;
            this.newGridInput1.Enabled = !hasOOPs;
        }

        public TabControl InputPages {
            get {
                return this.tabControl1;
            }
        }

        #region IInputModuleControl Members

        /// <summary>
        /// Passes each group of controls to Local.TEXT.LocalizeControls under the "health" module
        /// key, with one call per tab page.
        /// </summary>
        public void Localize() {
            string module = "health";

            // Tabs del modulo
            Local.TEXT.LocalizeControls(module,
                this.tabMain,
                this.gbHHInfo,
                this.gbNumberOfQuantities,
                this.gbOutcomes,
                this.gbBasicVars);

            Local.TEXT.LocalizeControls(module,
                this.tabDetermination,
                this.gbHealth,
                this.gbUtilization);

            Local.TEXT.LocalizeControls(module, this.tabSubsidy);
        }

        #endregion
    }
}
