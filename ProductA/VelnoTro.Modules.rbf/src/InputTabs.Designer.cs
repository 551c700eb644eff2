using VelnoTro.Controls;
using VelnoTro.Modules.RBF.Properties;

namespace VelnoTro.Modules.RBF
{
    partial class InputTabs
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code


        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tab_Facility;
        private System.Windows.Forms.TabPage tab_QUANTIND;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox GB_HHVARS;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private VelnoTro.Library.InputVarCombo Var_FACID;
        private VelnoTro.Library.InputVarCombo Var_FACURB;
        private VelnoTro.Library.InputVarCombo Var_IEGROUP;
        private VelnoTro.Library.InputVarCombo Var_REGION;
        private VelnoTro.Library.InputVarCombo Var_DISTRICT;
        private VelnoTro.Library.InputVarCombo Var_FACPUB;
        private VelnoTro.Controls.InputControls.NewGridInput newGridInput1;
        private VelnoTro.Library.InputVarCombo Var_FACTYPE;
        private VelnoTro.Library.InputVarComboEditable Var_CUSTOMVAR;
        private System.Windows.Forms.TabPage tab_PAYMENT;
        private System.Windows.Forms.GroupBox GB_PAYMENT;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private VelnoTro.Library.InputVarCombo inputVarCombo1;
        private VelnoTro.Library.InputVarCombo inputVarCombo2;
        private VelnoTro.Library.InputVarCombo inputVarCombo3;
        private System.Windows.Forms.TabPage tab_QUALI;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox gbTech;
        private VelnoTro.Controls.InputControls.NewGridInput GridTech;
        private System.Windows.Forms.GroupBox gbSubj;
        private VelnoTro.Controls.InputControls.NewGridInput GridSubj;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private VelnoTro.Library.InputVarCombo Var_IFACID;
        private VelnoTro.Library.InputVarCombo Var_DATAYEAR;
        private VelnoTro.Library.InputVarCombo Var_DATAMONTH;
        private System.Windows.Forms.TabPage tab_CATCH;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private VelnoTro.Library.InputVarCombo inputVarCombo4;
        private VelnoTro.Library.InputVarCombo inputVarCombo5;
        private VelnoTro.Library.InputVarCombo Var_CATCHPOP;
        private System.Windows.Forms.Button widthBtn;
        private VelnoTro.Library.InputVarCombo inputVarCombo7;
        private VelnoTro.Library.InputVarCombo inputVarCombo8;
        private VelnoTro.Library.InputVarCombo inputVarCombo9;
        private VelnoTro.Controls.ComboboxInput comboboxInput2;
        private System.Windows.Forms.TabPage tab_Params;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private VelnoTro.Controls.ComboboxInput Cmbo_FACTYPE;
        private VelnoTro.Controls.ComboboxInput Cmbo_GROUPAGG;
        private System.Windows.Forms.TabPage tab_QUALIV;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private VelnoTro.Library.InputVarCombo Var_QFACID;
        private VelnoTro.Library.InputVarCombo Var_QDATAQTR;
        private VelnoTro.Library.InputVarCombo Var_QDATAYEAR;
        private VelnoTro.Library.InputVarCombo Var_SCORE_TECH;
        private VelnoTro.Library.InputVarCombo Var_SCORE_SUBJ;
        private VelnoTro.Library.InputVarCombo Var_SCORE_QTOTAL;
        private VelnoTro.Controls.ComboboxInput comboboxInput3;
        private VelnoTro.Controls.ComboboxInput comboboxInput4;
        private NumericInput Num_BGNYEAR;
        private NumericInput Num_ENDYEAR;
        private ComboboxInput Cmbo_BGNMONTH;
        private ComboboxInput Cmbo_ENDMONTH;
        private BinaryInput Bin_TIMEFLTR;
        private VelnoTro.Library.InputVarCombo Var_PAYQUANT;
        private ComboboxInput Cmbo_QNDATAFREQ;
        private ComboboxInput Cmbo_QNTIMEFREQ;
        private ComboboxInput comboboxInput1;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab_Facility = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.GB_HHVARS = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.Var_FACID = new VelnoTro.Library.InputVarCombo();
            this.Var_CUSTOMVAR = new VelnoTro.Library.InputVarComboEditable();
            this.Var_REGION = new VelnoTro.Library.InputVarCombo();
            this.Var_DISTRICT = new VelnoTro.Library.InputVarCombo();
            this.Var_FACURB = new VelnoTro.Library.InputVarCombo();
            this.Var_FACTYPE = new VelnoTro.Library.InputVarCombo();
            this.Var_FACPUB = new VelnoTro.Library.InputVarCombo();
            this.Var_IEGROUP = new VelnoTro.Library.InputVarCombo();
            this.tab_QUANTIND = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.newGridInput1 = new VelnoTro.Controls.InputControls.NewGridInput();
            this.Var_IFACID = new VelnoTro.Library.InputVarCombo();
            this.Var_DATAYEAR = new VelnoTro.Library.InputVarCombo();
            this.widthBtn = new System.Windows.Forms.Button();
            this.Var_DATAMONTH = new VelnoTro.Library.InputVarCombo();
            this.Cmbo_QNDATAFREQ = new VelnoTro.Controls.ComboboxInput();
            this.Cmbo_QNTIMEFREQ = new VelnoTro.Controls.ComboboxInput();
            this.tab_QUALIV = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.Var_QFACID = new VelnoTro.Library.InputVarCombo();
            this.Var_QDATAQTR = new VelnoTro.Library.InputVarCombo();
            this.Var_QDATAYEAR = new VelnoTro.Library.InputVarCombo();
            this.Var_SCORE_TECH = new VelnoTro.Library.InputVarCombo();
            this.Var_SCORE_SUBJ = new VelnoTro.Library.InputVarCombo();
            this.Var_SCORE_QTOTAL = new VelnoTro.Library.InputVarCombo();
            this.comboboxInput3 = new VelnoTro.Controls.ComboboxInput();
            this.comboboxInput4 = new VelnoTro.Controls.ComboboxInput();
            this.tab_QUALI = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gbTech = new System.Windows.Forms.GroupBox();
            this.GridTech = new VelnoTro.Controls.InputControls.NewGridInput();
            this.gbSubj = new System.Windows.Forms.GroupBox();
            this.GridSubj = new VelnoTro.Controls.InputControls.NewGridInput();
            this.tab_PAYMENT = new System.Windows.Forms.TabPage();
            this.GB_PAYMENT = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.inputVarCombo1 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo2 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo7 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo8 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo9 = new VelnoTro.Library.InputVarCombo();
            this.comboboxInput2 = new VelnoTro.Controls.ComboboxInput();
            this.Var_PAYQUANT = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo3 = new VelnoTro.Library.InputVarCombo();
            this.comboboxInput1 = new VelnoTro.Controls.ComboboxInput();
            this.tab_CATCH = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.inputVarCombo4 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo5 = new VelnoTro.Library.InputVarCombo();
            this.Var_CATCHPOP = new VelnoTro.Library.InputVarCombo();
            this.tab_Params = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.Cmbo_FACTYPE = new VelnoTro.Controls.ComboboxInput();
            this.Cmbo_GROUPAGG = new VelnoTro.Controls.ComboboxInput();
            this.Num_BGNYEAR = new VelnoTro.Controls.NumericInput();
            this.Num_ENDYEAR = new VelnoTro.Controls.NumericInput();
            this.Cmbo_BGNMONTH = new VelnoTro.Controls.ComboboxInput();
            this.Cmbo_ENDMONTH = new VelnoTro.Controls.ComboboxInput();
            this.Bin_TIMEFLTR = new VelnoTro.Controls.BinaryInput();
            this.tabControl1.SuspendLayout();
            this.tab_Facility.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.GB_HHVARS.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tab_QUANTIND.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tab_QUALIV.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.tab_QUALI.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gbTech.SuspendLayout();
            this.gbSubj.SuspendLayout();
            this.tab_PAYMENT.SuspendLayout();
            this.GB_PAYMENT.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tab_CATCH.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tab_Params.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tabControl1.Controls.Add(this.tab_Facility);
            this.tabControl1.Controls.Add(this.tab_QUANTIND);
            this.tabControl1.Controls.Add(this.tab_QUALIV);
            this.tabControl1.Controls.Add(this.tab_QUALI);
            this.tabControl1.Controls.Add(this.tab_PAYMENT);
            this.tabControl1.Controls.Add(this.tab_CATCH);
            this.tabControl1.Controls.Add(this.tab_Params);
            this.tabControl1.Location = new System.Drawing.Point(3, 275);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(597, 421);
            this.tabControl1.TabIndex = 5;
            this.tabControl1.Tag = "REQ_FILES";
            // 
            // tab_Facility
            // 
            this.tab_Facility.Controls.Add(this.tableLayoutPanel1);
            this.tab_Facility.Location = new System.Drawing.Point(4, 22);
            this.tab_Facility.Name = "tab_Facility";
            this.tab_Facility.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Facility.Size = new System.Drawing.Size(589, 395);
            this.tab_Facility.TabIndex = 0;
            this.tab_Facility.Tag = "PAGE_FACILITY";
            this.tab_Facility.Text = "tab_FACILITY";
            this.tab_Facility.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.GB_HHVARS, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 230F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(583, 389);
            this.tableLayoutPanel1.TabIndex = 35;
            // 
            // GB_HHVARS
            // 
            this.GB_HHVARS.Controls.Add(this.tableLayoutPanel2);
            this.GB_HHVARS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GB_HHVARS.Location = new System.Drawing.Point(3, 3);
            this.GB_HHVARS.Name = "GB_HHVARS";
            this.GB_HHVARS.Size = new System.Drawing.Size(577, 224);
            this.GB_HHVARS.TabIndex = 1;
            this.GB_HHVARS.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.Var_FACID, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.Var_CUSTOMVAR, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.Var_REGION, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.Var_DISTRICT, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.Var_FACURB, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.Var_FACTYPE, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.Var_FACPUB, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.Var_IEGROUP, 1, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 7;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(571, 205);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // Var_FACID
            // 
            this.Var_FACID.AllowMultiVarSelect = false;
            this.Var_FACID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FACID.EditEnabled = true;
            this.Var_FACID.InputWidth = 120;
            this.Var_FACID.LabelHidden = false;
            this.Var_FACID.Location = new System.Drawing.Point(3, 3);
            this.Var_FACID.Name = "Var_FACID";
            this.Var_FACID.Size = new System.Drawing.Size(279, 23);
            this.Var_FACID.StringValue = "";
            this.Var_FACID.TabIndex = 0;
            this.Var_FACID.TagVelnotro = "FACID";
            // 
            // Var_CUSTOMVAR
            // 
            this.Var_CUSTOMVAR.AllowMultiVarSelect = false;
            this.Var_CUSTOMVAR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_CUSTOMVAR.EditEnabled = true;
            this.Var_CUSTOMVAR.InputWidth = 120;
            this.Var_CUSTOMVAR.LabelHidden = false;
            this.Var_CUSTOMVAR.LabelTag = "CHHLBL";
            this.Var_CUSTOMVAR.Location = new System.Drawing.Point(288, 90);
            this.Var_CUSTOMVAR.Name = "Var_CUSTOMVAR";
            this.Var_CUSTOMVAR.Size = new System.Drawing.Size(280, 23);
            this.Var_CUSTOMVAR.StringValue = "";
            this.Var_CUSTOMVAR.TabIndex = 5;
            this.Var_CUSTOMVAR.TagVelnotro = "CUSTOMVAR";
            // 
            // Var_REGION
            // 
            this.Var_REGION.AllowMultiVarSelect = false;
            this.Var_REGION.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_REGION.EditEnabled = true;
            this.Var_REGION.InputWidth = 120;
            this.Var_REGION.LabelHidden = false;
            this.Var_REGION.Location = new System.Drawing.Point(3, 32);
            this.Var_REGION.Name = "Var_REGION";
            this.Var_REGION.Size = new System.Drawing.Size(279, 23);
            this.Var_REGION.StringValue = "";
            this.Var_REGION.TabIndex = 0;
            this.Var_REGION.TagVelnotro = "REGION";
            // 
            // Var_DISTRICT
            // 
            this.Var_DISTRICT.AllowMultiVarSelect = false;
            this.Var_DISTRICT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_DISTRICT.EditEnabled = true;
            this.Var_DISTRICT.InputWidth = 120;
            this.Var_DISTRICT.LabelHidden = false;
            this.Var_DISTRICT.Location = new System.Drawing.Point(3, 61);
            this.Var_DISTRICT.Name = "Var_DISTRICT";
            this.Var_DISTRICT.Size = new System.Drawing.Size(279, 23);
            this.Var_DISTRICT.StringValue = "";
            this.Var_DISTRICT.TabIndex = 1;
            this.Var_DISTRICT.TagVelnotro = "DISTRICT";
            // 
            // Var_FACURB
            // 
            this.Var_FACURB.AllowMultiVarSelect = false;
            this.Var_FACURB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FACURB.EditEnabled = true;
            this.Var_FACURB.InputWidth = 120;
            this.Var_FACURB.LabelHidden = false;
            this.Var_FACURB.Location = new System.Drawing.Point(3, 90);
            this.Var_FACURB.Name = "Var_FACURB";
            this.Var_FACURB.Size = new System.Drawing.Size(279, 23);
            this.Var_FACURB.StringValue = "";
            this.Var_FACURB.TabIndex = 1;
            this.Var_FACURB.TagVelnotro = "FACURB";
            // 
            // Var_FACTYPE
            // 
            this.Var_FACTYPE.AllowMultiVarSelect = false;
            this.Var_FACTYPE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FACTYPE.EditEnabled = true;
            this.Var_FACTYPE.InputWidth = 120;
            this.Var_FACTYPE.LabelHidden = false;
            this.Var_FACTYPE.Location = new System.Drawing.Point(288, 3);
            this.Var_FACTYPE.Name = "Var_FACTYPE";
            this.Var_FACTYPE.Size = new System.Drawing.Size(280, 23);
            this.Var_FACTYPE.StringValue = "";
            this.Var_FACTYPE.TabIndex = 4;
            this.Var_FACTYPE.TagVelnotro = "FACTYPE";
            // 
            // Var_FACPUB
            // 
            this.Var_FACPUB.AllowMultiVarSelect = false;
            this.Var_FACPUB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FACPUB.EditEnabled = true;
            this.Var_FACPUB.InputWidth = 120;
            this.Var_FACPUB.LabelHidden = false;
            this.Var_FACPUB.Location = new System.Drawing.Point(288, 32);
            this.Var_FACPUB.Name = "Var_FACPUB";
            this.Var_FACPUB.Size = new System.Drawing.Size(280, 23);
            this.Var_FACPUB.StringValue = "";
            this.Var_FACPUB.TabIndex = 2;
            this.Var_FACPUB.TagVelnotro = "FACPUB";
            // 
            // Var_IEGROUP
            // 
            this.Var_IEGROUP.AllowMultiVarSelect = false;
            this.Var_IEGROUP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_IEGROUP.EditEnabled = true;
            this.Var_IEGROUP.InputWidth = 120;
            this.Var_IEGROUP.LabelHidden = false;
            this.Var_IEGROUP.Location = new System.Drawing.Point(288, 61);
            this.Var_IEGROUP.Name = "Var_IEGROUP";
            this.Var_IEGROUP.Size = new System.Drawing.Size(280, 23);
            this.Var_IEGROUP.StringValue = "";
            this.Var_IEGROUP.TabIndex = 2;
            this.Var_IEGROUP.TagVelnotro = "IEGROUP";
            // 
            // tab_QUANTIND
            // 
            this.tab_QUANTIND.Controls.Add(this.tableLayoutPanel5);
            this.tab_QUANTIND.Location = new System.Drawing.Point(4, 22);
            this.tab_QUANTIND.Name = "tab_QUANTIND";
            this.tab_QUANTIND.Padding = new System.Windows.Forms.Padding(3);
            this.tab_QUANTIND.Size = new System.Drawing.Size(589, 395);
            this.tab_QUANTIND.TabIndex = 1;
            this.tab_QUANTIND.Tag = "PAGE_QUANTIND";
            this.tab_QUANTIND.Text = "tab_QUANTIND";
            this.tab_QUANTIND.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 4;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel5.Controls.Add(this.newGridInput1, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.Var_IFACID, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.Var_DATAYEAR, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.widthBtn, 3, 0);
            this.tableLayoutPanel5.Controls.Add(this.Var_DATAMONTH, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.Cmbo_QNDATAFREQ, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.Cmbo_QNTIMEFREQ, 2, 1);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(583, 389);
            this.tableLayoutPanel5.TabIndex = 19;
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
            this.newGridInput1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.newGridInput1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.newGridInput1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel5.SetColumnSpan(this.newGridInput1, 4);
            this.newGridInput1.CurrentActiveCellColor = System.Drawing.SystemColors.Highlight;
            this.newGridInput1.CurrentActiveCellTextColor = System.Drawing.SystemColors.HighlightText;
            this.newGridInput1.CurrentActiveLineColor = System.Drawing.SystemColors.Window;
            this.newGridInput1.CurrentActiveLineTextColor = System.Drawing.SystemColors.ControlText;
            this.newGridInput1.CurrentBackgroundColor = System.Drawing.SystemColors.Window;
            this.newGridInput1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newGridInput1.GridTitleVisible = false;
            this.newGridInput1.InputWidth = 577;
            this.newGridInput1.IsRequired = false;
            this.newGridInput1.Location = new System.Drawing.Point(3, 57);
            this.newGridInput1.MaxRowCount = 0;
            this.newGridInput1.Name = "newGridInput1";
            this.newGridInput1.Size = new System.Drawing.Size(577, 329);
            this.newGridInput1.TabIndex = 18;
            this.newGridInput1.Tag = "";
            this.newGridInput1.GridValuesChanged += new System.EventHandler<GridInput.GridValueChangedArgs>(this.NewGridInput1GridValuesChanged);
            // 
            // Var_IFACID
            // 
            this.Var_IFACID.AllowMultiVarSelect = false;
            this.Var_IFACID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_IFACID.EditEnabled = true;
            this.Var_IFACID.InputWidth = 100;
            this.Var_IFACID.LabelHidden = false;
            this.Var_IFACID.Location = new System.Drawing.Point(3, 3);
            this.Var_IFACID.Name = "Var_IFACID";
            this.Var_IFACID.Size = new System.Drawing.Size(174, 21);
            this.Var_IFACID.StringValue = "";
            this.Var_IFACID.TabIndex = 21;
            this.Var_IFACID.TagVelnotro = "IFACID";
            // 
            // Var_DATAYEAR
            // 
            this.Var_DATAYEAR.AllowMultiVarSelect = false;
            this.Var_DATAYEAR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_DATAYEAR.EditEnabled = true;
            this.Var_DATAYEAR.InputWidth = 100;
            this.Var_DATAYEAR.LabelHidden = false;
            this.Var_DATAYEAR.Location = new System.Drawing.Point(183, 3);
            this.Var_DATAYEAR.Name = "Var_DATAYEAR";
            this.Var_DATAYEAR.Size = new System.Drawing.Size(175, 21);
            this.Var_DATAYEAR.StringValue = "";
            this.Var_DATAYEAR.TabIndex = 19;
            this.Var_DATAYEAR.TagVelnotro = "DATAYEAR";
            // 
            // widthBtn
            // 
            this.widthBtn.Image = global::VelnoTro.Modules.RBF.Properties.Resources.width_increase;
            this.widthBtn.Location = new System.Drawing.Point(545, 3);
            this.widthBtn.Name = "widthBtn";
            this.tableLayoutPanel5.SetRowSpan(this.widthBtn, 2);
            this.widthBtn.Size = new System.Drawing.Size(32, 48);
            this.widthBtn.TabIndex = 22;
            this.widthBtn.UseVisualStyleBackColor = true;
            this.widthBtn.Click += new System.EventHandler(this.WidthBtnClick);
            // 
            // Var_DATAMONTH
            // 
            this.Var_DATAMONTH.AllowMultiVarSelect = false;
            this.Var_DATAMONTH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_DATAMONTH.EditEnabled = true;
            this.Var_DATAMONTH.InputWidth = 100;
            this.Var_DATAMONTH.LabelHidden = false;
            this.Var_DATAMONTH.Location = new System.Drawing.Point(183, 30);
            this.Var_DATAMONTH.Name = "Var_DATAMONTH";
            this.Var_DATAMONTH.Size = new System.Drawing.Size(175, 21);
            this.Var_DATAMONTH.StringValue = "";
            this.Var_DATAMONTH.TabIndex = 20;
            this.Var_DATAMONTH.TagVelnotro = "DATAMONTH";
            // 
            // Cmbo_QNDATAFREQ
            // 
            this.Cmbo_QNDATAFREQ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Cmbo_QNDATAFREQ.EditEnabled = true;
            this.Cmbo_QNDATAFREQ.InputWidth = 100;
            this.Cmbo_QNDATAFREQ.LabelHidden = false;
            this.Cmbo_QNDATAFREQ.Location = new System.Drawing.Point(364, 3);
            this.Cmbo_QNDATAFREQ.Name = "Cmbo_QNDATAFREQ";
            this.Cmbo_QNDATAFREQ.Size = new System.Drawing.Size(175, 21);
            this.Cmbo_QNDATAFREQ.StringValue = "-1";
            this.Cmbo_QNDATAFREQ.TabIndex = 23;
            this.Cmbo_QNDATAFREQ.TagVelnotro = "QNDATAFREQ";
            // 
            // Cmbo_QNTIMEFREQ
            // 
            this.Cmbo_QNTIMEFREQ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Cmbo_QNTIMEFREQ.EditEnabled = true;
            this.Cmbo_QNTIMEFREQ.InputWidth = 100;
            this.Cmbo_QNTIMEFREQ.LabelHidden = false;
            this.Cmbo_QNTIMEFREQ.Location = new System.Drawing.Point(364, 30);
            this.Cmbo_QNTIMEFREQ.Name = "Cmbo_QNTIMEFREQ";
            this.Cmbo_QNTIMEFREQ.Size = new System.Drawing.Size(175, 21);
            this.Cmbo_QNTIMEFREQ.StringValue = "-1";
            this.Cmbo_QNTIMEFREQ.TabIndex = 24;
            this.Cmbo_QNTIMEFREQ.TagVelnotro = "QNTIMEFREQ";
            // 
            // tab_QUALIV
            // 
            this.tab_QUALIV.Controls.Add(this.tableLayoutPanel8);
            this.tab_QUALIV.Location = new System.Drawing.Point(4, 22);
            this.tab_QUALIV.Name = "tab_QUALIV";
            this.tab_QUALIV.Padding = new System.Windows.Forms.Padding(3);
            this.tab_QUALIV.Size = new System.Drawing.Size(589, 395);
            this.tab_QUALIV.TabIndex = 6;
            this.tab_QUALIV.Tag = "PAGE_QUALIV";
            this.tab_QUALIV.Text = "tab_QUALIV";
            this.tab_QUALIV.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 3;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel8.Controls.Add(this.Var_QFACID, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.Var_SCORE_TECH, 0, 5);
            this.tableLayoutPanel8.Controls.Add(this.Var_SCORE_SUBJ, 0, 6);
            this.tableLayoutPanel8.Controls.Add(this.Var_SCORE_QTOTAL, 0, 7);
            this.tableLayoutPanel8.Controls.Add(this.comboboxInput3, 1, 1);
            this.tableLayoutPanel8.Controls.Add(this.comboboxInput4, 1, 2);
            this.tableLayoutPanel8.Controls.Add(this.Var_QDATAYEAR, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.Var_QDATAQTR, 0, 2);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 9;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel8.Size = new System.Drawing.Size(583, 389);
            this.tableLayoutPanel8.TabIndex = 0;
            // 
            // Var_QFACID
            // 
            this.Var_QFACID.AllowMultiVarSelect = false;
            this.Var_QFACID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_QFACID.EditEnabled = true;
            this.Var_QFACID.InputWidth = 120;
            this.Var_QFACID.LabelHidden = false;
            this.Var_QFACID.Location = new System.Drawing.Point(3, 3);
            this.Var_QFACID.Name = "Var_QFACID";
            this.Var_QFACID.Size = new System.Drawing.Size(285, 23);
            this.Var_QFACID.StringValue = "";
            this.Var_QFACID.TabIndex = 7;
            this.Var_QFACID.Tag = "";
            this.Var_QFACID.TagVelnotro = "QFACID";
            // 
            // Var_QDATAQTR
            // 
            this.Var_QDATAQTR.AllowMultiVarSelect = false;
            this.Var_QDATAQTR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_QDATAQTR.EditEnabled = true;
            this.Var_QDATAQTR.InputWidth = 120;
            this.Var_QDATAQTR.LabelHidden = false;
            this.Var_QDATAQTR.Location = new System.Drawing.Point(3, 61);
            this.Var_QDATAQTR.Name = "Var_QDATAQTR";
            this.Var_QDATAQTR.Size = new System.Drawing.Size(285, 23);
            this.Var_QDATAQTR.StringValue = "";
            this.Var_QDATAQTR.TabIndex = 9;
            this.Var_QDATAQTR.TagVelnotro = "QDATAQTR";
            // 
            // Var_QDATAYEAR
            // 
            this.Var_QDATAYEAR.AllowMultiVarSelect = false;
            this.Var_QDATAYEAR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_QDATAYEAR.EditEnabled = true;
            this.Var_QDATAYEAR.InputWidth = 120;
            this.Var_QDATAYEAR.LabelHidden = false;
            this.Var_QDATAYEAR.Location = new System.Drawing.Point(3, 32);
            this.Var_QDATAYEAR.Name = "Var_QDATAYEAR";
            this.Var_QDATAYEAR.Size = new System.Drawing.Size(285, 23);
            this.Var_QDATAYEAR.StringValue = "";
            this.Var_QDATAYEAR.TabIndex = 8;
            this.Var_QDATAYEAR.TagVelnotro = "QDATAYEAR";
            // 
            // Var_SCORE_TECH
            // 
            this.Var_SCORE_TECH.AllowMultiVarSelect = false;
            this.Var_SCORE_TECH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_SCORE_TECH.EditEnabled = true;
            this.Var_SCORE_TECH.InputWidth = 120;
            this.Var_SCORE_TECH.LabelHidden = false;
            this.Var_SCORE_TECH.Location = new System.Drawing.Point(3, 139);
            this.Var_SCORE_TECH.Name = "Var_SCORE_TECH";
            this.Var_SCORE_TECH.Size = new System.Drawing.Size(285, 23);
            this.Var_SCORE_TECH.StringValue = "";
            this.Var_SCORE_TECH.TabIndex = 13;
            this.Var_SCORE_TECH.TagVelnotro = "SCORE_TECH";
            // 
            // Var_SCORE_SUBJ
            // 
            this.Var_SCORE_SUBJ.AllowMultiVarSelect = false;
            this.Var_SCORE_SUBJ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_SCORE_SUBJ.EditEnabled = true;
            this.Var_SCORE_SUBJ.InputWidth = 120;
            this.Var_SCORE_SUBJ.LabelHidden = false;
            this.Var_SCORE_SUBJ.Location = new System.Drawing.Point(3, 168);
            this.Var_SCORE_SUBJ.Name = "Var_SCORE_SUBJ";
            this.Var_SCORE_SUBJ.Size = new System.Drawing.Size(285, 23);
            this.Var_SCORE_SUBJ.StringValue = "";
            this.Var_SCORE_SUBJ.TabIndex = 14;
            this.Var_SCORE_SUBJ.TagVelnotro = "SCORE_SUBJ";
            // 
            // Var_SCORE_QTOTAL
            // 
            this.Var_SCORE_QTOTAL.AllowMultiVarSelect = false;
            this.Var_SCORE_QTOTAL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_SCORE_QTOTAL.EditEnabled = true;
            this.Var_SCORE_QTOTAL.InputWidth = 120;
            this.Var_SCORE_QTOTAL.LabelHidden = false;
            this.Var_SCORE_QTOTAL.Location = new System.Drawing.Point(3, 197);
            this.Var_SCORE_QTOTAL.Name = "Var_SCORE_QTOTAL";
            this.Var_SCORE_QTOTAL.Size = new System.Drawing.Size(285, 23);
            this.Var_SCORE_QTOTAL.StringValue = "";
            this.Var_SCORE_QTOTAL.TabIndex = 15;
            this.Var_SCORE_QTOTAL.TagVelnotro = "SCORE_QTOTAL";
            // 
            // comboboxInput3
            // 
            this.tableLayoutPanel8.SetColumnSpan(this.comboboxInput3, 2);
            this.comboboxInput3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboboxInput3.EditEnabled = true;
            this.comboboxInput3.InputWidth = 120;
            this.comboboxInput3.LabelHidden = false;
            this.comboboxInput3.Location = new System.Drawing.Point(294, 32);
            this.comboboxInput3.Name = "comboboxInput3";
            this.comboboxInput3.Size = new System.Drawing.Size(286, 23);
            this.comboboxInput3.StringValue = "-1";
            this.comboboxInput3.TabIndex = 25;
            this.comboboxInput3.TagVelnotro = "QLDATAFREQ";
            // 
            // comboboxInput4
            // 
            this.tableLayoutPanel8.SetColumnSpan(this.comboboxInput4, 2);
            this.comboboxInput4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboboxInput4.EditEnabled = true;
            this.comboboxInput4.InputWidth = 120;
            this.comboboxInput4.LabelHidden = false;
            this.comboboxInput4.Location = new System.Drawing.Point(294, 61);
            this.comboboxInput4.Name = "comboboxInput4";
            this.comboboxInput4.Size = new System.Drawing.Size(286, 23);
            this.comboboxInput4.StringValue = "-1";
            this.comboboxInput4.TabIndex = 26;
            this.comboboxInput4.TagVelnotro = "QLTIMEFREQ";
            // 
            // tab_QUALI
            // 
            this.tab_QUALI.Controls.Add(this.tableLayoutPanel4);
            this.tab_QUALI.Location = new System.Drawing.Point(4, 22);
            this.tab_QUALI.Name = "tab_QUALI";
            this.tab_QUALI.Padding = new System.Windows.Forms.Padding(3);
            this.tab_QUALI.Size = new System.Drawing.Size(589, 395);
            this.tab_QUALI.TabIndex = 3;
            this.tab_QUALI.Tag = "PAGE_QUALI";
            this.tab_QUALI.Text = "tab_QUALI";
            this.tab_QUALI.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel4.Controls.Add(this.splitContainer1, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(583, 389);
            this.tableLayoutPanel4.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.tableLayoutPanel4.SetColumnSpan(this.splitContainer1, 3);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gbTech);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gbSubj);
            this.splitContainer1.Size = new System.Drawing.Size(577, 383);
            this.splitContainer1.SplitterDistance = 189;
            this.splitContainer1.TabIndex = 0;
            // 
            // gbTech
            // 
            this.gbTech.Controls.Add(this.GridTech);
            this.gbTech.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbTech.Location = new System.Drawing.Point(0, 0);
            this.gbTech.Name = "gbTech";
            this.gbTech.Size = new System.Drawing.Size(577, 189);
            this.gbTech.TabIndex = 0;
            this.gbTech.TabStop = false;
            this.gbTech.Tag = "GB_TECH";
            this.gbTech.Text = "GB_TECH";
            // 
            // GridTech
            // 
            this.GridTech.ActiveCellColor = System.Drawing.SystemColors.Highlight;
            this.GridTech.ActiveCellTextColor = System.Drawing.SystemColors.HighlightText;
            this.GridTech.ActiveLineColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.GridTech.ActiveLineTextColor = System.Drawing.SystemColors.ControlText;
            this.GridTech.AllowDrop = true;
            this.GridTech.AllowDuplicates = true;
            this.GridTech.AllowRowsReordering = true;
            this.GridTech.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.GridTech.BackgroundColor = System.Drawing.SystemColors.Window;
            this.GridTech.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.GridTech.CurrentActiveCellColor = System.Drawing.SystemColors.Highlight;
            this.GridTech.CurrentActiveCellTextColor = System.Drawing.SystemColors.HighlightText;
            this.GridTech.CurrentActiveLineColor = System.Drawing.SystemColors.Window;
            this.GridTech.CurrentActiveLineTextColor = System.Drawing.SystemColors.ControlText;
            this.GridTech.CurrentBackgroundColor = System.Drawing.SystemColors.Window;
            this.GridTech.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridTech.GridTitleVisible = false;
            this.GridTech.InputWidth = 571;
            this.GridTech.IsRequired = false;
            this.GridTech.Location = new System.Drawing.Point(3, 16);
            this.GridTech.MaxRowCount = 0;
            this.GridTech.Name = "GridTech";
            this.GridTech.Size = new System.Drawing.Size(571, 170);
            this.GridTech.TabIndex = 0;
            this.GridTech.GridValuesChanged += new System.EventHandler<GridInput.GridValueChangedArgs>(this.TechGridValuesChanged);
            // 
            // gbSubj
            // 
            this.gbSubj.Controls.Add(this.GridSubj);
            this.gbSubj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSubj.Location = new System.Drawing.Point(0, 0);
            this.gbSubj.Name = "gbSubj";
            this.gbSubj.Size = new System.Drawing.Size(577, 190);
            this.gbSubj.TabIndex = 0;
            this.gbSubj.TabStop = false;
            this.gbSubj.Tag = "GB_SUBJ";
            this.gbSubj.Text = "GB_SUBJ";
            // 
            // GridSubj
            // 
            this.GridSubj.ActiveCellColor = System.Drawing.SystemColors.Highlight;
            this.GridSubj.ActiveCellTextColor = System.Drawing.SystemColors.HighlightText;
            this.GridSubj.ActiveLineColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.GridSubj.ActiveLineTextColor = System.Drawing.SystemColors.ControlText;
            this.GridSubj.AllowDrop = true;
            this.GridSubj.AllowDuplicates = true;
            this.GridSubj.AllowRowsReordering = true;
            this.GridSubj.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.GridSubj.BackgroundColor = System.Drawing.SystemColors.Window;
            this.GridSubj.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.GridSubj.CurrentActiveCellColor = System.Drawing.SystemColors.Highlight;
            this.GridSubj.CurrentActiveCellTextColor = System.Drawing.SystemColors.HighlightText;
            this.GridSubj.CurrentActiveLineColor = System.Drawing.SystemColors.Window;
            this.GridSubj.CurrentActiveLineTextColor = System.Drawing.SystemColors.ControlText;
            this.GridSubj.CurrentBackgroundColor = System.Drawing.SystemColors.Window;
            this.GridSubj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridSubj.GridTitleVisible = false;
            this.GridSubj.InputWidth = 571;
            this.GridSubj.IsRequired = false;
            this.GridSubj.Location = new System.Drawing.Point(3, 16);
            this.GridSubj.MaxRowCount = 0;
            this.GridSubj.Name = "GridSubj";
            this.GridSubj.Size = new System.Drawing.Size(571, 171);
            this.GridSubj.TabIndex = 0;
            this.GridSubj.GridValuesChanged += new System.EventHandler<GridInput.GridValueChangedArgs>(this.SubjGridValuesChanged);
            // 
            // tab_PAYMENT
            // 
            this.tab_PAYMENT.Controls.Add(this.GB_PAYMENT);
            this.tab_PAYMENT.Location = new System.Drawing.Point(4, 22);
            this.tab_PAYMENT.Name = "tab_PAYMENT";
            this.tab_PAYMENT.Padding = new System.Windows.Forms.Padding(3);
            this.tab_PAYMENT.Size = new System.Drawing.Size(589, 395);
            this.tab_PAYMENT.TabIndex = 2;
            this.tab_PAYMENT.Tag = "PAGE_PAYMENT";
            this.tab_PAYMENT.Text = "tab_PAYMENT";
            this.tab_PAYMENT.UseVisualStyleBackColor = true;
            // 
            // GB_PAYMENT
            // 
            this.GB_PAYMENT.Controls.Add(this.tableLayoutPanel3);
            this.GB_PAYMENT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GB_PAYMENT.Location = new System.Drawing.Point(3, 3);
            this.GB_PAYMENT.Name = "GB_PAYMENT";
            this.GB_PAYMENT.Size = new System.Drawing.Size(583, 389);
            this.GB_PAYMENT.TabIndex = 0;
            this.GB_PAYMENT.TabStop = false;
            this.GB_PAYMENT.Tag = "GB_PAYMENT";
            this.GB_PAYMENT.Text = "GB_PAYMENT";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.inputVarCombo1, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.inputVarCombo2, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.inputVarCombo7, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.inputVarCombo8, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.inputVarCombo9, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.comboboxInput2, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.Var_PAYQUANT, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.inputVarCombo3, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.comboboxInput1, 0, 4);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 7;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(577, 370);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // inputVarCombo1
            // 
            this.inputVarCombo1.AllowMultiVarSelect = false;
            this.inputVarCombo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarCombo1.EditEnabled = true;
            this.inputVarCombo1.InputWidth = 120;
            this.inputVarCombo1.LabelHidden = false;
            this.inputVarCombo1.Location = new System.Drawing.Point(291, 3);
            this.inputVarCombo1.Name = "inputVarCombo1";
            this.inputVarCombo1.Size = new System.Drawing.Size(283, 23);
            this.inputVarCombo1.StringValue = "";
            this.inputVarCombo1.TabIndex = 0;
            this.inputVarCombo1.TagVelnotro = "PAYEQUITY";
            // 
            // inputVarCombo2
            // 
            this.inputVarCombo2.AllowMultiVarSelect = false;
            this.inputVarCombo2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarCombo2.EditEnabled = true;
            this.inputVarCombo2.InputWidth = 120;
            this.inputVarCombo2.LabelHidden = false;
            this.inputVarCombo2.Location = new System.Drawing.Point(291, 32);
            this.inputVarCombo2.Name = "inputVarCombo2";
            this.inputVarCombo2.Size = new System.Drawing.Size(283, 23);
            this.inputVarCombo2.StringValue = "";
            this.inputVarCombo2.TabIndex = 1;
            this.inputVarCombo2.TagVelnotro = "PAYQUALITY";
            // 
            // inputVarCombo7
            // 
            this.inputVarCombo7.AllowMultiVarSelect = false;
            this.inputVarCombo7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarCombo7.EditEnabled = true;
            this.inputVarCombo7.InputWidth = 120;
            this.inputVarCombo7.LabelHidden = false;
            this.inputVarCombo7.Location = new System.Drawing.Point(3, 3);
            this.inputVarCombo7.Name = "inputVarCombo7";
            this.inputVarCombo7.Size = new System.Drawing.Size(282, 23);
            this.inputVarCombo7.StringValue = "";
            this.inputVarCombo7.TabIndex = 4;
            this.inputVarCombo7.TagVelnotro = "PFACID";
            // 
            // inputVarCombo8
            // 
            this.inputVarCombo8.AllowMultiVarSelect = false;
            this.inputVarCombo8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarCombo8.EditEnabled = true;
            this.inputVarCombo8.InputWidth = 120;
            this.inputVarCombo8.LabelHidden = false;
            this.inputVarCombo8.Location = new System.Drawing.Point(3, 32);
            this.inputVarCombo8.Name = "inputVarCombo8";
            this.inputVarCombo8.Size = new System.Drawing.Size(282, 23);
            this.inputVarCombo8.StringValue = "";
            this.inputVarCombo8.TabIndex = 5;
            this.inputVarCombo8.TagVelnotro = "PDATAYEAR";
            // 
            // inputVarCombo9
            // 
            this.inputVarCombo9.AllowMultiVarSelect = false;
            this.inputVarCombo9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarCombo9.EditEnabled = true;
            this.inputVarCombo9.InputWidth = 120;
            this.inputVarCombo9.LabelHidden = false;
            this.inputVarCombo9.Location = new System.Drawing.Point(3, 61);
            this.inputVarCombo9.Name = "inputVarCombo9";
            this.inputVarCombo9.Size = new System.Drawing.Size(282, 23);
            this.inputVarCombo9.StringValue = "";
            this.inputVarCombo9.TabIndex = 6;
            this.inputVarCombo9.TagVelnotro = "PDATAPER";
            // 
            // comboboxInput2
            // 
            this.comboboxInput2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboboxInput2.EditEnabled = true;
            this.comboboxInput2.InputWidth = 120;
            this.comboboxInput2.LabelHidden = false;
            this.comboboxInput2.Location = new System.Drawing.Point(3, 90);
            this.comboboxInput2.Name = "comboboxInput2";
            this.comboboxInput2.Size = new System.Drawing.Size(282, 23);
            this.comboboxInput2.StringValue = "-1";
            this.comboboxInput2.TabIndex = 7;
            this.comboboxInput2.TagVelnotro = "PAYDATAFREQ";
            // 
            // Var_PAYQUANT
            // 
            this.Var_PAYQUANT.AllowMultiVarSelect = false;
            this.Var_PAYQUANT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_PAYQUANT.EditEnabled = true;
            this.Var_PAYQUANT.InputWidth = 120;
            this.Var_PAYQUANT.LabelHidden = false;
            this.Var_PAYQUANT.Location = new System.Drawing.Point(291, 61);
            this.Var_PAYQUANT.Name = "Var_PAYQUANT";
            this.Var_PAYQUANT.Size = new System.Drawing.Size(283, 23);
            this.Var_PAYQUANT.StringValue = "";
            this.Var_PAYQUANT.TabIndex = 8;
            this.Var_PAYQUANT.TagVelnotro = "PAYQUANT";
            // 
            // inputVarCombo3
            // 
            this.inputVarCombo3.AllowMultiVarSelect = false;
            this.inputVarCombo3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarCombo3.EditEnabled = true;
            this.inputVarCombo3.InputWidth = 120;
            this.inputVarCombo3.LabelHidden = false;
            this.inputVarCombo3.Location = new System.Drawing.Point(291, 90);
            this.inputVarCombo3.Name = "inputVarCombo3";
            this.inputVarCombo3.Size = new System.Drawing.Size(283, 23);
            this.inputVarCombo3.StringValue = "";
            this.inputVarCombo3.TabIndex = 2;
            this.inputVarCombo3.TagVelnotro = "PAYTOTAL";
            // 
            // comboboxInput1
            // 
            this.comboboxInput1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboboxInput1.EditEnabled = true;
            this.comboboxInput1.InputWidth = 120;
            this.comboboxInput1.LabelHidden = false;
            this.comboboxInput1.Location = new System.Drawing.Point(3, 119);
            this.comboboxInput1.Name = "comboboxInput1";
            this.comboboxInput1.Size = new System.Drawing.Size(282, 23);
            this.comboboxInput1.StringValue = "-1";
            this.comboboxInput1.TabIndex = 9;
            this.comboboxInput1.TagVelnotro = "TIMEFREQ";
            // 
            // tab_CATCH
            // 
            this.tab_CATCH.Controls.Add(this.tableLayoutPanel6);
            this.tab_CATCH.Location = new System.Drawing.Point(4, 22);
            this.tab_CATCH.Name = "tab_CATCH";
            this.tab_CATCH.Padding = new System.Windows.Forms.Padding(3);
            this.tab_CATCH.Size = new System.Drawing.Size(589, 395);
            this.tab_CATCH.TabIndex = 4;
            this.tab_CATCH.Tag = "PAGE_CATCH";
            this.tab_CATCH.Text = "tab_CATCH";
            this.tab_CATCH.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Controls.Add(this.inputVarCombo4, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.inputVarCombo5, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.Var_CATCHPOP, 0, 2);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 4;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(583, 389);
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // inputVarCombo4
            // 
            this.inputVarCombo4.AllowMultiVarSelect = false;
            this.inputVarCombo4.EditEnabled = true;
            this.inputVarCombo4.InputWidth = 120;
            this.inputVarCombo4.LabelHidden = false;
            this.inputVarCombo4.Location = new System.Drawing.Point(3, 3);
            this.inputVarCombo4.Name = "inputVarCombo4";
            this.inputVarCombo4.Size = new System.Drawing.Size(280, 23);
            this.inputVarCombo4.StringValue = "";
            this.inputVarCombo4.TabIndex = 10;
            this.inputVarCombo4.TagVelnotro = "CFACID";
            // 
            // inputVarCombo5
            // 
            this.inputVarCombo5.AllowMultiVarSelect = false;
            this.inputVarCombo5.EditEnabled = true;
            this.inputVarCombo5.InputWidth = 120;
            this.inputVarCombo5.LabelHidden = false;
            this.inputVarCombo5.Location = new System.Drawing.Point(3, 32);
            this.inputVarCombo5.Name = "inputVarCombo5";
            this.inputVarCombo5.Size = new System.Drawing.Size(280, 23);
            this.inputVarCombo5.StringValue = "";
            this.inputVarCombo5.TabIndex = 11;
            this.inputVarCombo5.TagVelnotro = "CDATAYEAR";
            // 
            // Var_CATCHPOP
            // 
            this.Var_CATCHPOP.AllowMultiVarSelect = false;
            this.Var_CATCHPOP.EditEnabled = true;
            this.Var_CATCHPOP.InputWidth = 120;
            this.Var_CATCHPOP.LabelHidden = false;
            this.Var_CATCHPOP.Location = new System.Drawing.Point(3, 61);
            this.Var_CATCHPOP.Name = "Var_CATCHPOP";
            this.Var_CATCHPOP.Size = new System.Drawing.Size(280, 23);
            this.Var_CATCHPOP.StringValue = "";
            this.Var_CATCHPOP.TabIndex = 12;
            this.Var_CATCHPOP.TagVelnotro = "CCATCHPOP";
            // 
            // tab_Params
            // 
            this.tab_Params.Controls.Add(this.groupBox1);
            this.tab_Params.Location = new System.Drawing.Point(4, 22);
            this.tab_Params.Name = "tab_Params";
            this.tab_Params.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Params.Size = new System.Drawing.Size(589, 395);
            this.tab_Params.TabIndex = 5;
            this.tab_Params.Tag = "PAGE_PARAMS";
            this.tab_Params.Text = "tab_Params";
            this.tab_Params.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.tableLayoutPanel7);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(577, 191);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.Controls.Add(this.Cmbo_FACTYPE, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.Cmbo_GROUPAGG, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.Num_BGNYEAR, 0, 3);
            this.tableLayoutPanel7.Controls.Add(this.Num_ENDYEAR, 0, 4);
            this.tableLayoutPanel7.Controls.Add(this.Cmbo_BGNMONTH, 1, 3);
            this.tableLayoutPanel7.Controls.Add(this.Cmbo_ENDMONTH, 1, 4);
            this.tableLayoutPanel7.Controls.Add(this.Bin_TIMEFLTR, 0, 2);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 6;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(571, 172);
            this.tableLayoutPanel7.TabIndex = 0;
            // 
            // Cmbo_FACTYPE
            // 
            this.Cmbo_FACTYPE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Cmbo_FACTYPE.EditEnabled = true;
            this.Cmbo_FACTYPE.InputWidth = 120;
            this.Cmbo_FACTYPE.LabelHidden = false;
            this.Cmbo_FACTYPE.Location = new System.Drawing.Point(288, 3);
            this.Cmbo_FACTYPE.Name = "Cmbo_FACTYPE";
            this.Cmbo_FACTYPE.Size = new System.Drawing.Size(280, 23);
            this.Cmbo_FACTYPE.StringValue = "-1";
            this.Cmbo_FACTYPE.TabIndex = 0;
            this.Cmbo_FACTYPE.TagVelnotro = "FACILITYTYPE";
            // 
            // Cmbo_GROUPAGG
            // 
            this.Cmbo_GROUPAGG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Cmbo_GROUPAGG.EditEnabled = true;
            this.Cmbo_GROUPAGG.InputWidth = 120;
            this.Cmbo_GROUPAGG.LabelHidden = false;
            this.Cmbo_GROUPAGG.Location = new System.Drawing.Point(3, 3);
            this.Cmbo_GROUPAGG.Name = "Cmbo_GROUPAGG";
            this.Cmbo_GROUPAGG.Size = new System.Drawing.Size(279, 23);
            this.Cmbo_GROUPAGG.StringValue = "-1";
            this.Cmbo_GROUPAGG.TabIndex = 1;
            this.Cmbo_GROUPAGG.TagVelnotro = "GROUPAGG";
            // 
            // Num_BGNYEAR
            // 
            this.Num_BGNYEAR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Num_BGNYEAR.EditEnabled = true;
            this.Num_BGNYEAR.InputWidth = 120;
            this.Num_BGNYEAR.LabelHidden = false;
            this.Num_BGNYEAR.Location = new System.Drawing.Point(3, 90);
            this.Num_BGNYEAR.MaximumSize = new System.Drawing.Size(1000, 23);
            this.Num_BGNYEAR.Name = "Num_BGNYEAR";
            this.Num_BGNYEAR.Size = new System.Drawing.Size(279, 23);
            this.Num_BGNYEAR.StringValue = "0";
            this.Num_BGNYEAR.TabIndex = 3;
            this.Num_BGNYEAR.TagVelnotro = "BGNYEAR";
            // 
            // Num_ENDYEAR
            // 
            this.Num_ENDYEAR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Num_ENDYEAR.EditEnabled = true;
            this.Num_ENDYEAR.InputWidth = 120;
            this.Num_ENDYEAR.LabelHidden = false;
            this.Num_ENDYEAR.Location = new System.Drawing.Point(3, 119);
            this.Num_ENDYEAR.MaximumSize = new System.Drawing.Size(1000, 23);
            this.Num_ENDYEAR.Name = "Num_ENDYEAR";
            this.Num_ENDYEAR.Size = new System.Drawing.Size(279, 23);
            this.Num_ENDYEAR.StringValue = "0";
            this.Num_ENDYEAR.TabIndex = 4;
            this.Num_ENDYEAR.TagVelnotro = "ENDYEAR";
            // 
            // Cmbo_BGNMONTH
            // 
            this.Cmbo_BGNMONTH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Cmbo_BGNMONTH.EditEnabled = true;
            this.Cmbo_BGNMONTH.InputWidth = 120;
            this.Cmbo_BGNMONTH.LabelHidden = false;
            this.Cmbo_BGNMONTH.Location = new System.Drawing.Point(288, 90);
            this.Cmbo_BGNMONTH.Name = "Cmbo_BGNMONTH";
            this.Cmbo_BGNMONTH.Size = new System.Drawing.Size(280, 23);
            this.Cmbo_BGNMONTH.StringValue = "-1";
            this.Cmbo_BGNMONTH.TabIndex = 5;
            this.Cmbo_BGNMONTH.TagVelnotro = "BGNMON";
            // 
            // Cmbo_ENDMONTH
            // 
            this.Cmbo_ENDMONTH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Cmbo_ENDMONTH.EditEnabled = true;
            this.Cmbo_ENDMONTH.InputWidth = 120;
            this.Cmbo_ENDMONTH.LabelHidden = false;
            this.Cmbo_ENDMONTH.Location = new System.Drawing.Point(288, 119);
            this.Cmbo_ENDMONTH.Name = "Cmbo_ENDMONTH";
            this.Cmbo_ENDMONTH.Size = new System.Drawing.Size(280, 23);
            this.Cmbo_ENDMONTH.StringValue = "-1";
            this.Cmbo_ENDMONTH.TabIndex = 6;
            this.Cmbo_ENDMONTH.TagVelnotro = "ENDMON";
            // 
            // Bin_TIMEFLTR
            // 
            this.Bin_TIMEFLTR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Bin_TIMEFLTR.EditEnabled = true;
            this.Bin_TIMEFLTR.InputWidth = 15;
            this.Bin_TIMEFLTR.LabelHidden = false;
            this.Bin_TIMEFLTR.Location = new System.Drawing.Point(3, 61);
            this.Bin_TIMEFLTR.MaximumSize = new System.Drawing.Size(1000, 23);
            this.Bin_TIMEFLTR.Name = "Bin_TIMEFLTR";
            this.Bin_TIMEFLTR.Size = new System.Drawing.Size(279, 23);
            this.Bin_TIMEFLTR.StringValue = "0";
            this.Bin_TIMEFLTR.TabIndex = 7;
            this.Bin_TIMEFLTR.TagVelnotro = "TIMEFLTR";
            this.Bin_TIMEFLTR.InputTextChanged += new System.EventHandler(this.Bin_TIMEFLTR_InputTextChanged);
            // 
            // InputTabs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.tabControl1);
            this.Name = "InputTabs";
            this.Size = new System.Drawing.Size(1308, 722);
            this.tabControl1.ResumeLayout(false);
            this.tab_Facility.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.GB_HHVARS.ResumeLayout(false);
            this.GB_HHVARS.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tab_QUANTIND.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tab_QUALIV.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tab_QUALI.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.gbTech.ResumeLayout(false);
            this.gbSubj.ResumeLayout(false);
            this.tab_PAYMENT.ResumeLayout(false);
            this.GB_PAYMENT.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tab_CATCH.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tab_Params.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.ResumeLayout(false);
        }

       
        #endregion


    }
}
