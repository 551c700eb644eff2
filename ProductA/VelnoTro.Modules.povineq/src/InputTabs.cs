/*
 * Connects the module's input pages to their parent module. Once a parent is set, each level
 * change switches which variable pickers are enabled, retitles the individual-variables group and
 * asks the parent to recheck feasibility. Two checkboxes each gate a pair of inputs; their state
 * is re-evaluated whenever a checkbox's text changes and once after the parent finishes loading.
 * Localize reads the parent's tags, so it needs the parent module to be set first.
 */
using System;
using System.Windows.Forms;
using VelnoTro.Library;

namespace VelnoTro.Modules.Povineq
{
    public partial class InputTabs : BaseInputTabs, IInputTabs
    {
        private const string ModuleTag = "povineq";
        /// <summary>
        /// StringValue that counts as checked; any other value, including empty, disables the gated
        /// inputs.
        /// </summary>
        private const string TrueString = "1";

        public InputTabs()
        {
            this.InitializeComponent();
        }

        public TabControl InputPages
        {
            get { return this.tabControl1; }
        }


        public void Localize()
        {

            VelnoTro.Local.TEXT.LocalizeControls(ModuleTag, this.tabParameters, GB_PARAMS, GB_RPLINE, GB_ADJSIZE);
            VelnoTro.Local.TEXT.LocalizeControls(ModuleTag, this.tabVariables, GB_HHVARS);
            this.SetIndVarsTitle();
        }

        private void SetIndVarsTitle()
        {
            // Padding both the tag list and the search term with spaces makes Contains match
            // INDLVL only as a whole space-separated tag: " A INDLVL " matches, but " A INDLVLX "
            // does not.
            string modExt = " " + ParentModule.GetModuleTags() + " ";
            string indLvl = " INDLVL ";
            string key = modExt.Contains(indLvl) ? "GB_INDVARS": "GB_HEADVARS";
            groupBox3.Text = VelnoTro.Local.TEXT.GetProperFieldAttribute(key, "label", ModuleTag);
        }

        /// <summary>
        /// Level 1 disables the household-size and young-children pickers and enables the head
        /// picker; any other level does the reverse.
        /// </summary>
        public void LevChangedHandle(int newLevel)
        {
            System.Diagnostics.Trace.WriteLine("Fired LevChangedHandle");
            if (newLevel == 1)
            {
                this.Var_HHSZ.Enabled = false;
                this.Var_NCHILD06.Enabled = false;
                this.Var_HEAD.Enabled = true;

            }
            else
            {
                this.Var_HHSZ.Enabled = true;
                this.Var_NCHILD06.Enabled = true;
                this.Var_HEAD.Enabled = false;
            }
            this.SetIndVarsTitle();

            // Called last, after the enable states and the group title have been updated.
            this.ParentModule.UpdateFeasibility("USER");
        }

        private void TB_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private void TB_DragDrop(object sender, DragEventArgs e)
        {
            TextBox tmp = ((TextBox)(sender));
            // Appends the dropped text after a space instead of replacing the existing text; the
            // cast expects the sender to be a TextBox.
            tmp.Text = tmp.Text + " " + e.Data.GetData(DataFormats.Text).ToString();
        }

        private void EnableRPLINEControls()
        {
            // Both inputs follow the checkbox, so unchecking it disables them but leaves their
            // values unchanged.
            this.CMBO_RPLINE.Enabled = this.CHKB_RPLINE.StringValue == TrueString;
            this.NUM_RPLINE.Enabled = this.CHKB_RPLINE.StringValue == TrueString;
        }

        

        private void EnableADJSIZEControls()
        {
            this.NB_ALPHA.Enabled = this.CHKB_ADJSIZE.StringValue == TrueString;
            this.NB_THETA.Enabled = this.CHKB_ADJSIZE.StringValue == TrueString;
        }

        private void CHKB_ADJSIZE_InputTextChanged(object sender, EventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Fired CHKB_ADJSIZE_InputTextChanged");
            this.EnableADJSIZEControls();
        }

        private void CHKB_RPLINE_InputTextChanged(object sender, EventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Fired CHKB_RPLINE_InputTextChanged");
            this.EnableRPLINEControls();
        }

        public override void SetParentModule(VelnoTro.Core.Interfaces.IModuleExt value)
        {
            System.Diagnostics.Trace.WriteLine("Called SetParentModule()");
            // The base call comes first so that ParentModule is set before subscribing. Each call
            // adds one more LevelChanged handler.
            base.SetParentModule(value);
            this.ParentModule.LevelChanged += new VelnoTro.Core.Interfaces.LevChanged(this.LevChangedHandle);
        }

        
        protected override void ParentModule_AfterLoad(object sender, EventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Fired AfterLoad()");
            base.ParentModule_AfterLoad(sender, e);
            // Syncs the gated inputs with the checkbox values as they stand once loading has
            // finished.
            this.EnableRPLINEControls();
            this.EnableADJSIZEControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
