using VelnoTro.Library;
using VelnoTro.Controls;
using System.Windows.Forms;
using System;
namespace VelnoTro.Modules.Povineq
{
    public partial class InputTabs
    {
        private System.ComponentModel.IContainer components = null;
        private TabControl tabControl1;
        private TabPage tabVariables;
        private GroupBox GB_HHVARS;
        private TabPage tabParameters;
        private GroupBox groupBox3;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private GroupBox GB_PARAMS;
        
        private TableLayoutPanel tableLayoutPanel4;
        private InputVarCombo Var_HHID;
        private InputVarCombo Var_URBAN;
        private InputVarCombo Var_WA;
        private InputVarCombo Var_PLINE;
        private InputVarCombo Var_HHSZ;
        private InputVarCombo Var_REGION;
        private InputVarCombo Var_HEAD;
        private InputVarCombo Var_AGE;
        private InputVarCombo Var_GENDER;
        private InputVarCombo Var_EDUCAT;
        private InputVarCombo Var_STATUS;
        private InputVarCombo Var_SLAND;
        private InputVarCombo Var_INCOME;
        private InputVarCombo Var_NCHILD06;
        private InputVarComboEditable Var_CUSTOMIND;
        private TableLayoutPanel tableLayoutPanel6;
        private InputVarComboEditable Var_CUSTOMHH;
        private GroupBox GB_RPLINE;
        private TableLayoutPanel tableLayoutPanel9;
        private BinaryInput CHKB_RPLINE;
        private GroupBox GB_ADJSIZE;
        private TableLayoutPanel tableLayoutPanel8;
        private NumericInput NB_THETA;
        private NumericInput NB_ALPHA;
        private ComboboxInput CMBO_RPLINE;
        private NumericInput NUM_RPLINE;
        private BinaryInput CHKB_ADJSIZE;
        private InputVarCombo inputVarCombo1;
        private InputVarCombo inputVarCombo2;
        private NumericInput numericInput4;
        private InputVarCombo Var_HHWEIGHT;
        private NumericInput numericInput1;
        private InputVarCombo var_INCFACT;

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabVariables = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.GB_HHVARS = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.var_INCFACT = new VelnoTro.Library.InputVarCombo();
            this.Var_HHID = new VelnoTro.Library.InputVarCombo();
            this.Var_URBAN = new VelnoTro.Library.InputVarCombo();
            this.Var_WA = new VelnoTro.Library.InputVarCombo();
            this.Var_PLINE = new VelnoTro.Library.InputVarCombo();
            this.Var_HHSZ = new VelnoTro.Library.InputVarCombo();
            this.Var_REGION = new VelnoTro.Library.InputVarCombo();
            this.Var_SLAND = new VelnoTro.Library.InputVarCombo();
            this.Var_INCOME = new VelnoTro.Library.InputVarCombo();
            this.Var_NCHILD06 = new VelnoTro.Library.InputVarCombo();
            this.Var_CUSTOMHH = new VelnoTro.Library.InputVarComboEditable();
            this.Var_HHWEIGHT = new VelnoTro.Library.InputVarCombo();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.Var_HEAD = new VelnoTro.Library.InputVarCombo();
            this.Var_AGE = new VelnoTro.Library.InputVarCombo();
            this.Var_GENDER = new VelnoTro.Library.InputVarCombo();
            this.Var_EDUCAT = new VelnoTro.Library.InputVarCombo();
            this.Var_STATUS = new VelnoTro.Library.InputVarCombo();
            this.Var_CUSTOMIND = new VelnoTro.Library.InputVarComboEditable();
            this.tabParameters = new System.Windows.Forms.TabPage();
            this.GB_RPLINE = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.CMBO_RPLINE = new VelnoTro.Controls.ComboboxInput();
            this.NUM_RPLINE = new VelnoTro.Controls.NumericInput();
            this.CHKB_RPLINE = new VelnoTro.Controls.BinaryInput();
            this.GB_ADJSIZE = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.CHKB_ADJSIZE = new VelnoTro.Controls.BinaryInput();
            this.NB_THETA = new VelnoTro.Controls.NumericInput();
            this.NB_ALPHA = new VelnoTro.Controls.NumericInput();
            this.GB_PARAMS = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.inputVarCombo1 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo2 = new VelnoTro.Library.InputVarCombo();
            this.numericInput4 = new VelnoTro.Controls.NumericInput();
            this.numericInput1 = new VelnoTro.Controls.NumericInput();
            this.tabControl1.SuspendLayout();
            this.tabVariables.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.GB_HHVARS.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tabParameters.SuspendLayout();
            this.GB_RPLINE.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.GB_ADJSIZE.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.GB_PARAMS.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabVariables);
            this.tabControl1.Controls.Add(this.tabParameters);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(600, 350);
            this.tabControl1.TabIndex = 3;
            this.tabControl1.Tag = "REQ_FILES";
            // 
            // tabVariables
            // 
            this.tabVariables.Controls.Add(this.tableLayoutPanel6);
            this.tabVariables.Location = new System.Drawing.Point(4, 22);
            this.tabVariables.Name = "tabVariables";
            this.tabVariables.Padding = new System.Windows.Forms.Padding(3);
            this.tabVariables.Size = new System.Drawing.Size(592, 324);
            this.tabVariables.TabIndex = 0;
            this.tabVariables.Tag = "PAGE_VARIABLES";
            this.tabVariables.Text = "Variables";
            this.tabVariables.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Controls.Add(this.GB_HHVARS, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.groupBox3, 0, 1);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 3;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 116F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(586, 318);
            this.tableLayoutPanel6.TabIndex = 39;
            // 
            // GB_HHVARS
            // 
            this.GB_HHVARS.AutoSize = true;
            this.GB_HHVARS.Controls.Add(this.tableLayoutPanel1);
            this.GB_HHVARS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GB_HHVARS.Location = new System.Drawing.Point(3, 3);
            this.GB_HHVARS.MinimumSize = new System.Drawing.Size(60, 0);
            this.GB_HHVARS.Name = "GB_HHVARS";
            this.GB_HHVARS.Size = new System.Drawing.Size(580, 194);
            this.GB_HHVARS.TabIndex = 10;
            this.GB_HHVARS.TabStop = false;
            this.GB_HHVARS.Tag = "GB_HHVARS";
            this.GB_HHVARS.Text = "Household-level variables";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.var_INCFACT, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.Var_HHID, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Var_URBAN, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.Var_WA, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.Var_PLINE, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.Var_HHSZ, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.Var_REGION, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.Var_SLAND, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.Var_INCOME, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.Var_NCHILD06, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.Var_CUSTOMHH, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.Var_HHWEIGHT, 0, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(574, 175);
            this.tableLayoutPanel1.TabIndex = 39;
            // 
            // var_INCFACT
            // 
            this.var_INCFACT.AllowMultiVarSelect = true;
            this.var_INCFACT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.var_INCFACT.EditEnabled = true;
            this.var_INCFACT.InputWidth = 120;
            this.var_INCFACT.LabelHidden = false;
            this.var_INCFACT.Location = new System.Drawing.Point(290, 148);
            this.var_INCFACT.Name = "var_INCFACT";
            this.var_INCFACT.Size = new System.Drawing.Size(281, 24);
            this.var_INCFACT.StringValue = "";
            this.var_INCFACT.TabIndex = 11;
            this.var_INCFACT.Tag = "INCFACT";
            this.var_INCFACT.TagVelnotro = "INCFACT";
            // 
            // Var_HHID
            // 
            this.Var_HHID.AllowMultiVarSelect = true;
            this.Var_HHID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_HHID.EditEnabled = true;
            this.Var_HHID.InputWidth = 120;
            this.Var_HHID.LabelHidden = false;
            this.Var_HHID.Location = new System.Drawing.Point(3, 3);
            this.Var_HHID.Name = "Var_HHID";
            this.Var_HHID.Size = new System.Drawing.Size(281, 23);
            this.Var_HHID.StringValue = "";
            this.Var_HHID.TabIndex = 0;
            this.Var_HHID.TagVelnotro = "HHID";
            // 
            // Var_URBAN
            // 
            this.Var_URBAN.AllowMultiVarSelect = false;
            this.Var_URBAN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_URBAN.EditEnabled = true;
            this.Var_URBAN.InputWidth = 120;
            this.Var_URBAN.LabelHidden = false;
            this.Var_URBAN.Location = new System.Drawing.Point(3, 32);
            this.Var_URBAN.Name = "Var_URBAN";
            this.Var_URBAN.Size = new System.Drawing.Size(281, 23);
            this.Var_URBAN.StringValue = "";
            this.Var_URBAN.TabIndex = 2;
            this.Var_URBAN.TagVelnotro = "URBAN";
            // 
            // Var_WA
            // 
            this.Var_WA.AllowMultiVarSelect = false;
            this.Var_WA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_WA.EditEnabled = true;
            this.Var_WA.InputWidth = 120;
            this.Var_WA.LabelHidden = false;
            this.Var_WA.Location = new System.Drawing.Point(3, 61);
            this.Var_WA.Name = "Var_WA";
            this.Var_WA.Size = new System.Drawing.Size(281, 23);
            this.Var_WA.StringValue = "";
            this.Var_WA.TabIndex = 4;
            this.Var_WA.TagVelnotro = "WA";
            // 
            // Var_PLINE
            // 
            this.Var_PLINE.AllowMultiVarSelect = false;
            this.Var_PLINE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_PLINE.EditEnabled = true;
            this.Var_PLINE.InputWidth = 120;
            this.Var_PLINE.LabelHidden = false;
            this.Var_PLINE.Location = new System.Drawing.Point(3, 90);
            this.Var_PLINE.Name = "Var_PLINE";
            this.Var_PLINE.Size = new System.Drawing.Size(281, 23);
            this.Var_PLINE.StringValue = "";
            this.Var_PLINE.TabIndex = 6;
            this.Var_PLINE.TagVelnotro = "PLINE";
            // 
            // Var_HHSZ
            // 
            this.Var_HHSZ.AllowMultiVarSelect = false;
            this.Var_HHSZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_HHSZ.EditEnabled = true;
            this.Var_HHSZ.InputWidth = 120;
            this.Var_HHSZ.LabelHidden = false;
            this.Var_HHSZ.Location = new System.Drawing.Point(3, 119);
            this.Var_HHSZ.Name = "Var_HHSZ";
            this.Var_HHSZ.Size = new System.Drawing.Size(281, 23);
            this.Var_HHSZ.StringValue = "";
            this.Var_HHSZ.TabIndex = 8;
            this.Var_HHSZ.TagVelnotro = "HHSZ";
            // 
            // Var_REGION
            // 
            this.Var_REGION.AllowMultiVarSelect = false;
            this.Var_REGION.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_REGION.EditEnabled = true;
            this.Var_REGION.InputWidth = 120;
            this.Var_REGION.LabelHidden = false;
            this.Var_REGION.Location = new System.Drawing.Point(290, 3);
            this.Var_REGION.Name = "Var_REGION";
            this.Var_REGION.Size = new System.Drawing.Size(281, 23);
            this.Var_REGION.StringValue = "";
            this.Var_REGION.TabIndex = 1;
            this.Var_REGION.TagVelnotro = "REGION";
            // 
            // Var_SLAND
            // 
            this.Var_SLAND.AllowMultiVarSelect = false;
            this.Var_SLAND.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_SLAND.EditEnabled = true;
            this.Var_SLAND.InputWidth = 120;
            this.Var_SLAND.LabelHidden = false;
            this.Var_SLAND.Location = new System.Drawing.Point(290, 32);
            this.Var_SLAND.Name = "Var_SLAND";
            this.Var_SLAND.Size = new System.Drawing.Size(281, 23);
            this.Var_SLAND.StringValue = "";
            this.Var_SLAND.TabIndex = 3;
            this.Var_SLAND.TagVelnotro = "SLAND";
            // 
            // Var_INCOME
            // 
            this.Var_INCOME.AllowMultiVarSelect = false;
            this.Var_INCOME.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_INCOME.EditEnabled = true;
            this.Var_INCOME.InputWidth = 120;
            this.Var_INCOME.LabelHidden = false;
            this.Var_INCOME.Location = new System.Drawing.Point(290, 61);
            this.Var_INCOME.Name = "Var_INCOME";
            this.Var_INCOME.Size = new System.Drawing.Size(281, 23);
            this.Var_INCOME.StringValue = "";
            this.Var_INCOME.TabIndex = 5;
            this.Var_INCOME.TagVelnotro = "INCOME";
            // 
            // Var_NCHILD06
            // 
            this.Var_NCHILD06.AllowMultiVarSelect = false;
            this.Var_NCHILD06.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_NCHILD06.EditEnabled = true;
            this.Var_NCHILD06.InputWidth = 120;
            this.Var_NCHILD06.LabelHidden = false;
            this.Var_NCHILD06.Location = new System.Drawing.Point(290, 119);
            this.Var_NCHILD06.Name = "Var_NCHILD06";
            this.Var_NCHILD06.Size = new System.Drawing.Size(281, 23);
            this.Var_NCHILD06.StringValue = "";
            this.Var_NCHILD06.TabIndex = 9;
            this.Var_NCHILD06.TagVelnotro = "NCHILD06";
            // 
            // Var_CUSTOMHH
            // 
            this.Var_CUSTOMHH.AllowMultiVarSelect = false;
            this.Var_CUSTOMHH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_CUSTOMHH.EditEnabled = true;
            this.Var_CUSTOMHH.InputWidth = 120;
            this.Var_CUSTOMHH.LabelHidden = false;
            this.Var_CUSTOMHH.LabelTag = "CHHLBL";
            this.Var_CUSTOMHH.Location = new System.Drawing.Point(290, 90);
            this.Var_CUSTOMHH.Name = "Var_CUSTOMHH";
            this.Var_CUSTOMHH.Size = new System.Drawing.Size(281, 23);
            this.Var_CUSTOMHH.StringValue = "";
            this.Var_CUSTOMHH.TabIndex = 7;
            this.Var_CUSTOMHH.TagVelnotro = "CUSTOMHH";
            // 
            // Var_HHWEIGHT
            // 
            this.Var_HHWEIGHT.AllowMultiVarSelect = false;
            this.Var_HHWEIGHT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_HHWEIGHT.EditEnabled = true;
            this.Var_HHWEIGHT.InputWidth = 120;
            this.Var_HHWEIGHT.LabelHidden = false;
            this.Var_HHWEIGHT.Location = new System.Drawing.Point(3, 148);
            this.Var_HHWEIGHT.Name = "Var_HHWEIGHT";
            this.Var_HHWEIGHT.Size = new System.Drawing.Size(281, 24);
            this.Var_HHWEIGHT.StringValue = "";
            this.Var_HHWEIGHT.TabIndex = 10;
            this.Var_HHWEIGHT.TagVelnotro = "HHWEIGHT";
            // 
            // groupBox3
            // 
            this.groupBox3.AutoSize = true;
            this.groupBox3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox3.Controls.Add(this.tableLayoutPanel2);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(3, 203);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(580, 110);
            this.groupBox3.TabIndex = 25;
            this.groupBox3.TabStop = false;
            this.groupBox3.Tag = "GB_INDVARS";
            this.groupBox3.Text = "Individual-level variables";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.Var_HEAD, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.Var_AGE, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.Var_GENDER, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.Var_EDUCAT, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.Var_STATUS, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.Var_CUSTOMIND, 1, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(574, 91);
            this.tableLayoutPanel2.TabIndex = 39;
            // 
            // Var_HEAD
            // 
            this.Var_HEAD.AllowMultiVarSelect = false;
            this.Var_HEAD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_HEAD.EditEnabled = true;
            this.Var_HEAD.InputWidth = 120;
            this.Var_HEAD.LabelHidden = false;
            this.Var_HEAD.Location = new System.Drawing.Point(3, 3);
            this.Var_HEAD.Name = "Var_HEAD";
            this.Var_HEAD.Size = new System.Drawing.Size(281, 23);
            this.Var_HEAD.StringValue = "";
            this.Var_HEAD.TabIndex = 12;
            this.Var_HEAD.TagVelnotro = "HEAD";
            // 
            // Var_AGE
            // 
            this.Var_AGE.AllowMultiVarSelect = false;
            this.Var_AGE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_AGE.EditEnabled = true;
            this.Var_AGE.InputWidth = 120;
            this.Var_AGE.LabelHidden = false;
            this.Var_AGE.Location = new System.Drawing.Point(3, 32);
            this.Var_AGE.Name = "Var_AGE";
            this.Var_AGE.Size = new System.Drawing.Size(281, 23);
            this.Var_AGE.StringValue = "";
            this.Var_AGE.TabIndex = 14;
            this.Var_AGE.TagVelnotro = "AGE";
            // 
            // Var_GENDER
            // 
            this.Var_GENDER.AllowMultiVarSelect = false;
            this.Var_GENDER.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_GENDER.EditEnabled = true;
            this.Var_GENDER.InputWidth = 120;
            this.Var_GENDER.LabelHidden = false;
            this.Var_GENDER.Location = new System.Drawing.Point(3, 61);
            this.Var_GENDER.Name = "Var_GENDER";
            this.Var_GENDER.Size = new System.Drawing.Size(281, 27);
            this.Var_GENDER.StringValue = "";
            this.Var_GENDER.TabIndex = 16;
            this.Var_GENDER.TagVelnotro = "GENDER";
            // 
            // Var_EDUCAT
            // 
            this.Var_EDUCAT.AllowMultiVarSelect = false;
            this.Var_EDUCAT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_EDUCAT.EditEnabled = true;
            this.Var_EDUCAT.InputWidth = 120;
            this.Var_EDUCAT.LabelHidden = false;
            this.Var_EDUCAT.Location = new System.Drawing.Point(290, 3);
            this.Var_EDUCAT.Name = "Var_EDUCAT";
            this.Var_EDUCAT.Size = new System.Drawing.Size(281, 23);
            this.Var_EDUCAT.StringValue = "";
            this.Var_EDUCAT.TabIndex = 13;
            this.Var_EDUCAT.TagVelnotro = "EDUCAT";
            // 
            // Var_STATUS
            // 
            this.Var_STATUS.AllowMultiVarSelect = false;
            this.Var_STATUS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_STATUS.EditEnabled = true;
            this.Var_STATUS.InputWidth = 120;
            this.Var_STATUS.LabelHidden = false;
            this.Var_STATUS.Location = new System.Drawing.Point(290, 32);
            this.Var_STATUS.Name = "Var_STATUS";
            this.Var_STATUS.Size = new System.Drawing.Size(281, 23);
            this.Var_STATUS.StringValue = "";
            this.Var_STATUS.TabIndex = 15;
            this.Var_STATUS.TagVelnotro = "STATUS";
            // 
            // Var_CUSTOMIND
            // 
            this.Var_CUSTOMIND.AllowMultiVarSelect = false;
            this.Var_CUSTOMIND.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_CUSTOMIND.EditEnabled = true;
            this.Var_CUSTOMIND.InputWidth = 120;
            this.Var_CUSTOMIND.LabelHidden = false;
            this.Var_CUSTOMIND.LabelTag = "CINLBL";
            this.Var_CUSTOMIND.Location = new System.Drawing.Point(290, 61);
            this.Var_CUSTOMIND.Name = "Var_CUSTOMIND";
            this.Var_CUSTOMIND.Size = new System.Drawing.Size(281, 27);
            this.Var_CUSTOMIND.StringValue = "";
            this.Var_CUSTOMIND.TabIndex = 17;
            this.Var_CUSTOMIND.TagVelnotro = "CUSTOMIND";
            // 
            // tabParameters
            // 
            this.tabParameters.Controls.Add(this.GB_RPLINE);
            this.tabParameters.Controls.Add(this.GB_ADJSIZE);
            this.tabParameters.Controls.Add(this.GB_PARAMS);
            this.tabParameters.Location = new System.Drawing.Point(4, 22);
            this.tabParameters.Name = "tabParameters";
            this.tabParameters.Padding = new System.Windows.Forms.Padding(3);
            this.tabParameters.Size = new System.Drawing.Size(592, 324);
            this.tabParameters.TabIndex = 2;
            this.tabParameters.Tag = "PAGE_PARAMETERS";
            this.tabParameters.Text = "Parameters";
            this.tabParameters.UseVisualStyleBackColor = true;
            // 
            // GB_RPLINE
            // 
            this.GB_RPLINE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GB_RPLINE.Controls.Add(this.tableLayoutPanel9);
            this.GB_RPLINE.Location = new System.Drawing.Point(6, 106);
            this.GB_RPLINE.Name = "GB_RPLINE";
            this.GB_RPLINE.Size = new System.Drawing.Size(581, 70);
            this.GB_RPLINE.TabIndex = 12;
            this.GB_RPLINE.TabStop = false;
            this.GB_RPLINE.Tag = "GB_RPLINE";
            this.GB_RPLINE.Text = "GB_RPLINE";
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.ColumnCount = 2;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel9.Controls.Add(this.CMBO_RPLINE, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.NUM_RPLINE, 1, 1);
            this.tableLayoutPanel9.Controls.Add(this.CHKB_RPLINE, 0, 0);
            this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel9.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 2;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel9.Size = new System.Drawing.Size(575, 51);
            this.tableLayoutPanel9.TabIndex = 0;
            // 
            // CMBO_RPLINE
            // 
            this.CMBO_RPLINE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CMBO_RPLINE.EditEnabled = true;
            this.CMBO_RPLINE.InputWidth = 100;
            this.CMBO_RPLINE.LabelHidden = false;
            this.CMBO_RPLINE.Location = new System.Drawing.Point(290, 3);
            this.CMBO_RPLINE.Name = "CMBO_RPLINE";
            this.CMBO_RPLINE.Size = new System.Drawing.Size(282, 19);
            this.CMBO_RPLINE.StringValue = "MEAN";
            this.CMBO_RPLINE.TabIndex = 4;
            this.CMBO_RPLINE.TagVelnotro = "CMBO_RPLINE";
            // 
            // NUM_RPLINE
            // 
            this.NUM_RPLINE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NUM_RPLINE.EditEnabled = true;
            this.NUM_RPLINE.InputWidth = 100;
            this.NUM_RPLINE.LabelHidden = false;
            this.NUM_RPLINE.Location = new System.Drawing.Point(290, 28);
            this.NUM_RPLINE.MaximumSize = new System.Drawing.Size(1000, 20);
            this.NUM_RPLINE.MinimumSize = new System.Drawing.Size(100, 20);
            this.NUM_RPLINE.Name = "NUM_RPLINE";
            this.NUM_RPLINE.Size = new System.Drawing.Size(282, 20);
            this.NUM_RPLINE.StringValue = "0";
            this.NUM_RPLINE.TabIndex = 3;
            this.NUM_RPLINE.TagVelnotro = "NUM_RPLINE";
            // 
            // CHKB_RPLINE
            // 
            this.CHKB_RPLINE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CHKB_RPLINE.EditEnabled = true;
            this.CHKB_RPLINE.InputWidth = 15;
            this.CHKB_RPLINE.LabelHidden = false;
            this.CHKB_RPLINE.Location = new System.Drawing.Point(3, 3);
            this.CHKB_RPLINE.MaximumSize = new System.Drawing.Size(1000, 20);
            this.CHKB_RPLINE.MinimumSize = new System.Drawing.Size(100, 20);
            this.CHKB_RPLINE.Name = "CHKB_RPLINE";
            this.CHKB_RPLINE.Size = new System.Drawing.Size(281, 20);
            this.CHKB_RPLINE.StringValue = "0";
            this.CHKB_RPLINE.TabIndex = 1;
            this.CHKB_RPLINE.TagVelnotro = "CHKB_RPLINE";
            this.CHKB_RPLINE.InputTextChanged += new System.EventHandler(this.CHKB_RPLINE_InputTextChanged);
            // 
            // GB_ADJSIZE
            // 
            this.GB_ADJSIZE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GB_ADJSIZE.Controls.Add(this.tableLayoutPanel8);
            this.GB_ADJSIZE.Location = new System.Drawing.Point(6, 6);
            this.GB_ADJSIZE.Name = "GB_ADJSIZE";
            this.GB_ADJSIZE.Size = new System.Drawing.Size(581, 76);
            this.GB_ADJSIZE.TabIndex = 11;
            this.GB_ADJSIZE.TabStop = false;
            this.GB_ADJSIZE.Tag = "GB_ADJSIZE";
            this.GB_ADJSIZE.Text = "GB_ADJSIZE";
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 2;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.Controls.Add(this.CHKB_ADJSIZE, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.NB_THETA, 1, 1);
            this.tableLayoutPanel8.Controls.Add(this.NB_ALPHA, 1, 0);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 2;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel8.Size = new System.Drawing.Size(575, 57);
            this.tableLayoutPanel8.TabIndex = 0;
            // 
            // CHKB_ADJSIZE
            // 
            this.CHKB_ADJSIZE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CHKB_ADJSIZE.EditEnabled = true;
            this.CHKB_ADJSIZE.InputWidth = 15;
            this.CHKB_ADJSIZE.LabelHidden = false;
            this.CHKB_ADJSIZE.Location = new System.Drawing.Point(3, 3);
            this.CHKB_ADJSIZE.MaximumSize = new System.Drawing.Size(1000, 20);
            this.CHKB_ADJSIZE.MinimumSize = new System.Drawing.Size(100, 20);
            this.CHKB_ADJSIZE.Name = "CHKB_ADJSIZE";
            this.CHKB_ADJSIZE.Size = new System.Drawing.Size(281, 20);
            this.CHKB_ADJSIZE.StringValue = "0";
            this.CHKB_ADJSIZE.TabIndex = 3;
            this.CHKB_ADJSIZE.TagVelnotro = "CHKB_ADJSIZE";
            this.CHKB_ADJSIZE.InputTextChanged += new System.EventHandler(this.CHKB_ADJSIZE_InputTextChanged);
            // 
            // NB_THETA
            // 
            this.NB_THETA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NB_THETA.EditEnabled = true;
            this.NB_THETA.InputWidth = 61;
            this.NB_THETA.LabelHidden = false;
            this.NB_THETA.Location = new System.Drawing.Point(290, 29);
            this.NB_THETA.MaximumSize = new System.Drawing.Size(1000, 20);
            this.NB_THETA.MinimumSize = new System.Drawing.Size(100, 20);
            this.NB_THETA.Name = "NB_THETA";
            this.NB_THETA.Size = new System.Drawing.Size(282, 20);
            this.NB_THETA.StringValue = "1";
            this.NB_THETA.TabIndex = 2;
            this.NB_THETA.TagVelnotro = "THETA";
            // 
            // NB_ALPHA
            // 
            this.NB_ALPHA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NB_ALPHA.EditEnabled = true;
            this.NB_ALPHA.InputWidth = 61;
            this.NB_ALPHA.LabelHidden = false;
            this.NB_ALPHA.Location = new System.Drawing.Point(290, 3);
            this.NB_ALPHA.MaximumSize = new System.Drawing.Size(1000, 20);
            this.NB_ALPHA.MinimumSize = new System.Drawing.Size(100, 20);
            this.NB_ALPHA.Name = "NB_ALPHA";
            this.NB_ALPHA.Size = new System.Drawing.Size(282, 20);
            this.NB_ALPHA.StringValue = "1";
            this.NB_ALPHA.TabIndex = 1;
            this.NB_ALPHA.TagVelnotro = "ALPHA";
            // 
            // GB_PARAMS
            // 
            this.GB_PARAMS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GB_PARAMS.Controls.Add(this.tableLayoutPanel4);
            this.GB_PARAMS.Location = new System.Drawing.Point(6, 191);
            this.GB_PARAMS.Name = "GB_PARAMS";
            this.GB_PARAMS.Size = new System.Drawing.Size(581, 139);
            this.GB_PARAMS.TabIndex = 8;
            this.GB_PARAMS.TabStop = false;
            this.GB_PARAMS.Tag = "GB_PARAMS";
            this.GB_PARAMS.Text = "GB_PARAMS";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.inputVarCombo1, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.inputVarCombo2, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.numericInput4, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.numericInput1, 0, 3);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(575, 120);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // inputVarCombo1
            // 
            this.inputVarCombo1.AllowMultiVarSelect = true;
            this.inputVarCombo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarCombo1.EditEnabled = true;
            this.inputVarCombo1.InputWidth = 300;
            this.inputVarCombo1.LabelHidden = false;
            this.inputVarCombo1.Location = new System.Drawing.Point(3, 29);
            this.inputVarCombo1.Name = "inputVarCombo1";
            this.inputVarCombo1.Size = new System.Drawing.Size(569, 20);
            this.inputVarCombo1.StringValue = "";
            this.inputVarCombo1.TabIndex = 8;
            this.inputVarCombo1.TagVelnotro = "ADDPAR";
            // 
            // inputVarCombo2
            // 
            this.inputVarCombo2.AllowMultiVarSelect = false;
            this.inputVarCombo2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarCombo2.EditEnabled = true;
            this.inputVarCombo2.InputWidth = 300;
            this.inputVarCombo2.LabelHidden = false;
            this.inputVarCombo2.Location = new System.Drawing.Point(3, 3);
            this.inputVarCombo2.Name = "inputVarCombo2";
            this.inputVarCombo2.Size = new System.Drawing.Size(569, 20);
            this.inputVarCombo2.StringValue = "";
            this.inputVarCombo2.TabIndex = 7;
            this.inputVarCombo2.TagVelnotro = "ROWGRP";
            // 
            // numericInput4
            // 
            this.numericInput4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericInput4.EditEnabled = true;
            this.numericInput4.InputWidth = 61;
            this.numericInput4.LabelHidden = false;
            this.numericInput4.Location = new System.Drawing.Point(3, 55);
            this.numericInput4.MaximumSize = new System.Drawing.Size(1000, 20);
            this.numericInput4.MinimumSize = new System.Drawing.Size(100, 20);
            this.numericInput4.Name = "numericInput4";
            this.numericInput4.Size = new System.Drawing.Size(569, 20);
            this.numericInput4.StringValue = "2";
            this.numericInput4.TabIndex = 6;
            this.numericInput4.TagVelnotro = "BOOTS";
            // 
            // numericInput1
            // 
            this.numericInput1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericInput1.EditEnabled = true;
            this.numericInput1.InputWidth = 61;
            this.numericInput1.LabelHidden = false;
            this.numericInput1.Location = new System.Drawing.Point(3, 81);
            this.numericInput1.MaximumSize = new System.Drawing.Size(1000, 20);
            this.numericInput1.Name = "numericInput1";
            this.numericInput1.Size = new System.Drawing.Size(569, 20);
            this.numericInput1.StringValue = "0";
            this.numericInput1.TabIndex = 9;
            this.numericInput1.TagVelnotro = "CHILDMAXAGE";
            // 
            // InputTabs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "InputTabs";
            this.Size = new System.Drawing.Size(600, 350);
            this.tabControl1.ResumeLayout(false);
            this.tabVariables.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.GB_HHVARS.ResumeLayout(false);
            this.GB_HHVARS.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tabParameters.ResumeLayout(false);
            this.GB_RPLINE.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            this.GB_ADJSIZE.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.GB_PARAMS.ResumeLayout(false);
            this.GB_PARAMS.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
