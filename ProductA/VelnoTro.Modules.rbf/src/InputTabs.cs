/*
 * Builds and drives a module's input page: a tab control of seven pages, with icons, grid tags,
 * grid column widths and the enabled state of the time-range fields set up here. The constructor
 * creates two variable listeners, builds the controls, assigns icons and sets the starting field
 * states. SetParentModule must run afterwards to tag the three grids, size their columns and add
 * this page's tags to the module's tag generation. Edits in a grid's indicator column are looked
 * up in a listener's variables, and the matching label is written into the same row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Library;
using VelnoTro.Local;
using VelnoTro.Library.Invisible;
using VelnoTro.Modules.RBF.Properties;


namespace VelnoTro.Modules.RBF
{
    /// <summary>
    /// Module Inputs Page
    /// </summary>
    public partial class InputTabs : BaseInputTabs, IInputTabs
    {
        /// <summary>
        /// Its variables supply the labels written into the indicator grid.
        /// </summary>
        private readonly VarsListener _indicListener;
        /// <summary>
        /// Shared by the technical and subjective grids for label lookups.
        /// </summary>
        private readonly VarsListener _qualiListener;
      
        /// <summary>
        /// Base width of the tabs' layout column; WidthBtnClick switches between this value and
        /// this value plus 200.
        /// </summary>
        public static int VelnotroInputTabWidth
        {
            get
            {
                return 700;
            }
        }
        /// <summary>
        /// Image positions here must match the ImageIndex values set in SetIcons, so inserting an
        /// image shifts the icons of every later tab.
        /// </summary>
        readonly System.Windows.Forms.ImageList _icons = new System.Windows.Forms.ImageList();
        /// <summary>
        /// Initializes a new instance of the <see cref="InputTabs"/> class.
        /// </summary>
        public InputTabs()
        {
            // Created before InitializeComponent, so the grid handlers wired there never see null
            // listeners.
            _indicListener = new VarsListener("INDIC");
            _qualiListener = new VarsListener("QUALI");

            
            InitializeComponent();
            SetIcons();
            // Must follow InitializeComponent because it reads Bin_TIMEFLTR, whose designer value
            // "0" leaves the four range fields disabled at start.
            RefreshVisibility();
        }
        private void SetIcons()
        {
            _icons.Images.Add(Resources.Home);
            _icons.Images.Add(Resources.List);
            _icons.Images.Add(Resources.scales_icon);
            _icons.Images.Add(Resources.List_red);
            _icons.Images.Add(Resources.coins_icon);
            _icons.Images.Add(Resources.User_Group_icon);
            _icons.Images.Add(Resources.Parameters);
            
            tabControl1.ImageList = _icons;
            tab_Facility.ImageIndex = 0;
            tab_QUANTIND.ImageIndex = 1;
            tab_QUALIV.ImageIndex = 2;
            tab_QUALI.ImageIndex = 3;
            tab_PAYMENT.ImageIndex = 4;
            tab_CATCH.ImageIndex = 5;
            tab_Params.ImageIndex = 6;
        }
        /// <summary>
        /// Provides a reference to the collection of tabs, suitable for re-ordering, but not removing it.
        /// </summary>
        public TabControl InputPages
        {
            get { return tabControl1; }
        }
        
        /// <summary>
        /// Localizes the group boxes and tab pages of this page.
        /// </summary>
        public void Localize()
        {
            // A null module tag falls back to an empty localization group.
            string grp2 = ParentModule.ThisModuleProto.ModuleTag ?? "";
            TEXT.LocalizeControls(grp2, groupBox1, GB_HHVARS, tab_Facility, tab_QUANTIND);
            TEXT.LocalizeControls(grp2, GB_PAYMENT, tab_PAYMENT);
            TEXT.LocalizeControls(grp2, tab_QUALIV);
            TEXT.LocalizeControls(grp2, tab_QUALI,gbTech,gbSubj);
            TEXT.LocalizeControls(grp2, tab_CATCH);
            TEXT.LocalizeControls(grp2, tab_Params);
           
        }
       
        /// <summary>
        /// Depth-first search that checks each child before descending into it, returning the first
        /// DataGridView at any depth, or null if none exists.
        /// </summary>
        private static DataGridView GetCoreGrid(System.Windows.Forms.Control c)
        {
            foreach (System.Windows.Forms.Control child in c.Controls)
            {
                if (child is DataGridView) return (DataGridView)child;
                var x = GetCoreGrid(child);
                if (x != null) return x;
            }

            return null;
        }

        /// <summary>
        /// Widths go to the columns in order and later columns keep their width; a missing grid or
        /// fewer columns than widths throws, which the callers catch and ignore.
        /// </summary>
        private static void SetGridColumnWidths(VelnoTro.Controls.InputControls.NewGridInput g, IList<int> w)
        {
            var gg = GetCoreGrid(g);
            
            for (var i = 0; i < w.Count; i++)
            {
                gg.Columns[i].Width = w[i];
            }
        }


        /// <summary>
        /// Core Parent module assignment function.
        /// </summary>
        /// <param name="value"></param>
        public override void SetParentModule(VelnoTro.Core.Interfaces.IModuleExt value)
        {
            

            base.SetParentModule(value);

            // Assign Tag
            newGridInput1.TagVelnotro = "NDCTRS";
            // Sets the first three columns to 85, 140 and 70 pixels.
            try { SetGridColumnWidths(newGridInput1, new[] {85, 140, 70}); }
            catch { }

            GridTech.TagVelnotro = "TECH";
            try { SetGridColumnWidths(GridTech, new[] { 70, 140 }); }
            catch { }

            GridSubj.TagVelnotro = "SUBJ";
            try { SetGridColumnWidths(GridSubj, new[] { 70, 140 }); }
            catch { }

            ParentModule.GenerateTags += ParentModule_GenerateTags;
        }
        /// <summary>
        /// With existingTags "A" the result is "A INTERFACE COVERAGE_ QUALIOK". Trim drops the
        /// leading space left by an empty input. The two replace passes collapse runs of up to four
        /// spaces into one: four spaces become two, then one. When the fixed folder exists, the
        /// result is also written to a text file there.
        /// </summary>
        string ParentModule_GenerateTags(string existingTags)
        {
            var tags = existingTags + " " + StaticTagsList;
            tags = tags.Trim();
            tags = tags.Replace("  ", " ");
            tags = tags.Replace("  ", " ");

            if (System.IO.Directory.Exists("C:\\TEMPRBF\\"))
                System.IO.File.WriteAllText("C:\\TEMPRBF\\tags.txt", tags);

            return tags;

        }
        static string StaticTagsList { get { return "INTERFACE COVERAGE_ QUALIOK"; } }

        /// <summary>
        /// Reacts only to cell edits in the LINDC column, looks up the typed name, and copies its
        /// label into the LBL cell of the same row; a negative index leaves the row unchanged.
        /// </summary>
        private void NewGridInput1GridValuesChanged(object sender, GridInput.GridValueChangedArgs e)
        {
            if (!e.IsCell)
                return;

            if (e.ColumnTag != "LINDC")
                return;

            var lDNCTRSName = newGridInput1.GetValueAt(e.RowIndex, e.ColumnTag) as string;
            var indx = _indicListener.Variables.GetVariableIndex(lDNCTRSName);
            if (indx < 0)
                return;

            var lBL = _indicListener.Variables.Items[indx].VarLabel;
            newGridInput1.SetValueAt(e.RowIndex, "LBL", lBL);
        }

        /// <summary>
        /// Same pattern as the indicator grid: a TIND edit fills TLBL from the quali listener.
        /// </summary>
        private void TechGridValuesChanged(object sender, GridInput.GridValueChangedArgs e)
        {
            if (!e.IsCell)
                return;

            if (e.ColumnTag != "TIND")
                return;

            var lDNCTRSName = GridTech.GetValueAt(e.RowIndex, e.ColumnTag) as string;
            var indx = _qualiListener.Variables.GetVariableIndex(lDNCTRSName);
            if (indx < 0)
                return;

            var lBL = _qualiListener.Variables.Items[indx].VarLabel;
            GridTech.SetValueAt(e.RowIndex, "TLBL", lBL);
        }

        /// <summary>
        /// A SIND edit fills SLBL from the quali listener.
        /// </summary>
        private void SubjGridValuesChanged(object sender, GridInput.GridValueChangedArgs e)
        {
            if (!e.IsCell)
                return;

            if (e.ColumnTag != "SIND")
                return;

            var lDNCTRSName = GridSubj.GetValueAt(e.RowIndex, e.ColumnTag) as string;
            var indx = _qualiListener.Variables.GetVariableIndex(lDNCTRSName);
            if (indx < 0)
                return;

            var lBL = _qualiListener.Variables.Items[indx].VarLabel;
            GridSubj.SetValueAt(e.RowIndex, "SLBL", lBL);
        }

        private void WidthBtnClick(object sender, EventArgs e)
        {
            try
            {
                // The pages stand in the module's inputs tab control, in the first column of its layout.
                var x = tab_QUANTIND.Parent;          //Tab control
                // Assumes the tab control sits inside a TableLayoutPanel; a different parent
                // throws before anything changes, and the catch below ignores it.
                var parent = (TableLayoutPanel)x.Parent;
                float newWidth;
                // Below 750 counts as narrow. Width 700 gives 0 < 50, so it widens to 900; width
                // 900 gives 200, so it returns to 700.
                if (parent.ColumnStyles[0].Width - VelnotroInputTabWidth < 50)
                {
                    newWidth = VelnotroInputTabWidth + 200;
                    widthBtn.Image = Resources.width_reduce;
                }
                else
                {
                    newWidth = VelnotroInputTabWidth;
                    widthBtn.Image = Resources.width_increase;
                }
                parent.ColumnStyles[0].Width = newWidth;
                // Pinning both minimum and maximum size to the new width keeps the tab control
                // from growing or shrinking past it; the height is kept.
                x.MinimumSize = new Size((int)newWidth, x.Height);
                x.MaximumSize = new Size((int)newWidth, x.Height);
            }
            catch
            { }
        }

        private void RefreshVisibility()
        {
            var bin = this.Bin_TIMEFLTR;
            var v = bin.StringValue;
            // Only the exact string "1" enables the range fields; "0", empty or any other value
            // disables them.
            if (v == "1")
            {
                Num_BGNYEAR.Enabled = true;
                Num_ENDYEAR.Enabled = true;
                Cmbo_BGNMONTH.Enabled = true;
                Cmbo_ENDMONTH.Enabled = true;
            }
            else
            {
                Num_BGNYEAR.Enabled = false;
                Num_ENDYEAR.Enabled = false;
                Cmbo_BGNMONTH.Enabled = false;
                Cmbo_ENDMONTH.Enabled = false;
            }
        }

        protected override void ParentModule_AfterLoad(object sender, EventArgs e)
        {
            base.ParentModule_AfterLoad(sender, e);
            // Loading may restore a different time-filter value, so the field states are
            // recomputed afterwards.
            RefreshVisibility();
        }

        private void Bin_TIMEFLTR_InputTextChanged(object sender, EventArgs e)
        {
            // Runs on every text change of the time-filter input, keeping the range fields in step
            // with it.
            RefreshVisibility();
        }


    }
}
