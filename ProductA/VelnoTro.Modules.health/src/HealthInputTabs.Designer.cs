namespace VelnoTro.Modules.Health {
    using System.ComponentModel;
    using System.Windows.Forms;
    using Controls;
    using Controls.InputControls;
    using VelnoTro.Library;

    partial class HealthInputTabs {
        private IContainer components = null;
        private TabPage tabDetermination;
        private TabControl tabControl1;
        private TabPage tabSubsidy;
        private GroupBox gbHealth;
        private GroupBox gbUtilization;
        private TabPage tabMain;
        private GroupBox gbHHInfo;
        private GroupBox gbNumberOfQuantities;
        private GroupBox gbBasicVars;
        private GroupBox gbOutcomes;
        private UnboxedRadioInput RG_NQUANT;
        private TableLayoutPanel layoutPanelHHInfo;
        private TableLayoutPanel layoutPanelHHVars;
        private InputVarCombo var_HHID;
        private InputVarCombo var_WA;
        private TableLayoutPanel layoutPanelHealthOutcomes;
        private InputVarCombo var_HEALTHOUTCOME;
        private InputVarCombo var_HEALTHUTIL;
        private TableLayoutPanel layoutPanelBasicVars;
        private InputVarCombo var_URBAN;
        private InputVarCombo var_REGION;
        private InputVarCombo var_AGE;
        private InputVarCombo var_GENDER;
        private InputVarCombo var_EDUCAT;
        private InputVarCombo var_STATUS;
        private BinaryInput chk_OUTXUSED;
        private BinaryInput chk_OUTZUSED;
        private BinaryInput chk_UTILZUSED;
        private BinaryInput chk_UTILXUSED;
        private TableLayoutPanel layoutPanelOOP;
        private BinaryInput chk_HASOOPS;
        private InputVarCombo var_OOP;
        private TableLayoutPanel layoutPanelHealth;
        private TableLayoutPanel layoutPanelUtilization;
        private NewGridInput newGridInput2;
        private NewGridInput newGridInput1;
        private InputVarCombo Var_HHWEIGHT;
        private InputVarCombo Var_OUTXVAR;
        private InputVarCombo Var_OUTZVAR;
        private InputVarCombo Var_UTILXVAR;
        private InputVarCombo Var_UTILZVAR;
        private InputVarComboEditable inputVarComboEditable1;
        private InputVarComboEditable inputVarComboEditable2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.tabDetermination = new System.Windows.Forms.TabPage();
            this.gbHealth = new System.Windows.Forms.GroupBox();
            this.layoutPanelHealth = new System.Windows.Forms.TableLayoutPanel();
            this.chk_OUTXUSED = new VelnoTro.Controls.BinaryInput();
            this.chk_OUTZUSED = new VelnoTro.Controls.BinaryInput();
            this.Var_OUTXVAR = new VelnoTro.Library.InputVarCombo();
            this.Var_OUTZVAR = new VelnoTro.Library.InputVarCombo();
            this.gbUtilization = new System.Windows.Forms.GroupBox();
            this.layoutPanelUtilization = new System.Windows.Forms.TableLayoutPanel();
            this.chk_UTILXUSED = new VelnoTro.Controls.BinaryInput();
            this.chk_UTILZUSED = new VelnoTro.Controls.BinaryInput();
            this.Var_UTILXVAR = new VelnoTro.Library.InputVarCombo();
            this.Var_UTILZVAR = new VelnoTro.Library.InputVarCombo();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabMain = new System.Windows.Forms.TabPage();
            this.gbHHInfo = new System.Windows.Forms.GroupBox();
            this.layoutPanelHHInfo = new System.Windows.Forms.TableLayoutPanel();
            this.gbNumberOfQuantities = new System.Windows.Forms.GroupBox();
            this.RG_NQUANT = new VelnoTro.Controls.InputControls.UnboxedRadioInput();
            this.layoutPanelHHVars = new System.Windows.Forms.TableLayoutPanel();
            this.var_HHID = new VelnoTro.Library.InputVarCombo();
            this.var_WA = new VelnoTro.Library.InputVarCombo();
            this.Var_HHWEIGHT = new VelnoTro.Library.InputVarCombo();
            this.gbBasicVars = new System.Windows.Forms.GroupBox();
            this.layoutPanelBasicVars = new System.Windows.Forms.TableLayoutPanel();
            this.var_URBAN = new VelnoTro.Library.InputVarCombo();
            this.var_REGION = new VelnoTro.Library.InputVarCombo();
            this.var_AGE = new VelnoTro.Library.InputVarCombo();
            this.var_GENDER = new VelnoTro.Library.InputVarCombo();
            this.var_EDUCAT = new VelnoTro.Library.InputVarCombo();
            this.var_STATUS = new VelnoTro.Library.InputVarCombo();
            this.inputVarComboEditable1 = new VelnoTro.Library.InputVarComboEditable();
            this.inputVarComboEditable2 = new VelnoTro.Library.InputVarComboEditable();
            this.gbOutcomes = new System.Windows.Forms.GroupBox();
            this.layoutPanelHealthOutcomes = new System.Windows.Forms.TableLayoutPanel();
            this.var_HEALTHOUTCOME = new VelnoTro.Library.InputVarCombo();
            this.var_HEALTHUTIL = new VelnoTro.Library.InputVarCombo();
            this.tabSubsidy = new System.Windows.Forms.TabPage();
            this.newGridInput2 = new VelnoTro.Controls.InputControls.NewGridInput();
            this.newGridInput1 = new VelnoTro.Controls.InputControls.NewGridInput();
            this.layoutPanelOOP = new System.Windows.Forms.TableLayoutPanel();
            this.chk_HASOOPS = new VelnoTro.Controls.BinaryInput();
            this.var_OOP = new VelnoTro.Library.InputVarCombo();
            this.tabDetermination.SuspendLayout();
            this.gbHealth.SuspendLayout();
            this.layoutPanelHealth.SuspendLayout();
            this.gbUtilization.SuspendLayout();
            this.layoutPanelUtilization.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.gbHHInfo.SuspendLayout();
            this.layoutPanelHHInfo.SuspendLayout();
            this.gbNumberOfQuantities.SuspendLayout();
            this.layoutPanelHHVars.SuspendLayout();
            this.gbBasicVars.SuspendLayout();
            this.layoutPanelBasicVars.SuspendLayout();
            this.gbOutcomes.SuspendLayout();
            this.layoutPanelHealthOutcomes.SuspendLayout();
            this.tabSubsidy.SuspendLayout();
            this.layoutPanelOOP.SuspendLayout();
            this.SuspendLayout();
            //
            // tabDetermination
            //
            this.tabDetermination.Controls.Add(this.gbHealth);
            this.tabDetermination.Controls.Add(this.gbUtilization);
            this.tabDetermination.Cursor = System.Windows.Forms.Cursors.Default;
            this.tabDetermination.Location = new System.Drawing.Point(4, 22);
            this.tabDetermination.Name = "tabDetermination";
            this.tabDetermination.Padding = new System.Windows.Forms.Padding(3);
            this.tabDetermination.Size = new System.Drawing.Size(601, 443);
            this.tabDetermination.TabIndex = 0;
            this.tabDetermination.Tag = "PAGE_HEALTHINEQ";
            this.tabDetermination.Text = "Determinants of health / utilization";
            this.tabDetermination.UseVisualStyleBackColor = true;
            //
            // gbHealth
            //
            this.gbHealth.Anchor =
                (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
            this.gbHealth.Controls.Add(this.layoutPanelHealth);
            this.gbHealth.Cursor = System.Windows.Forms.Cursors.Default;
            this.gbHealth.Location = new System.Drawing.Point(6, 6);
            this.gbHealth.Name = "gbHealth";
            this.gbHealth.Size = new System.Drawing.Size(589, 137);
            this.gbHealth.TabIndex = 0;
            this.gbHealth.TabStop = false;
            this.gbHealth.Tag = "GB_INEQ_HEALTH";
            this.gbHealth.Text = "Determinants of  health";
            //
            // layoutPanelHealth
            //
            this.layoutPanelHealth.ColumnCount = 1;
            this.layoutPanelHealth.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanelHealth.Controls.Add(this.chk_OUTXUSED, 0, 0);
            this.layoutPanelHealth.Controls.Add(this.chk_OUTZUSED, 0, 2);
            this.layoutPanelHealth.Controls.Add(this.Var_OUTXVAR, 0, 1);
            this.layoutPanelHealth.Controls.Add(this.Var_OUTZVAR, 0, 3);
            this.layoutPanelHealth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanelHealth.Location = new System.Drawing.Point(3, 16);
            this.layoutPanelHealth.Name = "layoutPanelHealth";
            this.layoutPanelHealth.RowCount = 4;
            this.layoutPanelHealth.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.layoutPanelHealth.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.layoutPanelHealth.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.layoutPanelHealth.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.layoutPanelHealth.Size = new System.Drawing.Size(583, 118);
            this.layoutPanelHealth.TabIndex = 0;
            //
            // chk_OUTXUSED
            //
            this.chk_OUTXUSED.AutoSize = true;
            this.chk_OUTXUSED.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chk_OUTXUSED.EditEnabled = true;
            this.chk_OUTXUSED.InputWidth = 15;
            this.chk_OUTXUSED.LabelHidden = false;
            this.chk_OUTXUSED.Location = new System.Drawing.Point(3, 3);
            this.chk_OUTXUSED.MaximumSize = new System.Drawing.Size(1000, 20);
            this.chk_OUTXUSED.MinimumSize = new System.Drawing.Size(100, 20);
            this.chk_OUTXUSED.Name = "chk_OUTXUSED";
            this.chk_OUTXUSED.Size = new System.Drawing.Size(100, 20);
            this.chk_OUTXUSED.StringValue = "0";
            this.chk_OUTXUSED.TabIndex = 0;
            this.chk_OUTXUSED.TagVelnotro = "OUTXUSED";
            this.chk_OUTXUSED.InputTextChanged += new System.EventHandler(this.CheckOutxusedCheckedChanged);
            //
            // chk_OUTZUSED
            //
            this.chk_OUTZUSED.AutoSize = true;
            this.chk_OUTZUSED.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chk_OUTZUSED.EditEnabled = true;
            this.chk_OUTZUSED.InputWidth = 15;
            this.chk_OUTZUSED.LabelHidden = false;
            this.chk_OUTZUSED.Location = new System.Drawing.Point(3, 61);
            this.chk_OUTZUSED.MaximumSize = new System.Drawing.Size(1000, 20);
            this.chk_OUTZUSED.MinimumSize = new System.Drawing.Size(100, 20);
            this.chk_OUTZUSED.Name = "chk_OUTZUSED";
            this.chk_OUTZUSED.Size = new System.Drawing.Size(100, 20);
            this.chk_OUTZUSED.StringValue = "0";
            this.chk_OUTZUSED.TabIndex = 2;
            this.chk_OUTZUSED.TagVelnotro = "OUTZUSED";
            this.chk_OUTZUSED.InputTextChanged += new System.EventHandler(this.CheckOutzusedCheckedChanged);
            //
            // Var_OUTXVAR
            //
            this.Var_OUTXVAR.AllowMultiVarSelect = true;
            this.Var_OUTXVAR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_OUTXVAR.EditEnabled = true;
            this.Var_OUTXVAR.InputWidth = 120;
            this.Var_OUTXVAR.LabelHidden = true;
            this.Var_OUTXVAR.Location = new System.Drawing.Point(3, 32);
            this.Var_OUTXVAR.Name = "Var_OUTXVAR";
            this.Var_OUTXVAR.Size = new System.Drawing.Size(577, 23);
            this.Var_OUTXVAR.StringValue = "";
            this.Var_OUTXVAR.TabIndex = 3;
            this.Var_OUTXVAR.TagVelnotro = "OUTXVAR";
            //
            // Var_OUTZVAR
            //
            this.Var_OUTZVAR.AllowMultiVarSelect = true;
            this.Var_OUTZVAR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_OUTZVAR.EditEnabled = true;
            this.Var_OUTZVAR.InputWidth = 120;
            this.Var_OUTZVAR.LabelHidden = true;
            this.Var_OUTZVAR.Location = new System.Drawing.Point(3, 90);
            this.Var_OUTZVAR.Name = "Var_OUTZVAR";
            this.Var_OUTZVAR.Size = new System.Drawing.Size(577, 25);
            this.Var_OUTZVAR.StringValue = "";
            this.Var_OUTZVAR.TabIndex = 4;
            this.Var_OUTZVAR.TagVelnotro = "OUTZVAR";
            //
            // gbUtilization
            //
            this.gbUtilization.Anchor =
                (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
            this.gbUtilization.Controls.Add(this.layoutPanelUtilization);
            this.gbUtilization.Cursor = System.Windows.Forms.Cursors.Default;
            this.gbUtilization.Location = new System.Drawing.Point(6, 161);
            this.gbUtilization.Name = "gbUtilization";
            this.gbUtilization.Size = new System.Drawing.Size(589, 137);
            this.gbUtilization.TabIndex = 1;
            this.gbUtilization.TabStop = false;
            this.gbUtilization.Tag = "GB_INEQ_UTIL";
            this.gbUtilization.Text = "Determinants of utilization";
            //
            // layoutPanelUtilization
            //
            this.layoutPanelUtilization.ColumnCount = 1;
            this.layoutPanelUtilization.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanelUtilization.Controls.Add(this.chk_UTILXUSED, 0, 0);
            this.layoutPanelUtilization.Controls.Add(this.chk_UTILZUSED, 0, 2);
            this.layoutPanelUtilization.Controls.Add(this.Var_UTILXVAR, 0, 1);
            this.layoutPanelUtilization.Controls.Add(this.Var_UTILZVAR, 0, 3);
            this.layoutPanelUtilization.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanelUtilization.Location = new System.Drawing.Point(3, 16);
            this.layoutPanelUtilization.Name = "layoutPanelUtilization";
            this.layoutPanelUtilization.RowCount = 4;
            this.layoutPanelUtilization.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.layoutPanelUtilization.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.layoutPanelUtilization.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.layoutPanelUtilization.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.layoutPanelUtilization.Size = new System.Drawing.Size(583, 118);
            this.layoutPanelUtilization.TabIndex = 0;
            //
            // chk_UTILXUSED
            //
            this.chk_UTILXUSED.AutoSize = true;
            this.chk_UTILXUSED.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chk_UTILXUSED.EditEnabled = true;
            this.chk_UTILXUSED.InputWidth = 15;
            this.chk_UTILXUSED.LabelHidden = false;
            this.chk_UTILXUSED.Location = new System.Drawing.Point(3, 3);
            this.chk_UTILXUSED.MaximumSize = new System.Drawing.Size(1000, 20);
            this.chk_UTILXUSED.MinimumSize = new System.Drawing.Size(100, 20);
            this.chk_UTILXUSED.Name = "chk_UTILXUSED";
            this.chk_UTILXUSED.Size = new System.Drawing.Size(100, 20);
            this.chk_UTILXUSED.StringValue = "0";
            this.chk_UTILXUSED.TabIndex = 0;
            this.chk_UTILXUSED.TagVelnotro = "UTILXUSED";
            this.chk_UTILXUSED.InputTextChanged += new System.EventHandler(this.CheckUtilxusedCheckedChanged);
            //
            // chk_UTILZUSED
            //
            this.chk_UTILZUSED.AutoSize = true;
            this.chk_UTILZUSED.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chk_UTILZUSED.EditEnabled = true;
            this.chk_UTILZUSED.InputWidth = 15;
            this.chk_UTILZUSED.LabelHidden = false;
            this.chk_UTILZUSED.Location = new System.Drawing.Point(3, 61);
            this.chk_UTILZUSED.MaximumSize = new System.Drawing.Size(1000, 20);
            this.chk_UTILZUSED.MinimumSize = new System.Drawing.Size(100, 20);
            this.chk_UTILZUSED.Name = "chk_UTILZUSED";
            this.chk_UTILZUSED.Size = new System.Drawing.Size(100, 20);
            this.chk_UTILZUSED.StringValue = "0";
            this.chk_UTILZUSED.TabIndex = 2;
            this.chk_UTILZUSED.TagVelnotro = "UTILZUSED";
            this.chk_UTILZUSED.InputTextChanged += new System.EventHandler(this.CheckUtilzusedCheckedChanged);
            //
            // Var_UTILXVAR
            //
            this.Var_UTILXVAR.AllowMultiVarSelect = true;
            this.Var_UTILXVAR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_UTILXVAR.EditEnabled = true;
            this.Var_UTILXVAR.InputWidth = 120;
            this.Var_UTILXVAR.LabelHidden = true;
            this.Var_UTILXVAR.Location = new System.Drawing.Point(3, 32);
            this.Var_UTILXVAR.Name = "Var_UTILXVAR";
            this.Var_UTILXVAR.Size = new System.Drawing.Size(577, 23);
            this.Var_UTILXVAR.StringValue = "";
            this.Var_UTILXVAR.TabIndex = 3;
            this.Var_UTILXVAR.TagVelnotro = "UTILXVAR";
            //
            //  Var_UTILZVAR
            //
            this.Var_UTILZVAR.AllowMultiVarSelect = true;
            this.Var_UTILZVAR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_UTILZVAR.EditEnabled = true;
            this.Var_UTILZVAR.InputWidth = 120;
            this.Var_UTILZVAR.LabelHidden = true;
            this.Var_UTILZVAR.Location = new System.Drawing.Point(3, 90);
            this.Var_UTILZVAR.Name = "Var_UTILZVAR";
            this.Var_UTILZVAR.Size = new System.Drawing.Size(577, 25);
            this.Var_UTILZVAR.StringValue = "";
            this.Var_UTILZVAR.TabIndex = 4;
            this.Var_UTILZVAR.TagVelnotro = "UTILZVAR";
            //
            // tabControl1
            //
            this.tabControl1.Anchor =
                (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left));
            this.tabControl1.Controls.Add(this.tabMain);
            this.tabControl1.Controls.Add(this.tabDetermination);
            this.tabControl1.Controls.Add(this.tabSubsidy);
            this.tabControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.tabControl1.Location = new System.Drawing.Point(3, 335);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(609, 469);
            this.tabControl1.TabIndex = 5;
            this.tabControl1.Tag = "REQ_FILES";
            //
            // tabMain
            //
            this.tabMain.Controls.Add(this.gbHHInfo);
            this.tabMain.Controls.Add(this.gbBasicVars);
            this.tabMain.Controls.Add(this.gbOutcomes);
            this.tabMain.Location = new System.Drawing.Point(4, 22);
            this.tabMain.Name = "tabMain";
            this.tabMain.Padding = new System.Windows.Forms.Padding(3);
            this.tabMain.Size = new System.Drawing.Size(601, 443);
            this.tabMain.TabIndex = 4;
            this.tabMain.Tag = "PAGE_MAIN";
            this.tabMain.Text = "Main";
            this.tabMain.UseVisualStyleBackColor = true;
            //
            // gbHHInfo
            //
            this.gbHHInfo.Anchor =
                (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
            this.gbHHInfo.Controls.Add(this.layoutPanelHHInfo);
            this.gbHHInfo.Location = new System.Drawing.Point(3, 3);
            this.gbHHInfo.Name = "gbHHInfo";
            this.gbHHInfo.Size = new System.Drawing.Size(594, 107);
            this.gbHHInfo.TabIndex = 0;
            this.gbHHInfo.TabStop = false;
            this.gbHHInfo.Tag = "GB_HHINFO";
            this.gbHHInfo.Text = "Household info";
            //
            // layoutPanelHHInfo
            //
            this.layoutPanelHHInfo.ColumnCount = 2;
            this.layoutPanelHHInfo.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.2201F));
            this.layoutPanelHHInfo.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.7799F));
            this.layoutPanelHHInfo.Controls.Add(this.gbNumberOfQuantities, 1, 0);
            this.layoutPanelHHInfo.Controls.Add(this.layoutPanelHHVars, 0, 0);
            this.layoutPanelHHInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanelHHInfo.Location = new System.Drawing.Point(3, 16);
            this.layoutPanelHHInfo.Name = "layoutPanelHHInfo";
            this.layoutPanelHHInfo.RowCount = 1;
            this.layoutPanelHHInfo.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanelHHInfo.Size = new System.Drawing.Size(588, 88);
            this.layoutPanelHHInfo.TabIndex = 0;
            //
            // gbNumberOfQuantities
            //
            this.gbNumberOfQuantities.Controls.Add(this.RG_NQUANT);
            this.gbNumberOfQuantities.Cursor = System.Windows.Forms.Cursors.Default;
            this.gbNumberOfQuantities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbNumberOfQuantities.Location = new System.Drawing.Point(292, 3);
            this.gbNumberOfQuantities.Name = "gbNumberOfQuantities";
            this.gbNumberOfQuantities.Size = new System.Drawing.Size(293, 82);
            this.gbNumberOfQuantities.TabIndex = 0;
            this.gbNumberOfQuantities.TabStop = false;
            this.gbNumberOfQuantities.Tag = "GB_NUMQUANT";
            this.gbNumberOfQuantities.Text = "Number of quantiles";
            //
            // RG_NQUANT
            //
            this.RG_NQUANT.ButtonsFlow = System.Windows.Forms.FlowDirection.LeftToRight;
            this.RG_NQUANT.ControlWidth = 120;
            this.RG_NQUANT.EditEnabled = true;
            this.RG_NQUANT.Location = new System.Drawing.Point(15, 15);
            this.RG_NQUANT.Name = "RG_NQUANT";
            this.RG_NQUANT.Size = new System.Drawing.Size(261, 21);
            this.RG_NQUANT.StringValue = "QUANT";
            this.RG_NQUANT.TabIndex = 0;
            this.RG_NQUANT.TagVelnotro = "RG_NQUANT";
            //
            // layoutPanelHHVars
            //
            this.layoutPanelHHVars.ColumnCount = 1;
            this.layoutPanelHHVars.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanelHHVars.Controls.Add(this.var_HHID, 0, 0);
            this.layoutPanelHHVars.Controls.Add(this.var_WA, 0, 1);
            this.layoutPanelHHVars.Controls.Add(this.Var_HHWEIGHT, 0, 2);
            this.layoutPanelHHVars.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanelHHVars.Location = new System.Drawing.Point(3, 3);
            this.layoutPanelHHVars.Name = "layoutPanelHHVars";
            this.layoutPanelHHVars.RowCount = 3;
            this.layoutPanelHHVars.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.layoutPanelHHVars.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.layoutPanelHHVars.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.layoutPanelHHVars.Size = new System.Drawing.Size(283, 82);
            this.layoutPanelHHVars.TabIndex = 39;
            //
            // var_HHID
            //
            this.var_HHID.AllowMultiVarSelect = true;
            this.var_HHID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.var_HHID.EditEnabled = true;
            this.var_HHID.InputWidth = 120;
            this.var_HHID.LabelHidden = false;
            this.var_HHID.Location = new System.Drawing.Point(3, 3);
            this.var_HHID.Name = "var_HHID";
            this.var_HHID.Size = new System.Drawing.Size(277, 21);
            this.var_HHID.StringValue = "";
            this.var_HHID.TabIndex = 0;
            this.var_HHID.TagVelnotro = "HHID";
            //
            // var_WA
            //
            this.var_WA.AllowMultiVarSelect = false;
            this.var_WA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.var_WA.EditEnabled = true;
            this.var_WA.InputWidth = 120;
            this.var_WA.LabelHidden = false;
            this.var_WA.Location = new System.Drawing.Point(3, 30);
            this.var_WA.Name = "var_WA";
            this.var_WA.Size = new System.Drawing.Size(277, 21);
            this.var_WA.StringValue = "";
            this.var_WA.TabIndex = 1;
            this.var_WA.TagVelnotro = "WA";
            //
            // Var_HHWEIGHT
            //
            this.Var_HHWEIGHT.AllowMultiVarSelect = false;
            this.Var_HHWEIGHT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_HHWEIGHT.EditEnabled = true;
            this.Var_HHWEIGHT.InputWidth = 120;
            this.Var_HHWEIGHT.LabelHidden = false;
            this.Var_HHWEIGHT.Location = new System.Drawing.Point(3, 57);
            this.Var_HHWEIGHT.Name = "Var_HHWEIGHT";
            this.Var_HHWEIGHT.Size = new System.Drawing.Size(277, 22);
            this.Var_HHWEIGHT.StringValue = "";
            this.Var_HHWEIGHT.TabIndex = 2;
            this.Var_HHWEIGHT.TagVelnotro = "HHWEIGHT";
            //
            // gbBasicVars
            //
            this.gbBasicVars.Anchor =
                (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
            this.gbBasicVars.Controls.Add(this.layoutPanelBasicVars);
            this.gbBasicVars.Location = new System.Drawing.Point(3, 192);
            this.gbBasicVars.Name = "gbBasicVars";
            this.gbBasicVars.Size = new System.Drawing.Size(594, 128);
            this.gbBasicVars.TabIndex = 2;
            this.gbBasicVars.TabStop = false;
            this.gbBasicVars.Tag = "GB_HBASICVARS";
            this.gbBasicVars.Text = "Variables for basic tabulations";
            //
            // layoutPanelBasicVars
            //
            this.layoutPanelBasicVars.ColumnCount = 2;
            this.layoutPanelBasicVars.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanelBasicVars.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanelBasicVars.Controls.Add(this.var_URBAN, 0, 0);
            this.layoutPanelBasicVars.Controls.Add(this.var_REGION, 0, 1);
            this.layoutPanelBasicVars.Controls.Add(this.var_AGE, 0, 2);
            this.layoutPanelBasicVars.Controls.Add(this.var_GENDER, 0, 3);
            this.layoutPanelBasicVars.Controls.Add(this.var_EDUCAT, 1, 0);
            this.layoutPanelBasicVars.Controls.Add(this.var_STATUS, 1, 1);
            this.layoutPanelBasicVars.Controls.Add(this.inputVarComboEditable1, 1, 2);
            this.layoutPanelBasicVars.Controls.Add(this.inputVarComboEditable2, 1, 3);
            this.layoutPanelBasicVars.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanelBasicVars.Location = new System.Drawing.Point(3, 16);
            this.layoutPanelBasicVars.Name = "layoutPanelBasicVars";
            this.layoutPanelBasicVars.RowCount = 4;
            this.layoutPanelBasicVars.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.layoutPanelBasicVars.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.layoutPanelBasicVars.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.layoutPanelBasicVars.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.layoutPanelBasicVars.Size = new System.Drawing.Size(588, 109);
            this.layoutPanelBasicVars.TabIndex = 0;
            //
            // var_URBAN
            //
            this.var_URBAN.AllowMultiVarSelect = false;
            this.var_URBAN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.var_URBAN.EditEnabled = true;
            this.var_URBAN.InputWidth = 120;
            this.var_URBAN.LabelHidden = false;
            this.var_URBAN.Location = new System.Drawing.Point(3, 3);
            this.var_URBAN.Name = "var_URBAN";
            this.var_URBAN.Size = new System.Drawing.Size(288, 21);
            this.var_URBAN.StringValue = "";
            this.var_URBAN.TabIndex = 0;
            this.var_URBAN.TagVelnotro = "URBAN";
            //
            // var_REGION
            //
            this.var_REGION.AllowMultiVarSelect = false;
            this.var_REGION.Dock = System.Windows.Forms.DockStyle.Fill;
            this.var_REGION.EditEnabled = true;
            this.var_REGION.InputWidth = 120;
            this.var_REGION.LabelHidden = false;
            this.var_REGION.Location = new System.Drawing.Point(3, 30);
            this.var_REGION.Name = "var_REGION";
            this.var_REGION.Size = new System.Drawing.Size(288, 21);
            this.var_REGION.StringValue = "";
            this.var_REGION.TabIndex = 1;
            this.var_REGION.TagVelnotro = "REGION";
            //
            // var_AGE
            //
            this.var_AGE.AllowMultiVarSelect = false;
            this.var_AGE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.var_AGE.EditEnabled = true;
            this.var_AGE.InputWidth = 120;
            this.var_AGE.LabelHidden = false;
            this.var_AGE.Location = new System.Drawing.Point(3, 57);
            this.var_AGE.Name = "var_AGE";
            this.var_AGE.Size = new System.Drawing.Size(288, 21);
            this.var_AGE.StringValue = "";
            this.var_AGE.TabIndex = 2;
            this.var_AGE.TagVelnotro = "AGE";
            //
            // var_GENDER
            //
            this.var_GENDER.AllowMultiVarSelect = false;
            this.var_GENDER.Dock = System.Windows.Forms.DockStyle.Fill;
            this.var_GENDER.EditEnabled = true;
            this.var_GENDER.InputWidth = 120;
            this.var_GENDER.LabelHidden = false;
            this.var_GENDER.Location = new System.Drawing.Point(3, 84);
            this.var_GENDER.Name = "var_GENDER";
            this.var_GENDER.Size = new System.Drawing.Size(288, 22);
            this.var_GENDER.StringValue = "";
            this.var_GENDER.TabIndex = 3;
            this.var_GENDER.TagVelnotro = "GENDER";
            //
            // var_EDUCAT
            //
            this.var_EDUCAT.AllowMultiVarSelect = false;
            this.var_EDUCAT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.var_EDUCAT.EditEnabled = true;
            this.var_EDUCAT.InputWidth = 120;
            this.var_EDUCAT.LabelHidden = false;
            this.var_EDUCAT.Location = new System.Drawing.Point(297, 3);
            this.var_EDUCAT.Name = "var_EDUCAT";
            this.var_EDUCAT.Size = new System.Drawing.Size(288, 21);
            this.var_EDUCAT.StringValue = "";
            this.var_EDUCAT.TabIndex = 4;
            this.var_EDUCAT.TagVelnotro = "EDUCAT";
            //
            // var_STATUS
            //
            this.var_STATUS.AllowMultiVarSelect = false;
            this.var_STATUS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.var_STATUS.EditEnabled = true;
            this.var_STATUS.InputWidth = 120;
            this.var_STATUS.LabelHidden = false;
            this.var_STATUS.Location = new System.Drawing.Point(297, 30);
            this.var_STATUS.Name = "var_STATUS";
            this.var_STATUS.Size = new System.Drawing.Size(288, 21);
            this.var_STATUS.StringValue = "";
            this.var_STATUS.TabIndex = 5;
            this.var_STATUS.TagVelnotro = "STATUS";
            //
            //  inputVarComboEditable1
            //
            this.inputVarComboEditable1.AllowMultiVarSelect = false;
            this.inputVarComboEditable1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarComboEditable1.EditEnabled = true;
            this.inputVarComboEditable1.InputWidth = 122;
            this.inputVarComboEditable1.LabelHidden = false;
            this.inputVarComboEditable1.LabelTag = "CHHLBL";
            this.inputVarComboEditable1.Location = new System.Drawing.Point(297, 57);
            this.inputVarComboEditable1.Name = "inputVarComboEditable1";
            this.inputVarComboEditable1.Size = new System.Drawing.Size(288, 21);
            this.inputVarComboEditable1.StringValue = "";
            this.inputVarComboEditable1.TabIndex = 6;
            this.inputVarComboEditable1.TagVelnotro = "CUSTOMHH";
            //
            // inputVarComboEditable2
            //
            this.inputVarComboEditable2.AllowMultiVarSelect = false;
            this.inputVarComboEditable2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarComboEditable2.EditEnabled = true;
            this.inputVarComboEditable2.InputWidth = 122;
            this.inputVarComboEditable2.LabelHidden = false;
            this.inputVarComboEditable2.LabelTag = "CINLBL";
            this.inputVarComboEditable2.Location = new System.Drawing.Point(297, 84);
            this.inputVarComboEditable2.Name = "inputVarComboEditable2";
            this.inputVarComboEditable2.Size = new System.Drawing.Size(288, 22);
            this.inputVarComboEditable2.StringValue = "";
            this.inputVarComboEditable2.TabIndex = 7;
            this.inputVarComboEditable2.TagVelnotro = "CUSTOMIND";
            //
            // gbOutcomes
            //
            this.gbOutcomes.Anchor =
                (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
            this.gbOutcomes.Controls.Add(this.layoutPanelHealthOutcomes);
            this.gbOutcomes.Location = new System.Drawing.Point(3, 114);
            this.gbOutcomes.Name = "gbOutcomes";
            this.gbOutcomes.Size = new System.Drawing.Size(594, 74);
            this.gbOutcomes.TabIndex = 1;
            this.gbOutcomes.TabStop = false;
            this.gbOutcomes.Tag = "GB_HEALTH_VARS";
            this.gbOutcomes.Text = "Health outcomes and utilization";
            //
            // layoutPanelHealthOutcomes
            //
            this.layoutPanelHealthOutcomes.ColumnCount = 1;
            this.layoutPanelHealthOutcomes.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanelHealthOutcomes.Controls.Add(this.var_HEALTHOUTCOME, 0, 0);
            this.layoutPanelHealthOutcomes.Controls.Add(this.var_HEALTHUTIL, 0, 1);
            this.layoutPanelHealthOutcomes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanelHealthOutcomes.Location = new System.Drawing.Point(3, 16);
            this.layoutPanelHealthOutcomes.Name = "layoutPanelHealthOutcomes";
            this.layoutPanelHealthOutcomes.RowCount = 2;
            this.layoutPanelHealthOutcomes.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.layoutPanelHealthOutcomes.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.layoutPanelHealthOutcomes.Size = new System.Drawing.Size(588, 55);
            this.layoutPanelHealthOutcomes.TabIndex = 0;
            //
            // var_HEALTHOUTCOME
            //
            this.var_HEALTHOUTCOME.AllowMultiVarSelect = true;
            this.var_HEALTHOUTCOME.Dock = System.Windows.Forms.DockStyle.Fill;
            this.var_HEALTHOUTCOME.EditEnabled = true;
            this.var_HEALTHOUTCOME.InputWidth = 366;
            this.var_HEALTHOUTCOME.LabelHidden = false;
            this.var_HEALTHOUTCOME.Location = new System.Drawing.Point(3, 3);
            this.var_HEALTHOUTCOME.Name = "var_HEALTHOUTCOME";
            this.var_HEALTHOUTCOME.Size = new System.Drawing.Size(582, 21);
            this.var_HEALTHOUTCOME.StringValue = "";
            this.var_HEALTHOUTCOME.TabIndex = 0;
            this.var_HEALTHOUTCOME.TagVelnotro = "HEALTHOUTCOME";
            //
            // var_HEALTHUTIL
            //
            this.var_HEALTHUTIL.AllowMultiVarSelect = true;
            this.var_HEALTHUTIL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.var_HEALTHUTIL.EditEnabled = true;
            this.var_HEALTHUTIL.InputWidth = 366;
            this.var_HEALTHUTIL.LabelHidden = false;
            this.var_HEALTHUTIL.Location = new System.Drawing.Point(3, 30);
            this.var_HEALTHUTIL.Name = "var_HEALTHUTIL";
            this.var_HEALTHUTIL.Size = new System.Drawing.Size(582, 22);
            this.var_HEALTHUTIL.StringValue = "";
            this.var_HEALTHUTIL.TabIndex = 1;
            this.var_HEALTHUTIL.TagVelnotro = "HEALTHUTIL";
            //
            // tabSubsidy
            //
            this.tabSubsidy.Controls.Add(this.newGridInput2);
            this.tabSubsidy.Controls.Add(this.newGridInput1);
            this.tabSubsidy.Controls.Add(this.layoutPanelOOP);
            this.tabSubsidy.Location = new System.Drawing.Point(4, 22);
            this.tabSubsidy.Name = "tabSubsidy";
            this.tabSubsidy.Padding = new System.Windows.Forms.Padding(3);
            this.tabSubsidy.Size = new System.Drawing.Size(601, 443);
            this.tabSubsidy.TabIndex = 3;
            this.tabSubsidy.Tag = "PAGE_SUBSIDY";
            this.tabSubsidy.Text = "Benefit Incidence Analysis";
            this.tabSubsidy.UseVisualStyleBackColor = true;
            //
            // newGridInput2
            //
            this.newGridInput2.ActiveCellColor = System.Drawing.SystemColors.Highlight;
            this.newGridInput2.ActiveCellTextColor = System.Drawing.SystemColors.HighlightText;
            this.newGridInput2.ActiveLineColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.newGridInput2.ActiveLineTextColor = System.Drawing.SystemColors.ControlText;
            this.newGridInput2.AllowDrop = true;
            this.newGridInput2.AllowDuplicates = true;
            this.newGridInput2.AllowRowsReordering = true;
            this.newGridInput2.Anchor =
                (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                 | System.Windows.Forms.AnchorStyles.Right);
            this.newGridInput2.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.newGridInput2.BackgroundColor = System.Drawing.SystemColors.Window;
            this.newGridInput2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.newGridInput2.CurrentActiveCellColor = System.Drawing.SystemColors.Highlight;
            this.newGridInput2.CurrentActiveCellTextColor = System.Drawing.SystemColors.HighlightText;
            this.newGridInput2.CurrentActiveLineColor = System.Drawing.SystemColors.Window;
            this.newGridInput2.CurrentActiveLineTextColor = System.Drawing.SystemColors.ControlText;
            this.newGridInput2.CurrentBackgroundColor = System.Drawing.SystemColors.Window;
            this.newGridInput2.GridTitleVisible = false;
            this.newGridInput2.InputWidth = 255;
            this.newGridInput2.IsRequired = false;
            this.newGridInput2.Location = new System.Drawing.Point(332, 44);
            this.newGridInput2.MaxRowCount = 0;
            this.newGridInput2.Name = "newGridInput2";
            this.newGridInput2.Size = new System.Drawing.Size(255, 393);
            this.newGridInput2.TabIndex = 32;
            this.newGridInput2.Tag = "";
            this.newGridInput2.TagVelnotro = "LBIA2";
            //
            // newGridInput1
            //
            this.newGridInput1.ActiveCellColor = System.Drawing.SystemColors.Highlight;
            this.newGridInput1.ActiveCellTextColor = System.Drawing.SystemColors.HighlightText;
            this.newGridInput1.ActiveLineColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.newGridInput1.ActiveLineTextColor = System.Drawing.SystemColors.ControlText;
            this.newGridInput1.AllowDrop = true;
            this.newGridInput1.AllowDuplicates = true;
            this.newGridInput1.AllowRowsReordering = true;
            this.newGridInput1.Anchor =
                (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                 | System.Windows.Forms.AnchorStyles.Right);
            this.newGridInput1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.newGridInput1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.newGridInput1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.newGridInput1.CurrentActiveCellColor = System.Drawing.SystemColors.Highlight;
            this.newGridInput1.CurrentActiveCellTextColor = System.Drawing.SystemColors.HighlightText;
            this.newGridInput1.CurrentActiveLineColor = System.Drawing.SystemColors.Window;
            this.newGridInput1.CurrentActiveLineTextColor = System.Drawing.SystemColors.ControlText;
            this.newGridInput1.CurrentBackgroundColor = System.Drawing.SystemColors.Window;
            this.newGridInput1.GridTitleVisible = false;
            this.newGridInput1.InputWidth = 314;
            this.newGridInput1.IsRequired = false;
            this.newGridInput1.Location = new System.Drawing.Point(8, 44);
            this.newGridInput1.MaxRowCount = 0;
            this.newGridInput1.Name = "newGridInput1";
            this.newGridInput1.Size = new System.Drawing.Size(314, 393);
            this.newGridInput1.TabIndex = 31;
            this.newGridInput1.Tag = "";
            this.newGridInput1.TagVelnotro = "LBIA";
            //
            // layoutPanelOOP
            //
            this.layoutPanelOOP.ColumnCount = 2;
            this.layoutPanelOOP.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 62.62799F));
            this.layoutPanelOOP.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37.37201F));
            this.layoutPanelOOP.Controls.Add(this.chk_HASOOPS, 0, 0);
            this.layoutPanelOOP.Controls.Add(this.var_OOP, 1, 0);
            this.layoutPanelOOP.Location = new System.Drawing.Point(4, 7);
            this.layoutPanelOOP.Name = "layoutPanelOOP";
            this.layoutPanelOOP.RowCount = 1;
            this.layoutPanelOOP.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.layoutPanelOOP.Size = new System.Drawing.Size(586, 31);
            this.layoutPanelOOP.TabIndex = 30;
            //
            // chk_HASOOPS
            //
            this.chk_HASOOPS.EditEnabled = true;
            this.chk_HASOOPS.InputWidth = 15;
            this.chk_HASOOPS.LabelHidden = false;
            this.chk_HASOOPS.Location = new System.Drawing.Point(3, 3);
            this.chk_HASOOPS.MaximumSize = new System.Drawing.Size(1000, 20);
            this.chk_HASOOPS.MinimumSize = new System.Drawing.Size(100, 20);
            this.chk_HASOOPS.Name = "chk_HASOOPS";
            this.chk_HASOOPS.Size = new System.Drawing.Size(280, 20);
            this.chk_HASOOPS.StringValue = "0";
            this.chk_HASOOPS.TabIndex = 0;
            this.chk_HASOOPS.TagVelnotro = "HASOOPS";
            this.chk_HASOOPS.InputTextChanged += new System.EventHandler(this.CheckHasoopsCheckedChanged);
            //
            // var_OOP
            //
            this.var_OOP.AllowMultiVarSelect = false;
            this.var_OOP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.var_OOP.EditEnabled = true;
            this.var_OOP.InputWidth = 120;
            this.var_OOP.LabelHidden = true;
            this.var_OOP.Location = new System.Drawing.Point(370, 3);
            this.var_OOP.Name = "var_OOP";
            this.var_OOP.Size = new System.Drawing.Size(213, 25);
            this.var_OOP.StringValue = "";
            this.var_OOP.TabIndex = 1;
            this.var_OOP.TagVelnotro = "OOP";
            //
            // HealthInputTabs
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "HealthInputTabs";
            this.Size = new System.Drawing.Size(1099, 826);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.tabDetermination.ResumeLayout(false);
            this.gbHealth.ResumeLayout(false);
            this.layoutPanelHealth.ResumeLayout(false);
            this.layoutPanelHealth.PerformLayout();
            this.gbUtilization.ResumeLayout(false);
            this.layoutPanelUtilization.ResumeLayout(false);
            this.layoutPanelUtilization.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.gbHHInfo.ResumeLayout(false);
            this.layoutPanelHHInfo.ResumeLayout(false);
            this.gbNumberOfQuantities.ResumeLayout(false);
            this.layoutPanelHHVars.ResumeLayout(false);
            this.gbBasicVars.ResumeLayout(false);
            this.layoutPanelBasicVars.ResumeLayout(false);
            this.gbOutcomes.ResumeLayout(false);
            this.layoutPanelHealthOutcomes.ResumeLayout(false);
            this.tabSubsidy.ResumeLayout(false);
            this.layoutPanelOOP.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
