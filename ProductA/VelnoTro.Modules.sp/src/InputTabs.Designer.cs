using VelnoTro.Controls;
using VelnoTro.Controls.InputControls;
using VelnoTro.Library;
using GridInput;

namespace VelnoTro.Modules.SP {
  partial class InputTabs {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() 
    {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab_Main = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.GB_HHVARS = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.Var_SSTATUS = new VelnoTro.Library.InputVarCombo();
            this.Var_ETHNIC = new VelnoTro.Library.InputVarCombo();
            this.Var_REGION = new VelnoTro.Library.InputVarCombo();
            this.Var_HHID = new VelnoTro.Library.InputVarCombo();
            this.Var_URBAN = new VelnoTro.Library.InputVarCombo();
            this.Var_HHSZ = new VelnoTro.Library.InputVarCombo();
            this.Var_HHWEIGHT = new VelnoTro.Library.InputVarCombo();
            this.Var_CUSTOMHH = new VelnoTro.Library.InputVarComboEditable();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.Var_HEAD = new VelnoTro.Library.InputVarCombo();
            this.Var_AGE = new VelnoTro.Library.InputVarCombo();
            this.Var_GENDER = new VelnoTro.Library.InputVarCombo();
            this.Var_EDUCAT = new VelnoTro.Library.InputVarCombo();
            this.Var_STATUS = new VelnoTro.Library.InputVarCombo();
            this.Var_CUSTOMIND = new VelnoTro.Library.InputVarComboEditable();
            this.tab_Programs = new System.Windows.Forms.TabPage();
            this.ck_pInclude = new VelnoTro.Controls.BinaryInput();
            this.newGridInput1 = new VelnoTro.Controls.InputControls.NewGridInput();
            this.tab_Consum = new System.Windows.Forms.TabPage();
            this.GB_RPLINE = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.Var_PLINE = new VelnoTro.Library.InputVarCombo();
            this.CMBO_RPLINE = new VelnoTro.Controls.ComboboxInput();
            this.RG_PLINETYP = new VelnoTro.Controls.InputControls.UnboxedRadioInput();
            this.NUM_RPLINE = new VelnoTro.Library.TextboxInput();
            this.GB_WELFAGGR = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.RG_PRETRADJ = new VelnoTro.Controls.InputControls.BoxedRadioInput();
            this.GB_NUMQUANT = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.CKB_WRQUANTS = new VelnoTro.Controls.BinaryInput();
            this.RG_NQUANT = new VelnoTro.Controls.InputControls.UnboxedRadioInput();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.Var_TOTCONS = new VelnoTro.Library.InputVarCombo();
            this.Var_WELAGG = new VelnoTro.Library.InputVarCombo();
            this.Var_ADEQ = new VelnoTro.Library.InputVarCombo();
            this.RB_WATYPE = new VelnoTro.Controls.InputControls.UnboxedRadioInput();
            this.tabControl1.SuspendLayout();
            this.tab_Main.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.GB_HHVARS.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tab_Programs.SuspendLayout();
            this.tab_Consum.SuspendLayout();
            this.GB_RPLINE.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.GB_WELFAGGR.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.GB_NUMQUANT.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tabControl1.Controls.Add(this.tab_Main);
            this.tabControl1.Controls.Add(this.tab_Programs);
            this.tabControl1.Controls.Add(this.tab_Consum);
            this.tabControl1.Location = new System.Drawing.Point(3, 275);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(597, 421);
            this.tabControl1.TabIndex = 5;
            this.tabControl1.Tag = "REQ_FILES";
            // 
            // tab_Main
            // 
            this.tab_Main.Controls.Add(this.tableLayoutPanel1);
            this.tab_Main.Location = new System.Drawing.Point(4, 22);
            this.tab_Main.Name = "tab_Main";
            this.tab_Main.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Main.Size = new System.Drawing.Size(589, 395);
            this.tab_Main.TabIndex = 0;
            this.tab_Main.Tag = "PAGE_MAIN";
            this.tab_Main.Text = "Main";
            this.tab_Main.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.GB_HHVARS, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 141F));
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
            this.GB_HHVARS.Size = new System.Drawing.Size(577, 135);
            this.GB_HHVARS.TabIndex = 1;
            this.GB_HHVARS.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.Var_SSTATUS, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.Var_ETHNIC, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.Var_REGION, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.Var_HHID, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.Var_URBAN, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.Var_HHSZ, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.Var_HHWEIGHT, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.Var_CUSTOMHH, 1, 3);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(571, 116);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // Var_SSTATUS
            // 
            this.Var_SSTATUS.AllowMultiVarSelect = false;
            this.Var_SSTATUS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_SSTATUS.EditEnabled = true;
            this.Var_SSTATUS.InputWidth = 120;
            this.Var_SSTATUS.LabelHidden = false;
            this.Var_SSTATUS.Location = new System.Drawing.Point(288, 61);
            this.Var_SSTATUS.Name = "Var_SSTATUS";
            this.Var_SSTATUS.Size = new System.Drawing.Size(280, 23);
            this.Var_SSTATUS.StringValue = "";
            this.Var_SSTATUS.TabIndex = 2;
            this.Var_SSTATUS.TagVelnotro = "SSTATUS";
            // 
            // Var_ETHNIC
            // 
            this.Var_ETHNIC.AllowMultiVarSelect = false;
            this.Var_ETHNIC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_ETHNIC.EditEnabled = true;
            this.Var_ETHNIC.InputWidth = 120;
            this.Var_ETHNIC.LabelHidden = false;
            this.Var_ETHNIC.Location = new System.Drawing.Point(288, 32);
            this.Var_ETHNIC.Name = "Var_ETHNIC";
            this.Var_ETHNIC.Size = new System.Drawing.Size(280, 23);
            this.Var_ETHNIC.StringValue = "";
            this.Var_ETHNIC.TabIndex = 1;
            this.Var_ETHNIC.TagVelnotro = "ETHNIC";
            // 
            // Var_REGION
            // 
            this.Var_REGION.AllowMultiVarSelect = false;
            this.Var_REGION.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_REGION.EditEnabled = true;
            this.Var_REGION.InputWidth = 120;
            this.Var_REGION.LabelHidden = false;
            this.Var_REGION.Location = new System.Drawing.Point(288, 3);
            this.Var_REGION.Name = "Var_REGION";
            this.Var_REGION.Size = new System.Drawing.Size(280, 23);
            this.Var_REGION.StringValue = "";
            this.Var_REGION.TabIndex = 0;
            this.Var_REGION.TagVelnotro = "REGION";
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
            this.Var_HHID.Size = new System.Drawing.Size(279, 23);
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
            this.Var_URBAN.Size = new System.Drawing.Size(279, 23);
            this.Var_URBAN.StringValue = "";
            this.Var_URBAN.TabIndex = 1;
            this.Var_URBAN.TagVelnotro = "URBAN";
            // 
            // Var_HHSZ
            // 
            this.Var_HHSZ.AllowMultiVarSelect = false;
            this.Var_HHSZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_HHSZ.EditEnabled = true;
            this.Var_HHSZ.InputWidth = 120;
            this.Var_HHSZ.LabelHidden = false;
            this.Var_HHSZ.Location = new System.Drawing.Point(3, 61);
            this.Var_HHSZ.Name = "Var_HHSZ";
            this.Var_HHSZ.Size = new System.Drawing.Size(279, 23);
            this.Var_HHSZ.StringValue = "";
            this.Var_HHSZ.TabIndex = 2;
            this.Var_HHSZ.TagVelnotro = "HHSZ";
            // 
            // Var_HHWEIGHT
            // 
            this.Var_HHWEIGHT.AllowMultiVarSelect = false;
            this.Var_HHWEIGHT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_HHWEIGHT.EditEnabled = true;
            this.Var_HHWEIGHT.InputWidth = 120;
            this.Var_HHWEIGHT.LabelHidden = false;
            this.Var_HHWEIGHT.Location = new System.Drawing.Point(3, 90);
            this.Var_HHWEIGHT.Name = "Var_HHWEIGHT";
            this.Var_HHWEIGHT.Size = new System.Drawing.Size(279, 23);
            this.Var_HHWEIGHT.StringValue = "";
            this.Var_HHWEIGHT.TabIndex = 4;
            this.Var_HHWEIGHT.TagVelnotro = "HHWEIGHT";
            // 
            // Var_CUSTOMHH
            // 
            this.Var_CUSTOMHH.AllowMultiVarSelect = false;
            this.Var_CUSTOMHH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_CUSTOMHH.EditEnabled = true;
            this.Var_CUSTOMHH.InputWidth = 120;
            this.Var_CUSTOMHH.LabelHidden = false;
            this.Var_CUSTOMHH.LabelTag = "CHHLBL";
            this.Var_CUSTOMHH.Location = new System.Drawing.Point(288, 90);
            this.Var_CUSTOMHH.Name = "Var_CUSTOMHH";
            this.Var_CUSTOMHH.Size = new System.Drawing.Size(280, 23);
            this.Var_CUSTOMHH.StringValue = "";
            this.Var_CUSTOMHH.TabIndex = 5;
            this.Var_CUSTOMHH.TagVelnotro = "CUSTOMHH";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.tableLayoutPanel7);
            this.groupBox1.Location = new System.Drawing.Point(3, 144);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(577, 106);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.Controls.Add(this.Var_HEAD, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.Var_AGE, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.Var_GENDER, 0, 2);
            this.tableLayoutPanel7.Controls.Add(this.Var_EDUCAT, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.Var_STATUS, 1, 1);
            this.tableLayoutPanel7.Controls.Add(this.Var_CUSTOMIND, 1, 2);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 3;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(571, 87);
            this.tableLayoutPanel7.TabIndex = 0;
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
            this.Var_HEAD.Size = new System.Drawing.Size(279, 23);
            this.Var_HEAD.StringValue = "";
            this.Var_HEAD.TabIndex = 0;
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
            this.Var_AGE.Size = new System.Drawing.Size(279, 23);
            this.Var_AGE.StringValue = "";
            this.Var_AGE.TabIndex = 1;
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
            this.Var_GENDER.Size = new System.Drawing.Size(279, 23);
            this.Var_GENDER.StringValue = "";
            this.Var_GENDER.TabIndex = 2;
            this.Var_GENDER.TagVelnotro = "GENDER";
            // 
            // Var_EDUCAT
            // 
            this.Var_EDUCAT.AllowMultiVarSelect = false;
            this.Var_EDUCAT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_EDUCAT.EditEnabled = true;
            this.Var_EDUCAT.InputWidth = 120;
            this.Var_EDUCAT.LabelHidden = false;
            this.Var_EDUCAT.Location = new System.Drawing.Point(288, 3);
            this.Var_EDUCAT.Name = "Var_EDUCAT";
            this.Var_EDUCAT.Size = new System.Drawing.Size(280, 23);
            this.Var_EDUCAT.StringValue = "";
            this.Var_EDUCAT.TabIndex = 3;
            this.Var_EDUCAT.TagVelnotro = "EDUCAT";
            // 
            // Var_STATUS
            // 
            this.Var_STATUS.AllowMultiVarSelect = false;
            this.Var_STATUS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_STATUS.EditEnabled = true;
            this.Var_STATUS.InputWidth = 120;
            this.Var_STATUS.LabelHidden = false;
            this.Var_STATUS.Location = new System.Drawing.Point(288, 32);
            this.Var_STATUS.Name = "Var_STATUS";
            this.Var_STATUS.Size = new System.Drawing.Size(280, 23);
            this.Var_STATUS.StringValue = "";
            this.Var_STATUS.TabIndex = 4;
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
            this.Var_CUSTOMIND.Location = new System.Drawing.Point(288, 61);
            this.Var_CUSTOMIND.Name = "Var_CUSTOMIND";
            this.Var_CUSTOMIND.Size = new System.Drawing.Size(280, 23);
            this.Var_CUSTOMIND.StringValue = "";
            this.Var_CUSTOMIND.TabIndex = 5;
            this.Var_CUSTOMIND.TagVelnotro = "CUSTOMIND";
            // 
            // tab_Programs
            // 
            this.tab_Programs.Controls.Add(this.ck_pInclude);
            this.tab_Programs.Controls.Add(this.newGridInput1);
            this.tab_Programs.Location = new System.Drawing.Point(4, 22);
            this.tab_Programs.Name = "tab_Programs";
            this.tab_Programs.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Programs.Size = new System.Drawing.Size(589, 395);
            this.tab_Programs.TabIndex = 1;
            this.tab_Programs.Tag = "PAGE_PROGRAMS";
            this.tab_Programs.Text = "Programs";
            this.tab_Programs.UseVisualStyleBackColor = true;
            // 
            // ck_pInclude
            // 
            this.ck_pInclude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ck_pInclude.EditEnabled = true;
            this.ck_pInclude.InputWidth = 15;
            this.ck_pInclude.LabelHidden = false;
            this.ck_pInclude.Location = new System.Drawing.Point(3, 366);
            this.ck_pInclude.MaximumSize = new System.Drawing.Size(1000, 23);
            this.ck_pInclude.Name = "ck_pInclude";
            this.ck_pInclude.Size = new System.Drawing.Size(583, 23);
            this.ck_pInclude.StringValue = "0";
            this.ck_pInclude.TabIndex = 19;
            this.ck_pInclude.Tag = "PINCLUDE";
            this.ck_pInclude.TagVelnotro = "PINCLUDE";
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
            this.newGridInput1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.newGridInput1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.newGridInput1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.newGridInput1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.newGridInput1.CurrentActiveCellColor = System.Drawing.SystemColors.Highlight;
            this.newGridInput1.CurrentActiveCellTextColor = System.Drawing.SystemColors.HighlightText;
            this.newGridInput1.CurrentActiveLineColor = System.Drawing.SystemColors.Window;
            this.newGridInput1.CurrentActiveLineTextColor = System.Drawing.SystemColors.ControlText;
            this.newGridInput1.CurrentBackgroundColor = System.Drawing.SystemColors.Window;
            this.newGridInput1.GridTitleVisible = false;
            this.newGridInput1.InputWidth = 583;
            this.newGridInput1.IsRequired = false;
            this.newGridInput1.Location = new System.Drawing.Point(3, 3);
            this.newGridInput1.MaxRowCount = 0;
            this.newGridInput1.Name = "newGridInput1";
            this.newGridInput1.Size = new System.Drawing.Size(583, 357);
            this.newGridInput1.TabIndex = 18;
            this.newGridInput1.Tag = "";
            this.newGridInput1.GridValuesChanged += new System.EventHandler<GridInput.GridValueChangedArgs>(this.NewGridInput1GridValuesChanged);
            // 
            // tab_Consum
            // 
            this.tab_Consum.Controls.Add(this.GB_RPLINE);
            this.tab_Consum.Controls.Add(this.GB_WELFAGGR);
            this.tab_Consum.Location = new System.Drawing.Point(4, 22);
            this.tab_Consum.Name = "tab_Consum";
            this.tab_Consum.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Consum.Size = new System.Drawing.Size(589, 395);
            this.tab_Consum.TabIndex = 2;
            this.tab_Consum.Text = "Consumption";
            this.tab_Consum.UseVisualStyleBackColor = true;
            // 
            // GB_RPLINE
            // 
            this.GB_RPLINE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GB_RPLINE.Controls.Add(this.tableLayoutPanel9);
            this.GB_RPLINE.Location = new System.Drawing.Point(6, 223);
            this.GB_RPLINE.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.GB_RPLINE.Name = "GB_RPLINE";
            this.GB_RPLINE.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.GB_RPLINE.Size = new System.Drawing.Size(577, 75);
            this.GB_RPLINE.TabIndex = 16;
            this.GB_RPLINE.TabStop = false;
            this.GB_RPLINE.Tag = "GB_PLINETYP";
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.ColumnCount = 3;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel9.Controls.Add(this.Var_PLINE, 1, 0);
            this.tableLayoutPanel9.Controls.Add(this.CMBO_RPLINE, 1, 1);
            this.tableLayoutPanel9.Controls.Add(this.RG_PLINETYP, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.NUM_RPLINE, 2, 1);
            this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel9.Location = new System.Drawing.Point(3, 13);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 2;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel9.Size = new System.Drawing.Size(571, 59);
            this.tableLayoutPanel9.TabIndex = 0;
            // 
            // Var_PLINE
            // 
            this.Var_PLINE.AllowMultiVarSelect = true;
            this.tableLayoutPanel9.SetColumnSpan(this.Var_PLINE, 2);
            this.Var_PLINE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_PLINE.EditEnabled = true;
            this.Var_PLINE.InputWidth = 120;
            this.Var_PLINE.LabelHidden = true;
            this.Var_PLINE.Location = new System.Drawing.Point(193, 3);
            this.Var_PLINE.Name = "Var_PLINE";
            this.Var_PLINE.Size = new System.Drawing.Size(375, 21);
            this.Var_PLINE.StringValue = "";
            this.Var_PLINE.TabIndex = 4;
            this.Var_PLINE.TagVelnotro = "PLINE";
            // 
            // CMBO_RPLINE
            // 
            this.CMBO_RPLINE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CMBO_RPLINE.EditEnabled = true;
            this.CMBO_RPLINE.InputWidth = 100;
            this.CMBO_RPLINE.LabelHidden = false;
            this.CMBO_RPLINE.Location = new System.Drawing.Point(193, 30);
            this.CMBO_RPLINE.Name = "CMBO_RPLINE";
            this.CMBO_RPLINE.Size = new System.Drawing.Size(184, 26);
            this.CMBO_RPLINE.StringValue = "MEAN";
            this.CMBO_RPLINE.TabIndex = 4;
            this.CMBO_RPLINE.TagVelnotro = "CMBO_RPLINE";
            // 
            // RG_PLINETYP
            // 
            this.RG_PLINETYP.ButtonsFlow = System.Windows.Forms.FlowDirection.TopDown;
            this.RG_PLINETYP.ControlWidth = 170;
            this.RG_PLINETYP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RG_PLINETYP.EditEnabled = true;
            this.RG_PLINETYP.Location = new System.Drawing.Point(3, 3);
            this.RG_PLINETYP.Name = "RG_PLINETYP";
            this.tableLayoutPanel9.SetRowSpan(this.RG_PLINETYP, 2);
            this.RG_PLINETYP.Size = new System.Drawing.Size(184, 53);
            this.RG_PLINETYP.StringValue = "ABS";
            this.RG_PLINETYP.TabIndex = 7;
            this.RG_PLINETYP.TagVelnotro = "RG_PLINETYP";
            this.RG_PLINETYP.InputTextChanged += new System.EventHandler(this.UnboxedRadioInput1InputTextChanged);
            // 
            // NUM_RPLINE
            // 
            this.NUM_RPLINE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NUM_RPLINE.EditEnabled = true;
            this.NUM_RPLINE.InputWidth = 100;
            this.NUM_RPLINE.LabelHidden = false;
            this.NUM_RPLINE.Location = new System.Drawing.Point(383, 30);
            this.NUM_RPLINE.MaximumSize = new System.Drawing.Size(1000, 20);
            this.NUM_RPLINE.Name = "NUM_RPLINE";
            this.NUM_RPLINE.Size = new System.Drawing.Size(185, 20);
            this.NUM_RPLINE.StringValue = "";
            this.NUM_RPLINE.TabIndex = 8;
            this.NUM_RPLINE.TagVelnotro = "NUM_RPLINE";
            // 
            // GB_WELFAGGR
            // 
            this.GB_WELFAGGR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GB_WELFAGGR.Controls.Add(this.tableLayoutPanel4);
            this.GB_WELFAGGR.Location = new System.Drawing.Point(6, 6);
            this.GB_WELFAGGR.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.GB_WELFAGGR.Name = "GB_WELFAGGR";
            this.GB_WELFAGGR.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.GB_WELFAGGR.Size = new System.Drawing.Size(577, 214);
            this.GB_WELFAGGR.TabIndex = 15;
            this.GB_WELFAGGR.TabStop = false;
            this.GB_WELFAGGR.Tag = "GB_WELFAGGR";
            this.GB_WELFAGGR.Text = "GB_WELFAGGR";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.RG_PRETRADJ, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.GB_NUMQUANT, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 13);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60.31746F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 39.68254F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(571, 198);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // RG_PRETRADJ
            // 
            this.RG_PRETRADJ.AutoSize = true;
            this.RG_PRETRADJ.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RG_PRETRADJ.ButtonsFlow = System.Windows.Forms.FlowDirection.TopDown;
            this.RG_PRETRADJ.ControlWidth = 280;
            this.RG_PRETRADJ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RG_PRETRADJ.EditEnabled = true;
            this.RG_PRETRADJ.Location = new System.Drawing.Point(288, 0);
            this.RG_PRETRADJ.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.RG_PRETRADJ.Name = "RG_PRETRADJ";
            this.RG_PRETRADJ.Size = new System.Drawing.Size(280, 116);
            this.RG_PRETRADJ.StringValue = "ADJW0";
            this.RG_PRETRADJ.TabIndex = 36;
            this.RG_PRETRADJ.TagVelnotro = "PRETRADJ";
            // 
            // GB_NUMQUANT
            // 
            this.GB_NUMQUANT.Controls.Add(this.tableLayoutPanel6);
            this.GB_NUMQUANT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GB_NUMQUANT.Location = new System.Drawing.Point(288, 122);
            this.GB_NUMQUANT.Name = "GB_NUMQUANT";
            this.GB_NUMQUANT.Size = new System.Drawing.Size(280, 73);
            this.GB_NUMQUANT.TabIndex = 1;
            this.GB_NUMQUANT.TabStop = false;
            this.GB_NUMQUANT.Tag = "GB_NUMQUANT";
            this.GB_NUMQUANT.Text = "GB_NUMQUANT";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Controls.Add(this.CKB_WRQUANTS, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.RG_NQUANT, 0, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 53.33333F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 46.66667F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(274, 54);
            this.tableLayoutPanel6.TabIndex = 1;
            // 
            // CKB_WRQUANTS
            // 
            this.CKB_WRQUANTS.EditEnabled = true;
            this.CKB_WRQUANTS.InputWidth = 15;
            this.CKB_WRQUANTS.LabelHidden = false;
            this.CKB_WRQUANTS.Location = new System.Drawing.Point(3, 31);
            this.CKB_WRQUANTS.MaximumSize = new System.Drawing.Size(1000, 20);
            this.CKB_WRQUANTS.MinimumSize = new System.Drawing.Size(100, 20);
            this.CKB_WRQUANTS.Name = "CKB_WRQUANTS";
            this.CKB_WRQUANTS.Size = new System.Drawing.Size(261, 20);
            this.CKB_WRQUANTS.StringValue = "0";
            this.CKB_WRQUANTS.TabIndex = 0;
            this.CKB_WRQUANTS.TagVelnotro = "WRQUANTS";
            // 
            // RG_NQUANT
            // 
            this.RG_NQUANT.ButtonsFlow = System.Windows.Forms.FlowDirection.LeftToRight;
            this.RG_NQUANT.ControlWidth = 135;
            this.RG_NQUANT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RG_NQUANT.EditEnabled = true;
            this.RG_NQUANT.Location = new System.Drawing.Point(3, 3);
            this.RG_NQUANT.Name = "RG_NQUANT";
            this.RG_NQUANT.Size = new System.Drawing.Size(268, 22);
            this.RG_NQUANT.StringValue = "QUANT";
            this.RG_NQUANT.TabIndex = 1;
            this.RG_NQUANT.TagVelnotro = "RG_NQUANT";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel5);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.tableLayoutPanel4.SetRowSpan(this.panel1, 2);
            this.panel1.Size = new System.Drawing.Size(279, 192);
            this.panel1.TabIndex = 2;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.Var_TOTCONS, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.Var_WELAGG, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.Var_ADEQ, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.RB_WATYPE, 0, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 4;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.Size = new System.Drawing.Size(279, 192);
            this.tableLayoutPanel5.TabIndex = 3;
            // 
            // Var_TOTCONS
            // 
            this.Var_TOTCONS.AllowMultiVarSelect = false;
            this.Var_TOTCONS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_TOTCONS.EditEnabled = true;
            this.Var_TOTCONS.InputWidth = 120;
            this.Var_TOTCONS.LabelHidden = false;
            this.Var_TOTCONS.Location = new System.Drawing.Point(3, 35);
            this.Var_TOTCONS.Name = "Var_TOTCONS";
            this.Var_TOTCONS.Size = new System.Drawing.Size(273, 24);
            this.Var_TOTCONS.StringValue = "";
            this.Var_TOTCONS.TabIndex = 0;
            this.Var_TOTCONS.TagVelnotro = "TOTCONS";
            this.Var_TOTCONS.InputTextChanged += new System.EventHandler(this.VarTotconsInputTextChanged1);
            // 
            // Var_WELAGG
            // 
            this.Var_WELAGG.AllowMultiVarSelect = false;
            this.Var_WELAGG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_WELAGG.EditEnabled = true;
            this.Var_WELAGG.InputWidth = 120;
            this.Var_WELAGG.LabelHidden = false;
            this.Var_WELAGG.Location = new System.Drawing.Point(3, 115);
            this.Var_WELAGG.Name = "Var_WELAGG";
            this.Var_WELAGG.Size = new System.Drawing.Size(273, 74);
            this.Var_WELAGG.StringValue = "";
            this.Var_WELAGG.TabIndex = 2;
            this.Var_WELAGG.TagVelnotro = "WELAGG";
            this.Var_WELAGG.InputTextChanged += new System.EventHandler(this.VarWelaggInputTextChanged);
            // 
            // Var_ADEQ
            // 
            this.Var_ADEQ.AllowMultiVarSelect = false;
            this.Var_ADEQ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_ADEQ.EditEnabled = true;
            this.Var_ADEQ.InputWidth = 120;
            this.Var_ADEQ.LabelHidden = false;
            this.Var_ADEQ.Location = new System.Drawing.Point(3, 65);
            this.Var_ADEQ.Name = "Var_ADEQ";
            this.Var_ADEQ.Size = new System.Drawing.Size(273, 44);
            this.Var_ADEQ.StringValue = "";
            this.Var_ADEQ.TabIndex = 1;
            this.Var_ADEQ.TagVelnotro = "ADEQ";
            // 
            // RB_WATYPE
            // 
            this.RB_WATYPE.ButtonsFlow = System.Windows.Forms.FlowDirection.LeftToRight;
            this.RB_WATYPE.ControlWidth = 135;
            this.RB_WATYPE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RB_WATYPE.EditEnabled = true;
            this.RB_WATYPE.Location = new System.Drawing.Point(3, 3);
            this.RB_WATYPE.Name = "RB_WATYPE";
            this.RB_WATYPE.Size = new System.Drawing.Size(273, 26);
            this.RB_WATYPE.StringValue = "MONWA";
            this.RB_WATYPE.TabIndex = 3;
            this.RB_WATYPE.TagVelnotro = "WATYPE";
            this.RB_WATYPE.InputTextChanged += new System.EventHandler(this.RbWatypeInputTextChanged);
            // 
            // InputTabs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.tabControl1);
            this.Name = "InputTabs";
            this.Size = new System.Drawing.Size(1308, 722);
            this.tabControl1.ResumeLayout(false);
            this.tab_Main.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.GB_HHVARS.ResumeLayout(false);
            this.GB_HHVARS.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tab_Programs.ResumeLayout(false);
            this.tab_Consum.ResumeLayout(false);
            this.GB_RPLINE.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            this.GB_WELFAGGR.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.GB_NUMQUANT.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.ResumeLayout(false);

    }

    #endregion
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tab_Main;
    private System.Windows.Forms.TabPage tab_Programs;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.GroupBox GB_HHVARS;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private InputVarCombo Var_HHID;
    private InputVarCombo Var_URBAN;
    private InputVarCombo Var_HHSZ;
    private InputVarCombo Var_REGION;
    private InputVarCombo Var_ETHNIC;
    private InputVarCombo Var_SSTATUS;
    private NewGridInput newGridInput1;
    private InputVarCombo Var_HHWEIGHT;
    private System.Windows.Forms.TabPage tab_Consum;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
    private InputVarCombo Var_HEAD;
    private InputVarCombo Var_AGE;
    private InputVarCombo Var_GENDER;
    private InputVarCombo Var_EDUCAT;
    private InputVarCombo Var_STATUS;
    private InputVarComboEditable Var_CUSTOMIND;
    private System.Windows.Forms.GroupBox GB_WELFAGGR;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
    private BoxedRadioInput RG_PRETRADJ;
    private System.Windows.Forms.GroupBox GB_NUMQUANT;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
    private BinaryInput CKB_WRQUANTS;
    private UnboxedRadioInput RG_NQUANT;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
    private InputVarCombo Var_TOTCONS;
    private InputVarCombo Var_WELAGG;
    private InputVarCombo Var_ADEQ;
    private UnboxedRadioInput RB_WATYPE;
    private System.Windows.Forms.GroupBox GB_RPLINE;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
    private InputVarCombo Var_PLINE;
    private ComboboxInput CMBO_RPLINE;
    private UnboxedRadioInput RG_PLINETYP;
    private TextboxInput NUM_RPLINE;
    private InputVarComboEditable Var_CUSTOMHH;
    private BinaryInput ck_pInclude;
  }
}
