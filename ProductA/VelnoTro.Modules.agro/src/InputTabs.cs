/*
 * Builds a user control whose five tab pages (Variables, Plot, Plot Crop, Crop, Parameters) hold
 * inputs, each keyed by a TagVelnotro string, for picking dataset variables and setting module
 * parameters. The designer-built layout is created once in the constructor, and Localize relabels
 * the pages and group boxes under the "agro" module tag. After the parent module loads, the
 * control sets its parent's height and enables or disables the plot-crop proportion input from the
 * no-intercrop checkbox. Edits to the three cut thresholds recolor the inputs whose values break
 * ascending order.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Controls;
using VelnoTro.Library;

#endregion

#pragma warning disable 1591

namespace VelnoTro.Modules.Agro {
	public class InputTabs : BaseInputTabs, IInputTabs {
        /// <summary>
        /// Var_PLOT_USER1 is null until InitializeComponent runs, so its tag can only be set after
        /// that call.
        /// </summary>
        public InputTabs() {
			InitializeComponent();
			// Set here after InitializeComponent, because the designer code creates this control
			// but never assigns its TagVelnotro.
			Var_PLOT_USER1.TagVelnotro = "PLOT_USER";
        }

		#region Implementation of IInputTabs
		/// <summary>
		/// Hands out the designer's tab control, whose pages were added in the order Variables,
		/// Plot, Plot Crop, Crop, Parameters.
		/// </summary>
		public TabControl InputPages { get { return this.tabControl1; } }
		/// <summary>
		/// Each call passes one tab page followed by the group boxes it contains, all under the
		/// same module tag; the Plot Crop page has no group box, so it is passed alone.
		/// </summary>
		public void Localize() {
			string moduleTag = ModuleTag;
			Local.TEXT.LocalizeControls(moduleTag, this.tabParameters, this.GB_PARAMS, this.GB_CUTS, this.GB_MAINCROPIS, this.GB_PRICEEST);
			Local.TEXT.LocalizeControls(moduleTag, this.tabVariables, this.GB_HHVARS);
			Local.TEXT.LocalizeControls(moduleTag, this.tabCrop, this.gbProdAndDispos, this.gbSeedUse);
			Local.TEXT.LocalizeControls(moduleTag, this.tabPlotCrop);
			Local.TEXT.LocalizeControls(moduleTag, this.tabPlot, this.GB_CONSUM, this.GB_PROD);
		}
		#endregion

		#region TextBoxs events

		private void TB_DragEnter(object sender, DragEventArgs e) {
			e.Effect = e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		private void TB_DragDrop(object sender, DragEventArgs e) {
			((TextBox) sender).Text = ((TextBox) sender).Text + " " + e.Data.GetData(DataFormats.Text).ToString();
		}

		#endregion

		/// <summary>
		/// The base handler runs first, then the height is set only when a parent exists.
		/// SetVisibility runs here so Var_PC_PROP matches the checkbox's initial value before any
		/// change event fires.
		/// </summary>
		protected override void ParentModule_AfterLoad(object sender, EventArgs e) {
			base.ParentModule_AfterLoad(sender, e);
			if (this.Parent != null) { this.Parent.Height = 700; }
			this.SetVisibility();
		}

		/// <summary>
		/// Parses all three thresholds and tints the inner edit control of the small and medium
		/// inputs. Small turns red when it is below very small. Medium turns red when it is below
		/// either of the others. Example: very small 5, small 3, medium 4 makes small red (3 &lt;
		/// 5) and medium red (4 &lt; 5), even though medium is at least small. The very-small input
		/// is never tinted.
		/// </summary>
		private void CutThresholdTextChanged(object sender, EventArgs e) {
			Color badColor = Color.Red;
			double CutVerySmall = Double.Parse(this.numericInput1.GetStringValue());
			double CutSmall = Double.Parse(this.numericInput2.GetStringValue());
			double CutMedium = Double.Parse(this.numericInput3.GetStringValue());
			// Reaches two levels into NumericInput's child controls to color the edit box itself,
			// so this depends on that control's internal nesting.
			Control cutSmall = this.numericInput2.Controls[0].Controls[0];
			Control cutMedium = this.numericInput3.Controls[0].Controls[0];
			cutSmall.BackColor = CutSmall < CutVerySmall ? badColor : SystemColors.Window;
			cutMedium.BackColor = CutMedium < CutSmall || CutMedium < CutVerySmall ? badColor : SystemColors.Window;
		}

		/// <summary>
		/// Runs the same check after validation, so the colors match the committed values as well
		/// as the values typed so far.
		/// </summary>
		private void CutThresholdValidated(object sender, EventArgs e) {
			CutThresholdTextChanged(sender, e);
		}

		private void ck_NOINTERCROP_InputTextChanged(object sender, EventArgs e) {
			this.SetVisibility();
		}

		/// <summary>
		/// The proportion input is disabled only while the checkbox's string value is exactly "1";
		/// any other value, including "0", enables it.
		/// </summary>
		private void SetVisibility() {
			Var_PC_PROP.Enabled = ck_NOINTERCROP.StringValue != "1";
		}

		/// <summary>
		/// Key passed to every localization call in Localize.
		/// </summary>
		private const String ModuleTag = "agro";

		/// <summary> Clean up any resources being used. </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) { components.Dispose(); }
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.tabControl1 = new TabControl();
			this.tabVariables = new TabPage();
			this.tableLayoutPanel6 = new TableLayoutPanel();
			this.GB_HHVARS = new GroupBox();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.Var_HHID = new InputVarCombo();
			this.Var_URBAN = new InputVarCombo();
			this.Var_REGION = new InputVarCombo();
			this.Var_WA = new InputVarCombo();
			this.Var_AGRO_MECH = new InputVarCombo();
			this.Var_HHWEIGHT = new InputVarCombo();
			this.Var_SHOCK = new InputVarCombo();
			this.Var_SLAND = new InputVarCombo();
			this.Var_TOTINCOME = new InputVarCombo();
			this.Var_AGRO_TA = new InputVarCombo();
			this.Var_AGRO_ORGANIZ = new InputVarCombo();
			this.Var_AGRO_CREDIT = new InputVarCombo();
			this.Var_AGRO_DISTMRKT = new InputVarCombo();
			this.tabPlot = new TabPage();
			this.tableLayoutPanel5 = new TableLayoutPanel();
			this.GB_CONSUM = new GroupBox();
			this.tableLayoutPanel7 = new TableLayoutPanel();
			this.Var_PLOT_PLOTID = new InputVarCombo();
			this.Var_PLOT_LANDUSE = new InputVarCombo();
			this.Var_PLOT_EROSION = new InputVarCombo();
			this.Var_PLOT_IRRIG = new InputVarCombo();
			this.Var_PLOT_TENANCY = new InputVarCombo();
			this.Var_PLOT_PROPTITLE = new InputVarCombo();
			this.Var_PLOT_AREA = new InputVarCombo();
			this.Var_PLOT_HHID = new InputVarCombo();
			this.Var_PLOT_OWNED = new InputVarCombo();
			this.Var_PLOT_USER1 = new InputVarComboEditable();
			this.GB_PROD = new GroupBox();
			this.tableLayoutPanel10 = new TableLayoutPanel();
			this.Var_PLOT_OFERT_USE = new InputVarCombo();
			this.Var_PLOT_CFERT_USE = new InputVarCombo();
			this.Var_PLOT_CFERT_EXP = new InputVarCombo();
			this.Var_PLOT_OFERT_EXP = new InputVarCombo();
			this.Var_PLOT_OFERT_AMT = new InputVarCombo();
			this.Var_PLOT_CFERT_AMT = new InputVarCombo();
			this.Var_PLOT_PEST_EXP = new InputVarCombo();
			this.Var_PLOT_HLABOR_EXP = new InputVarCombo();
			this.Var_PLOT_PEST_USE = new InputVarCombo();
			this.Var_PLOT_HLABOR_USE = new InputVarCombo();
			this.tabPlotCrop = new TabPage();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.Var_PC_PID = new InputVarCombo();
			this.Var_PC_PROP = new InputVarCombo();
			this.Var_PC_HHID = new InputVarCombo();
			this.Var_PC_CID = new InputVarCombo();
			this.tabCrop = new TabPage();
			this.gbSeedUse = new GroupBox();
			this.tableLayoutPanel12 = new TableLayoutPanel();
			this.Var_CROP_SEEDTYPE = new InputVarCombo();
			this.Var_CROP_SEEDSRC = new InputVarCombo();
			this.gbProdAndDispos = new GroupBox();
			this.tableLayoutPanel3 = new TableLayoutPanel();
			this.Var_CROP_HHID = new InputVarCombo();
			this.Var_CROP_CID = new InputVarCombo();
			this.Var_CROP_PROD = new InputVarCombo();
			this.Var_CROP_SOLDVAL = new InputVarCombo();
			this.Var_CROP_SOLD = new InputVarCombo();
			this.Var_CROP_CONS = new InputVarCombo();
			this.Var_CROP_GIVEN = new InputVarCombo();
			this.Var_CROP_SEEDS = new InputVarCombo();
			this.Var_CROP_SPOIL = new InputVarCombo();
			this.Var_CROP_STORED = new InputVarCombo();
			this.Var_CROP_OTHER = new InputVarCombo();
			this.tabParameters = new TabPage();
			this.GB_PRICEEST = new GroupBox();
			this.tableLayoutPanel11 = new TableLayoutPanel();
			this.comboboxInput3 = new ComboboxInput();
			this.binaryInput1 = new BinaryInput();
			this.GB_MAINCROPIS = new GroupBox();
			this.tableLayoutPanel9 = new TableLayoutPanel();
			this.numericInput4 = new NumericInput();
			this.GB_CUTS = new GroupBox();
			this.tableLayoutPanel8 = new TableLayoutPanel();
			this.numericInput3 = new NumericInput();
			this.numericInput1 = new NumericInput();
			this.numericInput2 = new NumericInput();
			this.GB_PARAMS = new GroupBox();
			this.tableLayoutPanel4 = new TableLayoutPanel();
			this.comboboxInput1 = new ComboboxInput();
			this.comboboxInput2 = new ComboboxInput();
			this.numericInput5 = new NumericInput();
			this.Var_CROPINCOME = new InputVarCombo();
			this.ck_NOINTERCROP = new BinaryInput();
			this.tabControl1.SuspendLayout();
			this.tabVariables.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			this.GB_HHVARS.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tabPlot.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.GB_CONSUM.SuspendLayout();
			this.tableLayoutPanel7.SuspendLayout();
			this.GB_PROD.SuspendLayout();
			this.tableLayoutPanel10.SuspendLayout();
			this.tabPlotCrop.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tabCrop.SuspendLayout();
			this.gbSeedUse.SuspendLayout();
			this.tableLayoutPanel12.SuspendLayout();
			this.gbProdAndDispos.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tabParameters.SuspendLayout();
			this.GB_PRICEEST.SuspendLayout();
			this.tableLayoutPanel11.SuspendLayout();
			this.GB_MAINCROPIS.SuspendLayout();
			this.tableLayoutPanel9.SuspendLayout();
			this.GB_CUTS.SuspendLayout();
			this.tableLayoutPanel8.SuspendLayout();
			this.GB_PARAMS.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.SuspendLayout();
			//
			// tabControl1
			//
			this.tabControl1.Controls.Add(this.tabVariables);
			this.tabControl1.Controls.Add(this.tabPlot);
			this.tabControl1.Controls.Add(this.tabPlotCrop);
			this.tabControl1.Controls.Add(this.tabCrop);
			this.tabControl1.Controls.Add(this.tabParameters);
			this.tabControl1.Dock = DockStyle.Fill;
			this.tabControl1.Location = new Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(600, 350);
			this.tabControl1.TabIndex = 3;
			this.tabControl1.Tag = "REQ_FILES";
			//
			// tabVariables
			//
			this.tabVariables.Controls.Add(this.tableLayoutPanel6);
			this.tabVariables.Location = new Point(4, 22);
			this.tabVariables.Name = "tabVariables";
			this.tabVariables.Padding = new Padding(3);
			this.tabVariables.Size = new Size(592, 324);
			this.tabVariables.TabIndex = 0;
			this.tabVariables.Tag = "PAGE_VARIABLES";
			this.tabVariables.Text = "Variables";
			this.tabVariables.UseVisualStyleBackColor = true;
			//
			// tableLayoutPanel6
			//
			this.tableLayoutPanel6.ColumnCount = 1;
			this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel6.Controls.Add(this.GB_HHVARS, 0, 0);
			this.tableLayoutPanel6.Dock = DockStyle.Fill;
			this.tableLayoutPanel6.Location = new Point(3, 3);
			this.tableLayoutPanel6.Margin = new Padding(0);
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			this.tableLayoutPanel6.RowCount = 3;
			this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, 298F));
			this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
			this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
			this.tableLayoutPanel6.Size = new Size(586, 318);
			this.tableLayoutPanel6.TabIndex = 39;
			//
			// GB_HHVARS
			//
			this.GB_HHVARS.AutoSize = true;
			this.GB_HHVARS.Controls.Add(this.tableLayoutPanel1);
			this.GB_HHVARS.Dock = DockStyle.Fill;
			this.GB_HHVARS.Location = new Point(3, 3);
			this.GB_HHVARS.MinimumSize = new Size(60, 0);
			this.GB_HHVARS.Name = "GB_HHVARS";
			this.GB_HHVARS.Size = new Size(580, 292);
			this.GB_HHVARS.TabIndex = 10;
			this.GB_HHVARS.TabStop = false;
			this.GB_HHVARS.Tag = "GB_HHVARS";
			this.GB_HHVARS.Text = "Household-level variables";
			//
			// tableLayoutPanel1
			//
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.Var_HHID, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.Var_URBAN, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.Var_REGION, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.Var_WA, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.Var_AGRO_MECH, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.Var_HHWEIGHT, 0, 9);
			this.tableLayoutPanel1.Controls.Add(this.Var_SHOCK, 0, 8);
			this.tableLayoutPanel1.Controls.Add(this.Var_TOTINCOME, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.Var_AGRO_TA, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.Var_AGRO_ORGANIZ, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.Var_AGRO_CREDIT, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.Var_AGRO_DISTMRKT, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.Var_SLAND, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.Var_CROPINCOME, 0, 5);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(3, 16);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 11;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel1.Size = new Size(574, 273);
			this.tableLayoutPanel1.TabIndex = 39;
			//
			// Var_HHID
			//
			this.Var_HHID.AllowMultiVarSelect = true;
			this.Var_HHID.Dock = DockStyle.Fill;
			this.Var_HHID.EditEnabled = true;
			this.Var_HHID.InputWidth = 120;
			this.Var_HHID.LabelHidden = false;
			this.Var_HHID.Location = new Point(3, 3);
			this.Var_HHID.Name = "Var_HHID";
			this.Var_HHID.Size = new Size(281, 21);
			this.Var_HHID.StringValue = "";
			this.Var_HHID.TabIndex = 0;
			this.Var_HHID.TagVelnotro = "HHID";
			//
			// Var_URBAN
			//
			this.Var_URBAN.AllowMultiVarSelect = false;
			this.Var_URBAN.Dock = DockStyle.Fill;
			this.Var_URBAN.EditEnabled = true;
			this.Var_URBAN.InputWidth = 120;
			this.Var_URBAN.LabelHidden = false;
			this.Var_URBAN.Location = new Point(3, 57);
			this.Var_URBAN.Name = "Var_URBAN";
			this.Var_URBAN.Size = new Size(281, 21);
			this.Var_URBAN.StringValue = "";
			this.Var_URBAN.TabIndex = 2;
			this.Var_URBAN.TagVelnotro = "URBAN";
			//
			// Var_REGION
			//
			this.Var_REGION.AllowMultiVarSelect = false;
			this.Var_REGION.Dock = DockStyle.Fill;
			this.Var_REGION.EditEnabled = true;
			this.Var_REGION.InputWidth = 120;
			this.Var_REGION.LabelHidden = false;
			this.Var_REGION.Location = new Point(3, 30);
			this.Var_REGION.Name = "Var_REGION";
			this.Var_REGION.Size = new Size(281, 21);
			this.Var_REGION.StringValue = "";
			this.Var_REGION.TabIndex = 1;
			this.Var_REGION.TagVelnotro = "REGION";
			//
			// Var_WA
			//
			this.Var_WA.AllowMultiVarSelect = false;
			this.Var_WA.Dock = DockStyle.Fill;
			this.Var_WA.EditEnabled = true;
			this.Var_WA.InputWidth = 120;
			this.Var_WA.LabelHidden = false;
			this.Var_WA.Location = new Point(3, 84);
			this.Var_WA.Name = "Var_WA";
			this.Var_WA.Size = new Size(281, 21);
			this.Var_WA.StringValue = "";
			this.Var_WA.TabIndex = 4;
			this.Var_WA.TagVelnotro = "WA";
			//
			// Var_AGRO_MECH
			//
			this.Var_AGRO_MECH.AllowMultiVarSelect = false;
			this.Var_AGRO_MECH.Dock = DockStyle.Fill;
			this.Var_AGRO_MECH.EditEnabled = true;
			this.Var_AGRO_MECH.InputWidth = 120;
			this.Var_AGRO_MECH.LabelHidden = false;
			this.Var_AGRO_MECH.Location = new Point(290, 3);
			this.Var_AGRO_MECH.Name = "Var_AGRO_MECH";
			this.Var_AGRO_MECH.Size = new Size(281, 21);
			this.Var_AGRO_MECH.StringValue = "";
			this.Var_AGRO_MECH.TabIndex = 11;
			this.Var_AGRO_MECH.TagVelnotro = "AGRO_MECH";
			//
			// Var_HHWEIGHT
			//
			this.Var_HHWEIGHT.AllowMultiVarSelect = false;
			this.Var_HHWEIGHT.EditEnabled = true;
			this.Var_HHWEIGHT.InputWidth = 120;
			this.Var_HHWEIGHT.LabelHidden = false;
			this.Var_HHWEIGHT.Location = new Point(3, 246);
			this.Var_HHWEIGHT.Name = "Var_HHWEIGHT";
			this.Var_HHWEIGHT.Size = new Size(281, 21);
			this.Var_HHWEIGHT.StringValue = "";
			this.Var_HHWEIGHT.TabIndex = 10;
			this.Var_HHWEIGHT.TagVelnotro = "HHWEIGHT";
			//
			// Var_SHOCK
			//
			this.Var_SHOCK.AllowMultiVarSelect = false;
			this.tableLayoutPanel1.SetColumnSpan(this.Var_SHOCK, 2);
			this.Var_SHOCK.Dock = DockStyle.Fill;
			this.Var_SHOCK.EditEnabled = true;
			this.Var_SHOCK.InputWidth = 408;
			this.Var_SHOCK.LabelHidden = false;
			this.Var_SHOCK.Location = new Point(3, 219);
			this.Var_SHOCK.Name = "Var_SHOCK";
			this.Var_SHOCK.Size = new Size(568, 21);
			this.Var_SHOCK.StringValue = "";
			this.Var_SHOCK.TabIndex = 19;
			this.Var_SHOCK.TagVelnotro = "SHOCK";
			//
			// Var_SLAND
			//
			this.Var_SLAND.AllowMultiVarSelect = false;
			this.Var_SLAND.BackColor = Color.Transparent;
			this.Var_SLAND.Dock = DockStyle.Fill;
			this.Var_SLAND.EditEnabled = true;
			this.Var_SLAND.InputWidth = 120;
			this.Var_SLAND.LabelHidden = false;
			this.Var_SLAND.Location = new Point(290, 138);
			this.Var_SLAND.Name = "Var_SLAND";
			this.Var_SLAND.Size = new Size(281, 21);
			this.Var_SLAND.StringValue = "";
			this.Var_SLAND.TabIndex = 3;
			this.Var_SLAND.TagVelnotro = "SLAND";
			//
			// Var_TOTINCOME
			//
			this.Var_TOTINCOME.AllowMultiVarSelect = false;
			this.Var_TOTINCOME.Dock = DockStyle.Fill;
			this.Var_TOTINCOME.EditEnabled = true;
			this.Var_TOTINCOME.InputWidth = 120;
			this.Var_TOTINCOME.LabelHidden = false;
			this.Var_TOTINCOME.Location = new Point(3, 111);
			this.Var_TOTINCOME.Name = "Var_TOTINCOME";
			this.Var_TOTINCOME.Size = new Size(281, 21);
			this.Var_TOTINCOME.StringValue = "";
			this.Var_TOTINCOME.TabIndex = 21;
			this.Var_TOTINCOME.TagVelnotro = "TOTINCOME";
			//
			// Var_AGRO_TA
			//
			this.Var_AGRO_TA.AllowMultiVarSelect = false;
			this.Var_AGRO_TA.Dock = DockStyle.Fill;
			this.Var_AGRO_TA.EditEnabled = true;
			this.Var_AGRO_TA.InputWidth = 120;
			this.Var_AGRO_TA.LabelHidden = false;
			this.Var_AGRO_TA.Location = new Point(290, 30);
			this.Var_AGRO_TA.Name = "Var_AGRO_TA";
			this.Var_AGRO_TA.Size = new Size(281, 21);
			this.Var_AGRO_TA.StringValue = "";
			this.Var_AGRO_TA.TabIndex = 16;
			this.Var_AGRO_TA.TagVelnotro = "AGRO_TA";
			//
			// Var_AGRO_ORGANIZ
			//
			this.Var_AGRO_ORGANIZ.AllowMultiVarSelect = false;
			this.Var_AGRO_ORGANIZ.Dock = DockStyle.Fill;
			this.Var_AGRO_ORGANIZ.EditEnabled = true;
			this.Var_AGRO_ORGANIZ.InputWidth = 120;
			this.Var_AGRO_ORGANIZ.LabelHidden = false;
			this.Var_AGRO_ORGANIZ.Location = new Point(290, 57);
			this.Var_AGRO_ORGANIZ.Name = "Var_AGRO_ORGANIZ";
			this.Var_AGRO_ORGANIZ.Size = new Size(281, 21);
			this.Var_AGRO_ORGANIZ.StringValue = "";
			this.Var_AGRO_ORGANIZ.TabIndex = 17;
			this.Var_AGRO_ORGANIZ.TagVelnotro = "AGRO_ORGANIZ";
			//
			// Var_AGRO_CREDIT
			//
			this.Var_AGRO_CREDIT.AllowMultiVarSelect = false;
			this.Var_AGRO_CREDIT.Dock = DockStyle.Fill;
			this.Var_AGRO_CREDIT.EditEnabled = true;
			this.Var_AGRO_CREDIT.InputWidth = 120;
			this.Var_AGRO_CREDIT.LabelHidden = false;
			this.Var_AGRO_CREDIT.Location = new Point(290, 84);
			this.Var_AGRO_CREDIT.Name = "Var_AGRO_CREDIT";
			this.Var_AGRO_CREDIT.Size = new Size(281, 21);
			this.Var_AGRO_CREDIT.StringValue = "";
			this.Var_AGRO_CREDIT.TabIndex = 18;
			this.Var_AGRO_CREDIT.TagVelnotro = "AGRO_CREDIT";
			//
			// Var_AGRO_DISTMRKT
			//
			this.Var_AGRO_DISTMRKT.AllowMultiVarSelect = false;
			this.Var_AGRO_DISTMRKT.Dock = DockStyle.Fill;
			this.Var_AGRO_DISTMRKT.EditEnabled = true;
			this.Var_AGRO_DISTMRKT.InputWidth = 120;
			this.Var_AGRO_DISTMRKT.LabelHidden = false;
			this.Var_AGRO_DISTMRKT.Location = new Point(290, 111);
			this.Var_AGRO_DISTMRKT.Name = "Var_AGRO_DISTMRKT";
			this.Var_AGRO_DISTMRKT.Size = new Size(281, 21);
			this.Var_AGRO_DISTMRKT.StringValue = "";
			this.Var_AGRO_DISTMRKT.TabIndex = 20;
			this.Var_AGRO_DISTMRKT.TagVelnotro = "AGRO_DISTMRKT";
			//
			// tabPlot
			//
			this.tabPlot.Controls.Add(this.tableLayoutPanel5);
			this.tabPlot.Location = new Point(4, 22);
			this.tabPlot.Name = "tabPlot";
			this.tabPlot.Padding = new Padding(3);
			this.tabPlot.Size = new Size(592, 324);
			this.tabPlot.TabIndex = 4;
			this.tabPlot.Tag = "PAGE_PLOT";
			this.tabPlot.Text = "Plot";
			this.tabPlot.UseVisualStyleBackColor = true;
			//
			// tableLayoutPanel5
			//
			this.tableLayoutPanel5.ColumnCount = 2;
			this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel5.Controls.Add(this.GB_CONSUM, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this.GB_PROD, 1, 0);
			this.tableLayoutPanel5.Dock = DockStyle.Fill;
			this.tableLayoutPanel5.Location = new Point(3, 3);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 1;
			this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel5.Size = new Size(586, 318);
			this.tableLayoutPanel5.TabIndex = 0;
			//
			// GB_CONSUM
			//
			this.GB_CONSUM.Controls.Add(this.tableLayoutPanel7);
			this.GB_CONSUM.Dock = DockStyle.Fill;
			this.GB_CONSUM.Location = new Point(3, 3);
			this.GB_CONSUM.Name = "GB_CONSUM";
			this.GB_CONSUM.Size = new Size(287, 312);
			this.GB_CONSUM.TabIndex = 0;
			this.GB_CONSUM.TabStop = false;
			this.GB_CONSUM.Tag = "GB_PLOT";
			this.GB_CONSUM.Text = "groupBox2";
			//
			// tableLayoutPanel7
			//
			this.tableLayoutPanel7.ColumnCount = 1;
			this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel7.Controls.Add(this.Var_PLOT_PLOTID, 0, 1);
			this.tableLayoutPanel7.Controls.Add(this.Var_PLOT_LANDUSE, 0, 7);
			this.tableLayoutPanel7.Controls.Add(this.Var_PLOT_EROSION, 0, 6);
			this.tableLayoutPanel7.Controls.Add(this.Var_PLOT_IRRIG, 0, 5);
			this.tableLayoutPanel7.Controls.Add(this.Var_PLOT_TENANCY, 0, 3);
			this.tableLayoutPanel7.Controls.Add(this.Var_PLOT_PROPTITLE, 0, 4);
			this.tableLayoutPanel7.Controls.Add(this.Var_PLOT_AREA, 0, 2);
			this.tableLayoutPanel7.Controls.Add(this.Var_PLOT_HHID, 0, 0);
			this.tableLayoutPanel7.Controls.Add(this.Var_PLOT_OWNED, 0, 8);
			this.tableLayoutPanel7.Controls.Add(this.Var_PLOT_USER1, 0, 9);
			this.tableLayoutPanel7.Dock = DockStyle.Fill;
			this.tableLayoutPanel7.Location = new Point(3, 16);
			this.tableLayoutPanel7.Name = "tableLayoutPanel7";
			this.tableLayoutPanel7.RowCount = 13;
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel7.Size = new Size(281, 293);
			this.tableLayoutPanel7.TabIndex = 0;
			//
			// Var_PLOT_PLOTID
			//
			this.Var_PLOT_PLOTID.AllowMultiVarSelect = false;
			this.tableLayoutPanel7.SetColumnSpan(this.Var_PLOT_PLOTID, 2);
			this.Var_PLOT_PLOTID.Dock = DockStyle.Fill;
			this.Var_PLOT_PLOTID.EditEnabled = true;
			this.Var_PLOT_PLOTID.InputWidth = 120;
			this.Var_PLOT_PLOTID.LabelHidden = false;
			this.Var_PLOT_PLOTID.Location = new Point(3, 30);
			this.Var_PLOT_PLOTID.Name = "Var_PLOT_PLOTID";
			this.Var_PLOT_PLOTID.Size = new Size(275, 21);
			this.Var_PLOT_PLOTID.StringValue = "";
			this.Var_PLOT_PLOTID.TabIndex = 11;
			this.Var_PLOT_PLOTID.TagVelnotro = "PLOT_PID";
			//
			// Var_PLOT_LANDUSE
			//
			this.Var_PLOT_LANDUSE.AllowMultiVarSelect = false;
			this.Var_PLOT_LANDUSE.Dock = DockStyle.Fill;
			this.Var_PLOT_LANDUSE.EditEnabled = true;
			this.Var_PLOT_LANDUSE.InputWidth = 120;
			this.Var_PLOT_LANDUSE.LabelHidden = false;
			this.Var_PLOT_LANDUSE.Location = new Point(3, 192);
			this.Var_PLOT_LANDUSE.Name = "Var_PLOT_LANDUSE";
			this.Var_PLOT_LANDUSE.Size = new Size(275, 21);
			this.Var_PLOT_LANDUSE.StringValue = "";
			this.Var_PLOT_LANDUSE.TabIndex = 2;
			this.Var_PLOT_LANDUSE.TagVelnotro = "PLOT_LANDUSE";
			//
			// Var_PLOT_EROSION
			//
			this.Var_PLOT_EROSION.AllowMultiVarSelect = false;
			this.Var_PLOT_EROSION.Dock = DockStyle.Fill;
			this.Var_PLOT_EROSION.EditEnabled = true;
			this.Var_PLOT_EROSION.InputWidth = 120;
			this.Var_PLOT_EROSION.LabelHidden = false;
			this.Var_PLOT_EROSION.Location = new Point(3, 165);
			this.Var_PLOT_EROSION.Name = "Var_PLOT_EROSION";
			this.Var_PLOT_EROSION.Size = new Size(275, 21);
			this.Var_PLOT_EROSION.StringValue = "";
			this.Var_PLOT_EROSION.TabIndex = 1;
			this.Var_PLOT_EROSION.TagVelnotro = "PLOT_EROSION";
			//
			// Var_PLOT_IRRIG
			//
			this.Var_PLOT_IRRIG.AllowMultiVarSelect = false;
			this.Var_PLOT_IRRIG.Dock = DockStyle.Fill;
			this.Var_PLOT_IRRIG.EditEnabled = true;
			this.Var_PLOT_IRRIG.InputWidth = 120;
			this.Var_PLOT_IRRIG.LabelHidden = false;
			this.Var_PLOT_IRRIG.Location = new Point(3, 138);
			this.Var_PLOT_IRRIG.Name = "Var_PLOT_IRRIG";
			this.Var_PLOT_IRRIG.Size = new Size(275, 21);
			this.Var_PLOT_IRRIG.StringValue = "";
			this.Var_PLOT_IRRIG.TabIndex = 0;
			this.Var_PLOT_IRRIG.TagVelnotro = "PLOT_IRRIG";
			//
			// Var_PLOT_TENANCY
			//
			this.Var_PLOT_TENANCY.AllowMultiVarSelect = false;
			this.tableLayoutPanel7.SetColumnSpan(this.Var_PLOT_TENANCY, 2);
			this.Var_PLOT_TENANCY.Dock = DockStyle.Fill;
			this.Var_PLOT_TENANCY.EditEnabled = true;
			this.Var_PLOT_TENANCY.InputWidth = 120;
			this.Var_PLOT_TENANCY.LabelHidden = false;
			this.Var_PLOT_TENANCY.Location = new Point(3, 84);
			this.Var_PLOT_TENANCY.Name = "Var_PLOT_TENANCY";
			this.Var_PLOT_TENANCY.Size = new Size(275, 21);
			this.Var_PLOT_TENANCY.StringValue = "";
			this.Var_PLOT_TENANCY.TabIndex = 8;
			this.Var_PLOT_TENANCY.TagVelnotro = "PLOT_TENANCY";
			//
			// Var_PLOT_PROPTITLE
			//
			this.Var_PLOT_PROPTITLE.AllowMultiVarSelect = false;
			this.tableLayoutPanel7.SetColumnSpan(this.Var_PLOT_PROPTITLE, 2);
			this.Var_PLOT_PROPTITLE.Dock = DockStyle.Fill;
			this.Var_PLOT_PROPTITLE.EditEnabled = true;
			this.Var_PLOT_PROPTITLE.InputWidth = 120;
			this.Var_PLOT_PROPTITLE.LabelHidden = false;
			this.Var_PLOT_PROPTITLE.Location = new Point(3, 111);
			this.Var_PLOT_PROPTITLE.Name = "Var_PLOT_PROPTITLE";
			this.Var_PLOT_PROPTITLE.Size = new Size(275, 21);
			this.Var_PLOT_PROPTITLE.StringValue = "";
			this.Var_PLOT_PROPTITLE.TabIndex = 6;
			this.Var_PLOT_PROPTITLE.TagVelnotro = "PLOT_PROPTITLE";
			//
			// Var_PLOT_AREA
			//
			this.Var_PLOT_AREA.AllowMultiVarSelect = false;
			this.tableLayoutPanel7.SetColumnSpan(this.Var_PLOT_AREA, 2);
			this.Var_PLOT_AREA.Dock = DockStyle.Fill;
			this.Var_PLOT_AREA.EditEnabled = true;
			this.Var_PLOT_AREA.InputWidth = 120;
			this.Var_PLOT_AREA.LabelHidden = false;
			this.Var_PLOT_AREA.Location = new Point(3, 57);
			this.Var_PLOT_AREA.Name = "Var_PLOT_AREA";
			this.Var_PLOT_AREA.Size = new Size(275, 21);
			this.Var_PLOT_AREA.StringValue = "";
			this.Var_PLOT_AREA.TabIndex = 7;
			this.Var_PLOT_AREA.TagVelnotro = "PLOT_AREA";
			//
			// Var_PLOT_HHID
			//
			this.Var_PLOT_HHID.AllowMultiVarSelect = false;
			this.tableLayoutPanel7.SetColumnSpan(this.Var_PLOT_HHID, 2);
			this.Var_PLOT_HHID.Dock = DockStyle.Fill;
			this.Var_PLOT_HHID.EditEnabled = true;
			this.Var_PLOT_HHID.InputWidth = 120;
			this.Var_PLOT_HHID.LabelHidden = false;
			this.Var_PLOT_HHID.Location = new Point(3, 3);
			this.Var_PLOT_HHID.Name = "Var_PLOT_HHID";
			this.Var_PLOT_HHID.Size = new Size(275, 21);
			this.Var_PLOT_HHID.StringValue = "";
			this.Var_PLOT_HHID.TabIndex = 4;
			this.Var_PLOT_HHID.TagVelnotro = "PLOT_HHID";
			//
			// Var_PLOT_OWNED
			//
			this.Var_PLOT_OWNED.AllowMultiVarSelect = false;
			this.Var_PLOT_OWNED.Dock = DockStyle.Fill;
			this.Var_PLOT_OWNED.EditEnabled = true;
			this.Var_PLOT_OWNED.InputWidth = 120;
			this.Var_PLOT_OWNED.LabelHidden = false;
			this.Var_PLOT_OWNED.Location = new Point(3, 219);
			this.Var_PLOT_OWNED.Name = "Var_PLOT_OWNED";
			this.Var_PLOT_OWNED.Size = new Size(275, 21);
			this.Var_PLOT_OWNED.StringValue = "";
			this.Var_PLOT_OWNED.TabIndex = 10;
			this.Var_PLOT_OWNED.TagVelnotro = "PLOT_OWNED";
			//
			// Var_PLOT_USER1
			//
			this.Var_PLOT_USER1.AllowMultiVarSelect = false;
			this.Var_PLOT_USER1.Dock = DockStyle.Fill;
			this.Var_PLOT_USER1.EditEnabled = true;
			this.Var_PLOT_USER1.InputWidth = 120;
			this.Var_PLOT_USER1.LabelHidden = false;
			this.Var_PLOT_USER1.LabelTag = "PLOT_USER1_LBL";
			this.Var_PLOT_USER1.Location = new Point(3, 246);
			this.Var_PLOT_USER1.Name = "Var_PLOT_USER1";
			this.Var_PLOT_USER1.Size = new Size(275, 21);
			this.Var_PLOT_USER1.StringValue = "";
			this.Var_PLOT_USER1.TabIndex = 3;
			//
			// GB_PROD
			//
			this.GB_PROD.Controls.Add(this.tableLayoutPanel10);
			this.GB_PROD.Dock = DockStyle.Fill;
			this.GB_PROD.Location = new Point(296, 3);
			this.GB_PROD.Name = "GB_PROD";
			this.GB_PROD.Size = new Size(287, 312);
			this.GB_PROD.TabIndex = 1;
			this.GB_PROD.TabStop = false;
			this.GB_PROD.Tag = "GB_PROD";
			this.GB_PROD.Text = "groupBox3";
			//
			// tableLayoutPanel10
			//
			this.tableLayoutPanel10.ColumnCount = 1;
			this.tableLayoutPanel10.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel10.Controls.Add(this.Var_PLOT_OFERT_USE, 0, 0);
			this.tableLayoutPanel10.Controls.Add(this.Var_PLOT_CFERT_USE, 0, 1);
			this.tableLayoutPanel10.Controls.Add(this.Var_PLOT_CFERT_EXP, 0, 5);
			this.tableLayoutPanel10.Controls.Add(this.Var_PLOT_OFERT_EXP, 0, 4);
			this.tableLayoutPanel10.Controls.Add(this.Var_PLOT_OFERT_AMT, 0, 2);
			this.tableLayoutPanel10.Controls.Add(this.Var_PLOT_CFERT_AMT, 0, 3);
			this.tableLayoutPanel10.Controls.Add(this.Var_PLOT_PEST_EXP, 0, 7);
			this.tableLayoutPanel10.Controls.Add(this.Var_PLOT_HLABOR_EXP, 0, 9);
			this.tableLayoutPanel10.Controls.Add(this.Var_PLOT_PEST_USE, 0, 6);
			this.tableLayoutPanel10.Controls.Add(this.Var_PLOT_HLABOR_USE, 0, 8);
			this.tableLayoutPanel10.Dock = DockStyle.Fill;
			this.tableLayoutPanel10.Location = new Point(3, 16);
			this.tableLayoutPanel10.Name = "tableLayoutPanel10";
			this.tableLayoutPanel10.RowCount = 11;
			this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel10.Size = new Size(281, 293);
			this.tableLayoutPanel10.TabIndex = 0;
			//
			// Var_PLOT_OFERT_USE
			//
			this.Var_PLOT_OFERT_USE.AllowMultiVarSelect = false;
			this.Var_PLOT_OFERT_USE.Dock = DockStyle.Fill;
			this.Var_PLOT_OFERT_USE.EditEnabled = true;
			this.Var_PLOT_OFERT_USE.InputWidth = 120;
			this.Var_PLOT_OFERT_USE.LabelHidden = false;
			this.Var_PLOT_OFERT_USE.Location = new Point(3, 3);
			this.Var_PLOT_OFERT_USE.Name = "Var_PLOT_OFERT_USE";
			this.Var_PLOT_OFERT_USE.Size = new Size(275, 21);
			this.Var_PLOT_OFERT_USE.StringValue = "";
			this.Var_PLOT_OFERT_USE.TabIndex = 18;
			this.Var_PLOT_OFERT_USE.TagVelnotro = "PLOT_OFERT_USE";
			//
			// Var_PLOT_CFERT_USE
			//
			this.Var_PLOT_CFERT_USE.AllowMultiVarSelect = false;
			this.Var_PLOT_CFERT_USE.Dock = DockStyle.Fill;
			this.Var_PLOT_CFERT_USE.EditEnabled = true;
			this.Var_PLOT_CFERT_USE.InputWidth = 120;
			this.Var_PLOT_CFERT_USE.LabelHidden = false;
			this.Var_PLOT_CFERT_USE.Location = new Point(3, 30);
			this.Var_PLOT_CFERT_USE.Name = "Var_PLOT_CFERT_USE";
			this.Var_PLOT_CFERT_USE.Size = new Size(275, 21);
			this.Var_PLOT_CFERT_USE.StringValue = "";
			this.Var_PLOT_CFERT_USE.TabIndex = 19;
			this.Var_PLOT_CFERT_USE.TagVelnotro = "PLOT_CFERT_USE";
			//
			// Var_PLOT_CFERT_EXP
			//
			this.Var_PLOT_CFERT_EXP.AllowMultiVarSelect = false;
			this.Var_PLOT_CFERT_EXP.Dock = DockStyle.Fill;
			this.Var_PLOT_CFERT_EXP.EditEnabled = true;
			this.Var_PLOT_CFERT_EXP.InputWidth = 120;
			this.Var_PLOT_CFERT_EXP.LabelHidden = false;
			this.Var_PLOT_CFERT_EXP.Location = new Point(3, 138);
			this.Var_PLOT_CFERT_EXP.Name = "Var_PLOT_CFERT_EXP";
			this.Var_PLOT_CFERT_EXP.Size = new Size(275, 21);
			this.Var_PLOT_CFERT_EXP.StringValue = "";
			this.Var_PLOT_CFERT_EXP.TabIndex = 14;
			this.Var_PLOT_CFERT_EXP.TagVelnotro = "PLOT_CFERT_EXP";
			//
			// Var_PLOT_OFERT_EXP
			//
			this.Var_PLOT_OFERT_EXP.AllowMultiVarSelect = false;
			this.Var_PLOT_OFERT_EXP.Dock = DockStyle.Fill;
			this.Var_PLOT_OFERT_EXP.EditEnabled = true;
			this.Var_PLOT_OFERT_EXP.InputWidth = 120;
			this.Var_PLOT_OFERT_EXP.LabelHidden = false;
			this.Var_PLOT_OFERT_EXP.Location = new Point(3, 111);
			this.Var_PLOT_OFERT_EXP.Name = "Var_PLOT_OFERT_EXP";
			this.Var_PLOT_OFERT_EXP.Size = new Size(275, 21);
			this.Var_PLOT_OFERT_EXP.StringValue = "";
			this.Var_PLOT_OFERT_EXP.TabIndex = 13;
			this.Var_PLOT_OFERT_EXP.TagVelnotro = "PLOT_OFERT_EXP";
			//
			// Var_PLOT_OFERT_AMT
			//
			this.Var_PLOT_OFERT_AMT.AllowMultiVarSelect = false;
			this.Var_PLOT_OFERT_AMT.Dock = DockStyle.Fill;
			this.Var_PLOT_OFERT_AMT.EditEnabled = true;
			this.Var_PLOT_OFERT_AMT.InputWidth = 120;
			this.Var_PLOT_OFERT_AMT.LabelHidden = false;
			this.Var_PLOT_OFERT_AMT.Location = new Point(3, 57);
			this.Var_PLOT_OFERT_AMT.Name = "Var_PLOT_OFERT_AMT";
			this.Var_PLOT_OFERT_AMT.Size = new Size(275, 21);
			this.Var_PLOT_OFERT_AMT.StringValue = "";
			this.Var_PLOT_OFERT_AMT.TabIndex = 20;
			this.Var_PLOT_OFERT_AMT.TagVelnotro = "PLOT_OFERT_AMT";
			//
			// Var_PLOT_CFERT_AMT
			//
			this.Var_PLOT_CFERT_AMT.AllowMultiVarSelect = false;
			this.Var_PLOT_CFERT_AMT.Dock = DockStyle.Fill;
			this.Var_PLOT_CFERT_AMT.EditEnabled = true;
			this.Var_PLOT_CFERT_AMT.InputWidth = 120;
			this.Var_PLOT_CFERT_AMT.LabelHidden = false;
			this.Var_PLOT_CFERT_AMT.Location = new Point(3, 84);
			this.Var_PLOT_CFERT_AMT.Name = "Var_PLOT_CFERT_AMT";
			this.Var_PLOT_CFERT_AMT.Size = new Size(275, 21);
			this.Var_PLOT_CFERT_AMT.StringValue = "";
			this.Var_PLOT_CFERT_AMT.TabIndex = 21;
			this.Var_PLOT_CFERT_AMT.TagVelnotro = "PLOT_CFERT_AMT";
			//
			// Var_PLOT_PEST_EXP
			//
			this.Var_PLOT_PEST_EXP.AllowMultiVarSelect = false;
			this.Var_PLOT_PEST_EXP.Dock = DockStyle.Fill;
			this.Var_PLOT_PEST_EXP.EditEnabled = true;
			this.Var_PLOT_PEST_EXP.InputWidth = 120;
			this.Var_PLOT_PEST_EXP.LabelHidden = false;
			this.Var_PLOT_PEST_EXP.Location = new Point(3, 192);
			this.Var_PLOT_PEST_EXP.Name = "Var_PLOT_PEST_EXP";
			this.Var_PLOT_PEST_EXP.Size = new Size(275, 21);
			this.Var_PLOT_PEST_EXP.StringValue = "";
			this.Var_PLOT_PEST_EXP.TabIndex = 17;
			this.Var_PLOT_PEST_EXP.TagVelnotro = "PLOT_PEST_EXP";
			//
			// Var_PLOT_HLABOR_EXP
			//
			this.Var_PLOT_HLABOR_EXP.AllowMultiVarSelect = false;
			this.Var_PLOT_HLABOR_EXP.Dock = DockStyle.Fill;
			this.Var_PLOT_HLABOR_EXP.EditEnabled = true;
			this.Var_PLOT_HLABOR_EXP.InputWidth = 120;
			this.Var_PLOT_HLABOR_EXP.LabelHidden = false;
			this.Var_PLOT_HLABOR_EXP.Location = new Point(3, 246);
			this.Var_PLOT_HLABOR_EXP.Name = "Var_PLOT_HLABOR_EXP";
			this.Var_PLOT_HLABOR_EXP.Size = new Size(275, 21);
			this.Var_PLOT_HLABOR_EXP.StringValue = "";
			this.Var_PLOT_HLABOR_EXP.TabIndex = 16;
			this.Var_PLOT_HLABOR_EXP.TagVelnotro = "PLOT_HLABOR_EXP";
			//
			// Var_PLOT_PEST_USE
			//
			this.Var_PLOT_PEST_USE.AllowMultiVarSelect = false;
			this.Var_PLOT_PEST_USE.Dock = DockStyle.Fill;
			this.Var_PLOT_PEST_USE.EditEnabled = true;
			this.Var_PLOT_PEST_USE.InputWidth = 120;
			this.Var_PLOT_PEST_USE.LabelHidden = false;
			this.Var_PLOT_PEST_USE.Location = new Point(3, 165);
			this.Var_PLOT_PEST_USE.Name = "Var_PLOT_PEST_USE";
			this.Var_PLOT_PEST_USE.Size = new Size(275, 21);
			this.Var_PLOT_PEST_USE.StringValue = "";
			this.Var_PLOT_PEST_USE.TabIndex = 22;
			this.Var_PLOT_PEST_USE.TagVelnotro = "PLOT_PEST_USE";
			//
			// Var_PLOT_HLABOR_USE
			//
			this.Var_PLOT_HLABOR_USE.AllowMultiVarSelect = false;
			this.Var_PLOT_HLABOR_USE.Dock = DockStyle.Fill;
			this.Var_PLOT_HLABOR_USE.EditEnabled = true;
			this.Var_PLOT_HLABOR_USE.InputWidth = 120;
			this.Var_PLOT_HLABOR_USE.LabelHidden = false;
			this.Var_PLOT_HLABOR_USE.Location = new Point(3, 219);
			this.Var_PLOT_HLABOR_USE.Name = "Var_PLOT_HLABOR_USE";
			this.Var_PLOT_HLABOR_USE.Size = new Size(275, 21);
			this.Var_PLOT_HLABOR_USE.StringValue = "";
			this.Var_PLOT_HLABOR_USE.TabIndex = 23;
			this.Var_PLOT_HLABOR_USE.TagVelnotro = "PLOT_HLABOR_USE";
			//
			// tabPlotCrop
			//
			this.tabPlotCrop.Controls.Add(this.tableLayoutPanel2);
			this.tabPlotCrop.Location = new Point(4, 22);
			this.tabPlotCrop.Name = "tabPlotCrop";
			this.tabPlotCrop.Size = new Size(592, 324);
			this.tabPlotCrop.TabIndex = 5;
			this.tabPlotCrop.Text = "Plot Crop";
			this.tabPlotCrop.UseVisualStyleBackColor = true;
			//
			// tableLayoutPanel2
			//
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel2.Controls.Add(this.Var_PC_PROP, 0, 4);
			this.tableLayoutPanel2.Controls.Add(this.Var_PC_CID, 0, 3);
			this.tableLayoutPanel2.Controls.Add(this.Var_PC_HHID, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.Var_PC_PID, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.ck_NOINTERCROP, 1, 5);
			this.tableLayoutPanel2.Dock = DockStyle.Fill;
			this.tableLayoutPanel2.Location = new Point(0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 9;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel2.Size = new Size(592, 324);
			this.tableLayoutPanel2.TabIndex = 0;
			//
			// Var_PC_PID
			//
			this.Var_PC_PID.AllowMultiVarSelect = false;
			this.Var_PC_PID.Dock = DockStyle.Fill;
			this.Var_PC_PID.EditEnabled = true;
			this.Var_PC_PID.InputWidth = 120;
			this.Var_PC_PID.LabelHidden = false;
			this.Var_PC_PID.Location = new Point(1, 61);
			this.Var_PC_PID.Name = "Var_PC_PID";
			this.Var_PC_PID.Size = new Size(290, 21);
			this.Var_PC_PID.StringValue = "";
			this.Var_PC_PID.TabIndex = 5;
			this.Var_PC_PID.TagVelnotro = "PC_PID";
			//
			// Var_PC_PROP
			//
			this.Var_PC_PROP.AllowMultiVarSelect = false;
			this.Var_PC_PROP.Dock = DockStyle.Fill;
			this.Var_PC_PROP.EditEnabled = true;
			this.Var_PC_PROP.InputWidth = 120;
			this.Var_PC_PROP.LabelHidden = false;
			this.Var_PC_PROP.Location = new Point(1, 120);
			this.Var_PC_PROP.Name = "Var_PC_PROP";
			this.Var_PC_PROP.Size = new Size(290, 21);
			this.Var_PC_PROP.StringValue = "";
			this.Var_PC_PROP.TabIndex = 6;
			this.Var_PC_PROP.TagVelnotro = "PC_PROP";
			//
			// Var_PC_HHID
			//
			this.Var_PC_HHID.AllowMultiVarSelect = false;
			this.Var_PC_HHID.Dock = DockStyle.Fill;
			this.Var_PC_HHID.EditEnabled = true;
			this.Var_PC_HHID.InputWidth = 120;
			this.Var_PC_HHID.LabelHidden = false;
			this.Var_PC_HHID.Location = new Point(1, 31);
			this.Var_PC_HHID.Name = "Var_PC_HHID";
			this.Var_PC_HHID.Size = new Size(290, 21);
			this.Var_PC_HHID.StringValue = "";
			this.Var_PC_HHID.TabIndex = 7;
			this.Var_PC_HHID.TagVelnotro = "PC_HHID";
			//
			// Var_PC_CID
			//
			this.Var_PC_CID.AllowMultiVarSelect = false;
			this.Var_PC_CID.Dock = DockStyle.Fill;
			this.Var_PC_CID.EditEnabled = true;
			this.Var_PC_CID.InputWidth = 120;
			this.Var_PC_CID.LabelHidden = false;
			this.Var_PC_CID.Location = new Point(1, 90);
			this.Var_PC_CID.Name = "Var_PC_CID";
			this.Var_PC_CID.Size = new Size(290, 21);
			this.Var_PC_CID.StringValue = "";
			this.Var_PC_CID.TabIndex = 8;
			this.Var_PC_CID.TagVelnotro = "PC_CID";
			//
			// tabCrop
			//
			this.tabCrop.Controls.Add(this.gbSeedUse);
			this.tabCrop.Controls.Add(this.gbProdAndDispos);
			this.tabCrop.Location = new Point(4, 22);
			this.tabCrop.Name = "tabCrop";
			this.tabCrop.Padding = new Padding(3);
			this.tabCrop.Size = new Size(592, 324);
			this.tabCrop.TabIndex = 3;
			this.tabCrop.Tag = "PAGE_CROP";
			this.tabCrop.Text = "Crop";
			this.tabCrop.UseVisualStyleBackColor = true;
			//
			// gbSeedUse
			//
			this.gbSeedUse.Controls.Add(this.tableLayoutPanel12);
			this.gbSeedUse.Location = new Point(6, 267);
			this.gbSeedUse.Name = "gbSeedUse";
			this.gbSeedUse.Size = new Size(580, 51);
			this.gbSeedUse.TabIndex = 2;
			this.gbSeedUse.TabStop = false;
			this.gbSeedUse.Tag = "gbSeedUse";
			this.gbSeedUse.Text = "gbSeedUse";
			//
			// tableLayoutPanel12
			//
			this.tableLayoutPanel12.ColumnCount = 2;
			this.tableLayoutPanel12.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel12.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel12.Controls.Add(this.Var_CROP_SEEDTYPE, 0, 0);
			this.tableLayoutPanel12.Controls.Add(this.Var_CROP_SEEDSRC, 1, 0);
			this.tableLayoutPanel12.Dock = DockStyle.Fill;
			this.tableLayoutPanel12.Location = new Point(3, 16);
			this.tableLayoutPanel12.Name = "tableLayoutPanel12";
			this.tableLayoutPanel12.RowCount = 1;
			this.tableLayoutPanel12.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.tableLayoutPanel12.Size = new Size(574, 32);
			this.tableLayoutPanel12.TabIndex = 0;
			//
			// Var_CROP_SEEDTYPE
			//
			this.Var_CROP_SEEDTYPE.AllowMultiVarSelect = false;
			this.Var_CROP_SEEDTYPE.Dock = DockStyle.Fill;
			this.Var_CROP_SEEDTYPE.EditEnabled = true;
			this.Var_CROP_SEEDTYPE.InputWidth = 120;
			this.Var_CROP_SEEDTYPE.LabelHidden = false;
			this.Var_CROP_SEEDTYPE.Location = new Point(3, 3);
			this.Var_CROP_SEEDTYPE.Name = "Var_CROP_SEEDTYPE";
			this.Var_CROP_SEEDTYPE.Size = new Size(281, 26);
			this.Var_CROP_SEEDTYPE.StringValue = "";
			this.Var_CROP_SEEDTYPE.TabIndex = 15;
			this.Var_CROP_SEEDTYPE.TagVelnotro = "CROP_SEEDTYPE";
			//
			// Var_CROP_SEEDSRC
			//
			this.Var_CROP_SEEDSRC.AllowMultiVarSelect = false;
			this.Var_CROP_SEEDSRC.Dock = DockStyle.Fill;
			this.Var_CROP_SEEDSRC.EditEnabled = true;
			this.Var_CROP_SEEDSRC.InputWidth = 120;
			this.Var_CROP_SEEDSRC.LabelHidden = false;
			this.Var_CROP_SEEDSRC.Location = new Point(290, 3);
			this.Var_CROP_SEEDSRC.Name = "Var_CROP_SEEDSRC";
			this.Var_CROP_SEEDSRC.Size = new Size(281, 26);
			this.Var_CROP_SEEDSRC.StringValue = "";
			this.Var_CROP_SEEDSRC.TabIndex = 16;
			this.Var_CROP_SEEDSRC.TagVelnotro = "CROP_SEEDSRC";
			//
			// gbProdAndDispos
			//
			this.gbProdAndDispos.Controls.Add(this.tableLayoutPanel3);
			this.gbProdAndDispos.Location = new Point(6, 6);
			this.gbProdAndDispos.Name = "gbProdAndDispos";
			this.gbProdAndDispos.Size = new Size(580, 255);
			this.gbProdAndDispos.TabIndex = 1;
			this.gbProdAndDispos.TabStop = false;
			this.gbProdAndDispos.Tag = "gbProdAndDispos";
			this.gbProdAndDispos.Text = "gbProdAndDispos";
			//
			// tableLayoutPanel3
			//
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel3.Controls.Add(this.Var_CROP_HHID, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.Var_CROP_CID, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.Var_CROP_PROD, 0, 2);
			this.tableLayoutPanel3.Controls.Add(this.Var_CROP_SOLDVAL, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.Var_CROP_SOLD, 1, 1);
			this.tableLayoutPanel3.Controls.Add(this.Var_CROP_CONS, 1, 2);
			this.tableLayoutPanel3.Controls.Add(this.Var_CROP_GIVEN, 1, 3);
			this.tableLayoutPanel3.Controls.Add(this.Var_CROP_SEEDS, 1, 5);
			this.tableLayoutPanel3.Controls.Add(this.Var_CROP_SPOIL, 1, 4);
			this.tableLayoutPanel3.Controls.Add(this.Var_CROP_STORED, 1, 6);
			this.tableLayoutPanel3.Controls.Add(this.Var_CROP_OTHER, 1, 7);
			this.tableLayoutPanel3.Location = new Point(6, 19);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 12;
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
			this.tableLayoutPanel3.Size = new Size(568, 224);
			this.tableLayoutPanel3.TabIndex = 0;
			//
			// Var_CROP_HHID
			//
			this.Var_CROP_HHID.AllowMultiVarSelect = false;
			this.Var_CROP_HHID.Dock = DockStyle.Fill;
			this.Var_CROP_HHID.EditEnabled = true;
			this.Var_CROP_HHID.InputWidth = 120;
			this.Var_CROP_HHID.LabelHidden = false;
			this.Var_CROP_HHID.Location = new Point(3, 3);
			this.Var_CROP_HHID.Name = "Var_CROP_HHID";
			this.Var_CROP_HHID.Size = new Size(278, 21);
			this.Var_CROP_HHID.StringValue = "";
			this.Var_CROP_HHID.TabIndex = 0;
			this.Var_CROP_HHID.TagVelnotro = "CROP_HHID";
			//
			// Var_CROP_CID
			//
			this.Var_CROP_CID.AllowMultiVarSelect = false;
			this.Var_CROP_CID.Dock = DockStyle.Fill;
			this.Var_CROP_CID.EditEnabled = true;
			this.Var_CROP_CID.InputWidth = 120;
			this.Var_CROP_CID.LabelHidden = false;
			this.Var_CROP_CID.Location = new Point(3, 30);
			this.Var_CROP_CID.Name = "Var_CROP_CID";
			this.Var_CROP_CID.Size = new Size(278, 21);
			this.Var_CROP_CID.StringValue = "";
			this.Var_CROP_CID.TabIndex = 1;
			this.Var_CROP_CID.TagVelnotro = "CROP_CID";
			//
			// Var_CROP_PROD
			//
			this.Var_CROP_PROD.AllowMultiVarSelect = false;
			this.Var_CROP_PROD.Dock = DockStyle.Fill;
			this.Var_CROP_PROD.EditEnabled = true;
			this.Var_CROP_PROD.InputWidth = 120;
			this.Var_CROP_PROD.LabelHidden = false;
			this.Var_CROP_PROD.Location = new Point(3, 57);
			this.Var_CROP_PROD.Name = "Var_CROP_PROD";
			this.Var_CROP_PROD.Size = new Size(278, 21);
			this.Var_CROP_PROD.StringValue = "";
			this.Var_CROP_PROD.TabIndex = 11;
			this.Var_CROP_PROD.TagVelnotro = "CROP_PROD";
			//
			// Var_CROP_SOLDVAL
			//
			this.Var_CROP_SOLDVAL.AllowMultiVarSelect = false;
			this.Var_CROP_SOLDVAL.EditEnabled = true;
			this.Var_CROP_SOLDVAL.InputWidth = 120;
			this.Var_CROP_SOLDVAL.LabelHidden = false;
			this.Var_CROP_SOLDVAL.Location = new Point(287, 3);
			this.Var_CROP_SOLDVAL.Name = "Var_CROP_SOLDVAL";
			this.Var_CROP_SOLDVAL.Size = new Size(278, 21);
			this.Var_CROP_SOLDVAL.StringValue = "";
			this.Var_CROP_SOLDVAL.TabIndex = 12;
			this.Var_CROP_SOLDVAL.TagVelnotro = "CROP_SOLDVAL";
			//
			// Var_CROP_SOLD
			//
			this.Var_CROP_SOLD.AllowMultiVarSelect = false;
			this.Var_CROP_SOLD.EditEnabled = true;
			this.Var_CROP_SOLD.InputWidth = 120;
			this.Var_CROP_SOLD.LabelHidden = false;
			this.Var_CROP_SOLD.Location = new Point(287, 30);
			this.Var_CROP_SOLD.Name = "Var_CROP_SOLD";
			this.Var_CROP_SOLD.Size = new Size(278, 21);
			this.Var_CROP_SOLD.StringValue = "";
			this.Var_CROP_SOLD.TabIndex = 6;
			this.Var_CROP_SOLD.TagVelnotro = "CROP_SOLD";
			//
			// Var_CROP_CONS
			//
			this.Var_CROP_CONS.AllowMultiVarSelect = false;
			this.Var_CROP_CONS.EditEnabled = true;
			this.Var_CROP_CONS.InputWidth = 120;
			this.Var_CROP_CONS.LabelHidden = false;
			this.Var_CROP_CONS.Location = new Point(287, 57);
			this.Var_CROP_CONS.Name = "Var_CROP_CONS";
			this.Var_CROP_CONS.Size = new Size(278, 21);
			this.Var_CROP_CONS.StringValue = "";
			this.Var_CROP_CONS.TabIndex = 7;
			this.Var_CROP_CONS.TagVelnotro = "CROP_CONS";
			this.Var_CROP_CONS.Visible = false;
			//
			// Var_CROP_GIVEN
			//
			this.Var_CROP_GIVEN.AllowMultiVarSelect = false;
			this.Var_CROP_GIVEN.EditEnabled = true;
			this.Var_CROP_GIVEN.InputWidth = 120;
			this.Var_CROP_GIVEN.LabelHidden = false;
			this.Var_CROP_GIVEN.Location = new Point(287, 84);
			this.Var_CROP_GIVEN.Name = "Var_CROP_GIVEN";
			this.Var_CROP_GIVEN.Size = new Size(278, 21);
			this.Var_CROP_GIVEN.StringValue = "";
			this.Var_CROP_GIVEN.TabIndex = 8;
			this.Var_CROP_GIVEN.TagVelnotro = "CROP_GIVEN";
			this.Var_CROP_GIVEN.Visible = false;
			//
			// Var_CROP_SEEDS
			//
			this.Var_CROP_SEEDS.AllowMultiVarSelect = false;
			this.Var_CROP_SEEDS.EditEnabled = true;
			this.Var_CROP_SEEDS.InputWidth = 120;
			this.Var_CROP_SEEDS.LabelHidden = false;
			this.Var_CROP_SEEDS.Location = new Point(287, 138);
			this.Var_CROP_SEEDS.Name = "Var_CROP_SEEDS";
			this.Var_CROP_SEEDS.Size = new Size(278, 21);
			this.Var_CROP_SEEDS.StringValue = "";
			this.Var_CROP_SEEDS.TabIndex = 9;
			this.Var_CROP_SEEDS.TagVelnotro = "CROP_SEEDS";
			this.Var_CROP_SEEDS.Visible = false;
			//
			// Var_CROP_SPOIL
			//
			this.Var_CROP_SPOIL.AllowMultiVarSelect = false;
			this.Var_CROP_SPOIL.EditEnabled = true;
			this.Var_CROP_SPOIL.InputWidth = 120;
			this.Var_CROP_SPOIL.LabelHidden = false;
			this.Var_CROP_SPOIL.Location = new Point(287, 111);
			this.Var_CROP_SPOIL.Name = "Var_CROP_SPOIL";
			this.Var_CROP_SPOIL.Size = new Size(278, 21);
			this.Var_CROP_SPOIL.StringValue = "";
			this.Var_CROP_SPOIL.TabIndex = 10;
			this.Var_CROP_SPOIL.TagVelnotro = "CROP_SPOIL";
			this.Var_CROP_SPOIL.Visible = false;
			//
			// Var_CROP_STORED
			//
			this.Var_CROP_STORED.AllowMultiVarSelect = false;
			this.Var_CROP_STORED.EditEnabled = true;
			this.Var_CROP_STORED.InputWidth = 120;
			this.Var_CROP_STORED.LabelHidden = false;
			this.Var_CROP_STORED.Location = new Point(287, 165);
			this.Var_CROP_STORED.Name = "Var_CROP_STORED";
			this.Var_CROP_STORED.Size = new Size(278, 21);
			this.Var_CROP_STORED.StringValue = "";
			this.Var_CROP_STORED.TabIndex = 13;
			this.Var_CROP_STORED.TagVelnotro = "CROP_STORED";
			this.Var_CROP_STORED.Visible = false;
			//
			// Var_CROP_OTHER
			//
			this.Var_CROP_OTHER.AllowMultiVarSelect = false;
			this.Var_CROP_OTHER.EditEnabled = true;
			this.Var_CROP_OTHER.InputWidth = 120;
			this.Var_CROP_OTHER.LabelHidden = false;
			this.Var_CROP_OTHER.Location = new Point(287, 192);
			this.Var_CROP_OTHER.Name = "Var_CROP_OTHER";
			this.Var_CROP_OTHER.Size = new Size(278, 21);
			this.Var_CROP_OTHER.StringValue = "";
			this.Var_CROP_OTHER.TabIndex = 14;
			this.Var_CROP_OTHER.TagVelnotro = "CROP_OTHER";
			this.Var_CROP_OTHER.Visible = false;
			//
			// tabParameters
			//
			this.tabParameters.Controls.Add(this.GB_PRICEEST);
			this.tabParameters.Controls.Add(this.GB_MAINCROPIS);
			this.tabParameters.Controls.Add(this.GB_CUTS);
			this.tabParameters.Controls.Add(this.GB_PARAMS);
			this.tabParameters.Location = new Point(4, 22);
			this.tabParameters.Name = "tabParameters";
			this.tabParameters.Padding = new Padding(3);
			this.tabParameters.Size = new Size(592, 324);
			this.tabParameters.TabIndex = 2;
			this.tabParameters.Tag = "PAGE_PARAMETERS";
			this.tabParameters.Text = "Parameters";
			this.tabParameters.UseVisualStyleBackColor = true;
			//
			// GB_PRICEEST
			//
			this.GB_PRICEEST.Controls.Add(this.tableLayoutPanel11);
			this.GB_PRICEEST.Location = new Point(287, 106);
			this.GB_PRICEEST.Name = "GB_PRICEEST";
			this.GB_PRICEEST.Size = new Size(299, 121);
			this.GB_PRICEEST.TabIndex = 11;
			this.GB_PRICEEST.TabStop = false;
			this.GB_PRICEEST.Tag = "GB_PRICEEST";
			this.GB_PRICEEST.Text = "GB_PRICEEST";
			//
			// tableLayoutPanel11
			//
			this.tableLayoutPanel11.ColumnCount = 1;
			this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel11.Controls.Add(this.comboboxInput3, 0, 0);
			this.tableLayoutPanel11.Controls.Add(this.binaryInput1, 0, 1);
			this.tableLayoutPanel11.Dock = DockStyle.Fill;
			this.tableLayoutPanel11.Location = new Point(3, 16);
			this.tableLayoutPanel11.Name = "tableLayoutPanel11";
			this.tableLayoutPanel11.RowCount = 3;
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.tableLayoutPanel11.Size = new Size(293, 102);
			this.tableLayoutPanel11.TabIndex = 0;
			//
			// comboboxInput3
			//
			this.comboboxInput3.Dock = DockStyle.Fill;
			this.comboboxInput3.EditEnabled = true;
			this.comboboxInput3.InputWidth = 120;
			this.comboboxInput3.LabelHidden = false;
			this.comboboxInput3.Location = new Point(3, 3);
			this.comboboxInput3.Name = "comboboxInput3";
			this.comboboxInput3.Size = new Size(287, 26);
			this.comboboxInput3.StringValue = "-1";
			this.comboboxInput3.TabIndex = 0;
			this.comboboxInput3.TagVelnotro = "PRICEMETHOD";
			//
			// binaryInput1
			//
			this.binaryInput1.Dock = DockStyle.Fill;
			this.binaryInput1.EditEnabled = true;
			this.binaryInput1.InputWidth = 15;
			this.binaryInput1.LabelHidden = false;
			this.binaryInput1.Location = new Point(3, 35);
			this.binaryInput1.MaximumSize = new Size(1000, 23);
			this.binaryInput1.Name = "binaryInput1";
			this.binaryInput1.Size = new Size(287, 23);
			this.binaryInput1.StringValue = "0";
			this.binaryInput1.TabIndex = 1;
			this.binaryInput1.TagVelnotro = "SEPURBAN";
			//
			// GB_MAINCROPIS
			//
			this.GB_MAINCROPIS.Controls.Add(this.tableLayoutPanel9);
			this.GB_MAINCROPIS.Location = new Point(9, 238);
			this.GB_MAINCROPIS.Name = "GB_MAINCROPIS";
			this.GB_MAINCROPIS.Size = new Size(577, 63);
			this.GB_MAINCROPIS.TabIndex = 10;
			this.GB_MAINCROPIS.TabStop = false;
			this.GB_MAINCROPIS.Tag = "GB_MAINCROPIS";
			this.GB_MAINCROPIS.Text = "GB_MAINCROPIS";
			//
			// tableLayoutPanel9
			//
			this.tableLayoutPanel9.ColumnCount = 1;
			this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel9.Controls.Add(this.numericInput4, 0, 0);
			this.tableLayoutPanel9.Dock = DockStyle.Fill;
			this.tableLayoutPanel9.Location = new Point(3, 16);
			this.tableLayoutPanel9.Name = "tableLayoutPanel9";
			this.tableLayoutPanel9.RowCount = 2;
			this.tableLayoutPanel9.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tableLayoutPanel9.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel9.Size = new Size(571, 44);
			this.tableLayoutPanel9.TabIndex = 0;
			//
			// numericInput4
			//
			this.numericInput4.Dock = DockStyle.Fill;
			this.numericInput4.EditEnabled = true;
			this.numericInput4.InputWidth = 120;
			this.numericInput4.LabelHidden = false;
			this.numericInput4.Location = new Point(3, 3);
			this.numericInput4.MaximumSize = new Size(1000, 23);
			this.numericInput4.Name = "numericInput4";
			this.numericInput4.Size = new Size(565, 23);
			this.numericInput4.StringValue = "0";
			this.numericInput4.TabIndex = 0;
			this.numericInput4.TagVelnotro = "MAINCROPIS";
			//
			// GB_CUTS
			//
			this.GB_CUTS.Controls.Add(this.tableLayoutPanel8);
			this.GB_CUTS.Location = new Point(6, 106);
			this.GB_CUTS.Name = "GB_CUTS";
			this.GB_CUTS.Size = new Size(275, 124);
			this.GB_CUTS.TabIndex = 9;
			this.GB_CUTS.TabStop = false;
			this.GB_CUTS.Tag = "GB_CUTS";
			this.GB_CUTS.Text = "GB_CUTS";
			//
			// tableLayoutPanel8
			//
			this.tableLayoutPanel8.ColumnCount = 1;
			this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel8.Controls.Add(this.numericInput3, 0, 2);
			this.tableLayoutPanel8.Controls.Add(this.numericInput1, 0, 0);
			this.tableLayoutPanel8.Controls.Add(this.numericInput2, 0, 1);
			this.tableLayoutPanel8.Dock = DockStyle.Fill;
			this.tableLayoutPanel8.Location = new Point(3, 16);
			this.tableLayoutPanel8.Name = "tableLayoutPanel8";
			this.tableLayoutPanel8.RowCount = 5;
			this.tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
			this.tableLayoutPanel8.Size = new Size(269, 105);
			this.tableLayoutPanel8.TabIndex = 0;
			//
			// numericInput3
			//
			this.numericInput3.Dock = DockStyle.Fill;
			this.numericInput3.EditEnabled = true;
			this.numericInput3.InputWidth = 66;
			this.numericInput3.LabelHidden = false;
			this.numericInput3.Location = new Point(3, 67);
			this.numericInput3.MaximumSize = new Size(1000, 23);
			this.numericInput3.Name = "numericInput3";
			this.numericInput3.Size = new Size(263, 23);
			this.numericInput3.StringValue = "0";
			this.numericInput3.TabIndex = 2;
			this.numericInput3.Tag = "CUT_MEDIUM";
			this.numericInput3.TagVelnotro = "CUT_MEDIUM";
			this.numericInput3.InputTextChanged += this.CutThresholdTextChanged;
			this.numericInput3.Validated += this.CutThresholdValidated;
			//
			// numericInput1
			//
			this.numericInput1.Dock = DockStyle.Fill;
			this.numericInput1.EditEnabled = true;
			this.numericInput1.InputWidth = 66;
			this.numericInput1.LabelHidden = false;
			this.numericInput1.Location = new Point(3, 3);
			this.numericInput1.MaximumSize = new Size(1000, 23);
			this.numericInput1.Name = "numericInput1";
			this.numericInput1.Size = new Size(263, 23);
			this.numericInput1.StringValue = "0";
			this.numericInput1.TabIndex = 0;
			this.numericInput1.Tag = "CUT_VERYSMALL";
			this.numericInput1.TagVelnotro = "CUT_VERYSMALL";
			this.numericInput1.InputTextChanged += this.CutThresholdTextChanged;
			this.numericInput1.Validated += this.CutThresholdValidated;
			//
			// numericInput2
			//
			this.numericInput2.Dock = DockStyle.Fill;
			this.numericInput2.EditEnabled = true;
			this.numericInput2.InputWidth = 66;
			this.numericInput2.LabelHidden = false;
			this.numericInput2.Location = new Point(3, 35);
			this.numericInput2.MaximumSize = new Size(1000, 23);
			this.numericInput2.Name = "numericInput2";
			this.numericInput2.Size = new Size(263, 23);
			this.numericInput2.StringValue = "0";
			this.numericInput2.TabIndex = 1;
			this.numericInput2.Tag = "CUT_SMALL";
			this.numericInput2.TagVelnotro = "CUT_SMALL";
			this.numericInput2.InputTextChanged += this.CutThresholdTextChanged;
			this.numericInput2.Validated += this.CutThresholdValidated;
			//
			// GB_PARAMS
			//
			this.GB_PARAMS.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
			this.GB_PARAMS.Controls.Add(this.tableLayoutPanel4);
			this.GB_PARAMS.Location = new Point(6, 9);
			this.GB_PARAMS.Name = "GB_PARAMS";
			this.GB_PARAMS.Size = new Size(581, 87);
			this.GB_PARAMS.TabIndex = 8;
			this.GB_PARAMS.TabStop = false;
			this.GB_PARAMS.Tag = "GB_PARAMS";
			this.GB_PARAMS.Text = "GB_PARAMS";
			//
			// tableLayoutPanel4
			//
			this.tableLayoutPanel4.AutoSize = true;
			this.tableLayoutPanel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel4.ColumnCount = 2;
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel4.Controls.Add(this.comboboxInput1, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.comboboxInput2, 1, 0);
			this.tableLayoutPanel4.Controls.Add(this.numericInput5, 0, 1);
			this.tableLayoutPanel4.Dock = DockStyle.Fill;
			this.tableLayoutPanel4.Location = new Point(3, 16);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 3;
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
			this.tableLayoutPanel4.Size = new Size(575, 68);
			this.tableLayoutPanel4.TabIndex = 0;
			//
			// comboboxInput1
			//
			this.comboboxInput1.Dock = DockStyle.Fill;
			this.comboboxInput1.EditEnabled = true;
			this.comboboxInput1.InputWidth = 180;
			this.comboboxInput1.LabelHidden = false;
			this.comboboxInput1.Location = new Point(3, 3);
			this.comboboxInput1.Name = "comboboxInput1";
			this.comboboxInput1.Size = new Size(281, 22);
			this.comboboxInput1.StringValue = "-1";
			this.comboboxInput1.TabIndex = 10;
			this.comboboxInput1.TagVelnotro = "UNITS_DATA";
			//
			// comboboxInput2
			//
			this.comboboxInput2.Dock = DockStyle.Fill;
			this.comboboxInput2.EditEnabled = true;
			this.comboboxInput2.InputWidth = 180;
			this.comboboxInput2.LabelHidden = false;
			this.comboboxInput2.Location = new Point(290, 3);
			this.comboboxInput2.Name = "comboboxInput2";
			this.comboboxInput2.Size = new Size(282, 22);
			this.comboboxInput2.StringValue = "-1";
			this.comboboxInput2.TabIndex = 11;
			this.comboboxInput2.TagVelnotro = "UNITS_REPORT";
			//
			// numericInput5
			//
			this.numericInput5.Dock = DockStyle.Fill;
			this.numericInput5.EditEnabled = true;
			this.numericInput5.InputWidth = 120;
			this.numericInput5.LabelHidden = false;
			this.numericInput5.Location = new Point(3, 31);
			this.numericInput5.MaximumSize = new Size(1000, 23);
			this.numericInput5.Name = "numericInput5";
			this.numericInput5.Size = new Size(281, 22);
			this.numericInput5.StringValue = "0";
			this.numericInput5.TabIndex = 12;
			this.numericInput5.TagVelnotro = "CUST_UNIT_HA";
			//
			// Var_CROPINCOME
			//
			this.Var_CROPINCOME.AllowMultiVarSelect = false;
			this.Var_CROPINCOME.Dock = DockStyle.Fill;
			this.Var_CROPINCOME.EditEnabled = true;
			this.Var_CROPINCOME.InputWidth = 120;
			this.Var_CROPINCOME.LabelHidden = false;
			this.Var_CROPINCOME.Location = new Point(3, 138);
			this.Var_CROPINCOME.Name = "Var_CROPINCOME";
			this.Var_CROPINCOME.Size = new Size(281, 21);
			this.Var_CROPINCOME.StringValue = "";
			this.Var_CROPINCOME.TabIndex = 22;
			this.Var_CROPINCOME.TagVelnotro = "CROPINCOME";
			//
			// ck_NOINTERCROP
			//
			this.ck_NOINTERCROP.EditEnabled = true;
			this.ck_NOINTERCROP.InputWidth = 15;
			this.ck_NOINTERCROP.LabelHidden = false;
			this.ck_NOINTERCROP.Location = new Point(303, 120);
			this.ck_NOINTERCROP.MaximumSize = new Size(1000, 23);
			this.ck_NOINTERCROP.Name = "ck_NOINTERCROP";
			this.ck_NOINTERCROP.Size = new Size(260, 23);
			this.ck_NOINTERCROP.StringValue = "0";
			this.ck_NOINTERCROP.TabIndex = 10;
			this.ck_NOINTERCROP.TagVelnotro = "NOINTERCROP";
			this.ck_NOINTERCROP.InputTextChanged += this.ck_NOINTERCROP_InputTextChanged;
			//
			// InputTabs
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.Name = "InputTabs";
			this.Size = new Size(600, 350);
			this.tabControl1.ResumeLayout(false);
			this.tabVariables.ResumeLayout(false);
			this.tableLayoutPanel6.ResumeLayout(false);
			this.tableLayoutPanel6.PerformLayout();
			this.GB_HHVARS.ResumeLayout(false);
			this.GB_HHVARS.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tabPlot.ResumeLayout(false);
			this.tableLayoutPanel5.ResumeLayout(false);
			this.GB_CONSUM.ResumeLayout(false);
			this.tableLayoutPanel7.ResumeLayout(false);
			this.GB_PROD.ResumeLayout(false);
			this.tableLayoutPanel10.ResumeLayout(false);
			this.tabPlotCrop.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tabCrop.ResumeLayout(false);
			this.gbSeedUse.ResumeLayout(false);
			this.tableLayoutPanel12.ResumeLayout(false);
			this.gbProdAndDispos.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tabParameters.ResumeLayout(false);
			this.GB_PRICEEST.ResumeLayout(false);
			this.tableLayoutPanel11.ResumeLayout(false);
			this.GB_MAINCROPIS.ResumeLayout(false);
			this.tableLayoutPanel9.ResumeLayout(false);
			this.GB_CUTS.ResumeLayout(false);
			this.tableLayoutPanel8.ResumeLayout(false);
			this.GB_PARAMS.ResumeLayout(false);
			this.GB_PARAMS.PerformLayout();
			this.tableLayoutPanel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabVariables;
		private System.Windows.Forms.GroupBox GB_HHVARS;
		private System.Windows.Forms.TabPage tabParameters;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.GroupBox GB_PARAMS;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private InputVarCombo Var_HHID;
		private InputVarCombo Var_URBAN;
		private InputVarCombo Var_WA;
		private InputVarCombo Var_REGION;
		private InputVarCombo Var_SLAND;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
		private InputVarCombo Var_HHWEIGHT;
		private System.Windows.Forms.TabPage tabCrop;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private InputVarCombo Var_CROP_HHID;
		private InputVarCombo Var_CROP_CID;
		private InputVarCombo Var_CROP_SOLD;
		private InputVarCombo Var_CROP_CONS;
		private InputVarCombo Var_CROP_GIVEN;
		private InputVarCombo Var_CROP_SEEDS;
		private InputVarCombo Var_CROP_SPOIL;
		private InputVarCombo Var_CROP_PROD;
		private InputVarCombo Var_CROP_SOLDVAL;
		private System.Windows.Forms.TabPage tabPlot;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private System.Windows.Forms.GroupBox GB_CONSUM;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
		private InputVarCombo Var_PLOT_TENANCY;
		private InputVarCombo Var_PLOT_PROPTITLE;
		private InputVarCombo Var_PLOT_AREA;
		private InputVarCombo Var_PLOT_HHID;
		private System.Windows.Forms.GroupBox GB_PROD;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
		private InputVarCombo Var_PLOT_IRRIG;
		private InputVarCombo Var_PLOT_EROSION;
		private InputVarCombo Var_PLOT_LANDUSE;
		private InputVarCombo Var_AGRO_MECH;
		private InputVarCombo Var_AGRO_TA;
		private InputVarCombo Var_AGRO_ORGANIZ;
		private InputVarCombo Var_AGRO_CREDIT;
		private InputVarCombo Var_SHOCK;
		private InputVarCombo Var_AGRO_DISTMRKT;
		private InputVarCombo Var_TOTINCOME;
		/// <summary>
		/// The only editable combo; the constructor assigns its tag because the designer code
		/// leaves it unset.
		/// </summary>
		private InputVarComboEditable Var_PLOT_USER1;
		private InputVarCombo Var_PLOT_OFERT_USE;
		private InputVarCombo Var_PLOT_CFERT_USE;
		private InputVarCombo Var_PLOT_CFERT_EXP;
		private InputVarCombo Var_PLOT_OFERT_EXP;
		private InputVarCombo Var_PLOT_OFERT_AMT;
		private InputVarCombo Var_PLOT_CFERT_AMT;
		private InputVarCombo Var_PLOT_PEST_EXP;
		private InputVarCombo Var_PLOT_HLABOR_EXP;
		private InputVarCombo Var_PLOT_PEST_USE;
		private InputVarCombo Var_PLOT_HLABOR_USE;
		private InputVarCombo Var_PLOT_OWNED;
		private System.Windows.Forms.TabPage tabPlotCrop;
		private InputVarCombo Var_CROP_STORED;
		private InputVarCombo Var_CROP_OTHER;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private InputVarCombo Var_PC_PID;
		private InputVarCombo Var_PC_PROP;
		private InputVarCombo Var_PC_HHID;
		private InputVarCombo Var_PC_CID;
		private InputVarCombo Var_PLOT_PLOTID;
		private InputVarCombo Var_CROP_SEEDTYPE;
		private InputVarCombo Var_CROP_SEEDSRC;
		private ComboboxInput comboboxInput1;
		private ComboboxInput comboboxInput2;
		private System.Windows.Forms.GroupBox GB_CUTS;
		/// <summary>
		/// Very-small cut threshold; it and the next two inputs share CutThresholdTextChanged.
		/// </summary>
		private NumericInput numericInput1;
		private NumericInput numericInput2;
		private NumericInput numericInput3;
		private System.Windows.Forms.GroupBox GB_MAINCROPIS;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
		private NumericInput numericInput4;
		private System.Windows.Forms.GroupBox GB_PRICEEST;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
		private ComboboxInput comboboxInput3;
		private BinaryInput binaryInput1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
		private System.Windows.Forms.GroupBox gbSeedUse;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
		private System.Windows.Forms.GroupBox gbProdAndDispos;
		private NumericInput numericInput5;
		private InputVarCombo Var_CROPINCOME;
		/// <summary>
		/// Its InputTextChanged event drives SetVisibility, which enables or disables Var_PC_PROP.
		/// </summary>
		private BinaryInput ck_NOINTERCROP;
	}
}
