using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Controls;
using VelnoTro.Library;

namespace VelnoTro.Modules.Edu
{
    partial class EduInputTabs
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tabControl1 = new TabControl();
            tabMain = new TabPage();
            layoutPanelMain = new TableLayoutPanel();
            gbMainVars = new GroupBox();
            layoutPanelMainVars = new TableLayoutPanel();
            var_HHID = new InputVarCombo();
            var_URBAN = new InputVarCombo();
            var_WA = new InputVarCombo();
            var_INTMONTH = new InputVarCombo();
            var_PRSNTM = new InputVarCombo();
            var_HEAD = new InputVarCombo();
            var_ETHNIC1 = new InputVarCombo();
            var_GENDER = new InputVarCombo();
            var_AGE = new InputVarCombo();
            inputVarCombo7 = new InputVarCombo();
            gbAnnualHHExpenditures = new GroupBox();
            var_ANNUAL_SPEND = new InputVarCombo();
            gbEducationalExpenditures = new GroupBox();
            layoutPanelExpiditional = new TableLayoutPanel();
            var_EXP_FEES1 = new InputVarCombo();
            var_EXP_BOOKS1 = new InputVarCombo();
            var_EXP_TRANSP1 = new InputVarCombo();
            var_EXP_FOOD1 = new InputVarCombo();
            var_EXP_UNIF1 = new InputVarCombo();
            var_EXP_CONTRIB1 = new InputVarCombo();
            var_EXP_OTHER1 = new InputVarCombo();
            Var_HHWEIGHT = new InputVarCombo();
            btnDefaultDHSVarNames = new Button();
            tabEducation = new TabPage();
            layouttableEducation = new TableLayoutPanel();
            gbPreviousSchoolYear = new GroupBox();
            layoutPanelCurrentSchoolYear = new TableLayoutPanel();
            var_PRMRY_L = new InputVarCombo();
            var_SCNDRY_L = new InputVarCombo();
            var_PSTSCNDRY_L = new InputVarCombo();
            var_GRADE_L = new InputVarCombo();
            gbCurrentSchoolYear = new GroupBox();
            layoutPanelPrevSchoolYear = new TableLayoutPanel();
            var_PRMRY = new InputVarCombo();
            var_SCNDRY = new InputVarCombo();
            var_PSTSCNDRY = new InputVarCombo();
            var_GRADE = new InputVarCombo();
            inputVarCombo8 = new InputVarCombo();
            gbEducationSystem = new GroupBox();
            layoutPanelEducationalSystem = new TableLayoutPanel();
            stageingAge = new NumericInput();
            primarySchoolDuration = new NumericInput();
            secondarySchoolDuration = new NumericInput();
            postSecMaxAge = new NumericInput();
            monthOfStartOfSchoolYear = new NumericInput();
            gbCompletedEducation = new GroupBox();
            layoutPanelCompletedEducation = new TableLayoutPanel();
            var_GRADE_C = new InputVarCombo();
            var_EVERSCH = new InputVarCombo();
            var_PRMRY_C = new InputVarCombo();
            var_SCNDRY_C = new InputVarCombo();
            var_PSTSCNDRY_C = new InputVarCombo();
            tabLM = new TabPage();
            gbLM = new GroupBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            inputVarCombo1 = new InputVarCombo();
            inputVarCombo2 = new InputVarCombo();
            inputVarCombo3 = new InputVarCombo();
            inputVarCombo4 = new InputVarCombo();
            inputVarCombo5 = new InputVarCombo();
            inputVarCombo6 = new InputVarCombo();
            tabControl1.SuspendLayout();
            tabMain.SuspendLayout();
            layoutPanelMain.SuspendLayout();
            gbMainVars.SuspendLayout();
            layoutPanelMainVars.SuspendLayout();
            gbAnnualHHExpenditures.SuspendLayout();
            gbEducationalExpenditures.SuspendLayout();
            layoutPanelExpiditional.SuspendLayout();
            tabEducation.SuspendLayout();
            layouttableEducation.SuspendLayout();
            gbPreviousSchoolYear.SuspendLayout();
            layoutPanelCurrentSchoolYear.SuspendLayout();
            gbCurrentSchoolYear.SuspendLayout();
            layoutPanelPrevSchoolYear.SuspendLayout();
            gbEducationSystem.SuspendLayout();
            layoutPanelEducationalSystem.SuspendLayout();
            gbCompletedEducation.SuspendLayout();
            layoutPanelCompletedEducation.SuspendLayout();
            tabLM.SuspendLayout();
            gbLM.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabMain);
            tabControl1.Controls.Add(tabEducation);
            tabControl1.Controls.Add(tabLM);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(600, 350);
            tabControl1.TabIndex = 0;
            tabControl1.Tag = "REQ_FILES";
            // 
            // tabMain
            // 
            tabMain.Controls.Add(layoutPanelMain);
            tabMain.Location = new Point(4, 22);
            tabMain.Name = "tabMain";
            tabMain.Padding = new Padding(3);
            tabMain.Size = new Size(592, 324);
            tabMain.TabIndex = 0;
            tabMain.Tag = "PAGE_MAIN";
            tabMain.Text = "Main";
            tabMain.UseVisualStyleBackColor = true;
            // 
            // layoutPanelMain
            // 
            layoutPanelMain.ColumnCount = 2;
            layoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layoutPanelMain.Controls.Add(gbMainVars, 0, 0);
            layoutPanelMain.Controls.Add(gbAnnualHHExpenditures, 1, 0);
            layoutPanelMain.Controls.Add(Var_HHWEIGHT, 0, 2);
            layoutPanelMain.Controls.Add(btnDefaultDHSVarNames, 1, 1);
            layoutPanelMain.Location = new Point(3, 5);
            layoutPanelMain.Name = "layoutPanelMain";
            layoutPanelMain.RowCount = 3;
            layoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            layoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 17F));
            layoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            layoutPanelMain.Size = new Size(584, 323);
            layoutPanelMain.TabIndex = 19;
            // 
            // gbMainVars
            // 
            gbMainVars.Controls.Add(layoutPanelMainVars);
            gbMainVars.Location = new Point(3, 3);
            gbMainVars.Name = "gbMainVars";
            layoutPanelMain.SetRowSpan(gbMainVars, 2);
            gbMainVars.Size = new Size(286, 281);
            gbMainVars.TabIndex = 0;
            gbMainVars.TabStop = false;
            gbMainVars.Tag = "GB_MAINVARS";
            gbMainVars.Text = "Main variables";
            // 
            // layoutPanelMainVars
            // 
            layoutPanelMainVars.AutoSize = true;
            layoutPanelMainVars.ColumnCount = 1;
            layoutPanelMainVars.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutPanelMainVars.Controls.Add(var_HHID, 0, 0);
            layoutPanelMainVars.Controls.Add(var_URBAN, 0, 1);
            layoutPanelMainVars.Controls.Add(var_WA, 0, 2);
            layoutPanelMainVars.Controls.Add(var_INTMONTH, 0, 3);
            layoutPanelMainVars.Controls.Add(var_PRSNTM, 0, 4);
            layoutPanelMainVars.Controls.Add(var_HEAD, 0, 5);
            layoutPanelMainVars.Controls.Add(var_ETHNIC1, 0, 9);
            layoutPanelMainVars.Controls.Add(var_GENDER, 0, 8);
            layoutPanelMainVars.Controls.Add(var_AGE, 0, 7);
            layoutPanelMainVars.Controls.Add(inputVarCombo7, 0, 6);
            layoutPanelMainVars.Dock = DockStyle.Fill;
            layoutPanelMainVars.Location = new Point(3, 16);
            layoutPanelMainVars.Name = "layoutPanelMainVars";
            layoutPanelMainVars.RowCount = 10;
            layoutPanelMainVars.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelMainVars.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelMainVars.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelMainVars.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelMainVars.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelMainVars.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelMainVars.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelMainVars.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelMainVars.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelMainVars.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            layoutPanelMainVars.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelMainVars.Size = new Size(280, 262);
            layoutPanelMainVars.TabIndex = 41;
            // 
            // var_HHID
            // 
            var_HHID.AllowMultiVarSelect = false;
            var_HHID.Dock = DockStyle.Fill;
            var_HHID.EditEnabled = true;
            var_HHID.InputWidth = 120;
            var_HHID.LabelHidden = false;
            var_HHID.Location = new Point(4, 2);
            var_HHID.Margin = new Padding(4, 2, 4, 2);
            var_HHID.Name = "var_HHID";
            var_HHID.Size = new Size(272, 22);
            var_HHID.StringValue = "";
            var_HHID.TabIndex = 0;
            var_HHID.TagVelnotro = "HHID";
            // 
            // var_URBAN
            // 
            var_URBAN.AllowMultiVarSelect = false;
            var_URBAN.Dock = DockStyle.Fill;
            var_URBAN.EditEnabled = true;
            var_URBAN.InputWidth = 120;
            var_URBAN.LabelHidden = false;
            var_URBAN.Location = new Point(4, 28);
            var_URBAN.Margin = new Padding(4, 2, 4, 2);
            var_URBAN.Name = "var_URBAN";
            var_URBAN.Size = new Size(272, 22);
            var_URBAN.StringValue = "";
            var_URBAN.TabIndex = 1;
            var_URBAN.TagVelnotro = "URBAN";
            // 
            // var_WA
            // 
            var_WA.AllowMultiVarSelect = false;
            var_WA.Dock = DockStyle.Fill;
            var_WA.EditEnabled = true;
            var_WA.InputWidth = 120;
            var_WA.LabelHidden = false;
            var_WA.Location = new Point(4, 54);
            var_WA.Margin = new Padding(4, 2, 4, 2);
            var_WA.Name = "var_WA";
            var_WA.Size = new Size(272, 22);
            var_WA.StringValue = "";
            var_WA.TabIndex = 2;
            var_WA.TagVelnotro = "WA";
            // 
            // var_INTMONTH
            // 
            var_INTMONTH.AllowMultiVarSelect = false;
            var_INTMONTH.Dock = DockStyle.Fill;
            var_INTMONTH.EditEnabled = true;
            var_INTMONTH.InputWidth = 120;
            var_INTMONTH.LabelHidden = false;
            var_INTMONTH.Location = new Point(4, 80);
            var_INTMONTH.Margin = new Padding(4, 2, 4, 2);
            var_INTMONTH.Name = "var_INTMONTH";
            var_INTMONTH.Size = new Size(272, 22);
            var_INTMONTH.StringValue = "";
            var_INTMONTH.TabIndex = 3;
            var_INTMONTH.TagVelnotro = "INTMONTH";
            // 
            // var_PRSNTM
            // 
            var_PRSNTM.AllowMultiVarSelect = false;
            var_PRSNTM.Dock = DockStyle.Fill;
            var_PRSNTM.EditEnabled = true;
            var_PRSNTM.InputWidth = 120;
            var_PRSNTM.LabelHidden = false;
            var_PRSNTM.Location = new Point(4, 106);
            var_PRSNTM.Margin = new Padding(4, 2, 4, 2);
            var_PRSNTM.Name = "var_PRSNTM";
            var_PRSNTM.Size = new Size(272, 22);
            var_PRSNTM.StringValue = "";
            var_PRSNTM.TabIndex = 4;
            var_PRSNTM.TagVelnotro = "PRSNTM";
            // 
            // var_HEAD
            // 
            var_HEAD.AllowMultiVarSelect = false;
            var_HEAD.Dock = DockStyle.Fill;
            var_HEAD.EditEnabled = true;
            var_HEAD.InputWidth = 120;
            var_HEAD.LabelHidden = false;
            var_HEAD.Location = new Point(4, 132);
            var_HEAD.Margin = new Padding(4, 2, 4, 2);
            var_HEAD.Name = "var_HEAD";
            var_HEAD.Size = new Size(272, 22);
            var_HEAD.StringValue = "";
            var_HEAD.TabIndex = 5;
            var_HEAD.TagVelnotro = "HEAD";
            // 
            // var_ETHNIC1
            // 
            var_ETHNIC1.AllowMultiVarSelect = false;
            var_ETHNIC1.Dock = DockStyle.Fill;
            var_ETHNIC1.EditEnabled = true;
            var_ETHNIC1.InputWidth = 120;
            var_ETHNIC1.LabelHidden = false;
            var_ETHNIC1.Location = new Point(4, 236);
            var_ETHNIC1.Margin = new Padding(4, 2, 4, 2);
            var_ETHNIC1.Name = "var_ETHNIC1";
            var_ETHNIC1.Size = new Size(272, 24);
            var_ETHNIC1.StringValue = "";
            var_ETHNIC1.TabIndex = 7;
            var_ETHNIC1.TagVelnotro = "ETHNIC";
            // 
            // var_GENDER
            // 
            var_GENDER.AllowMultiVarSelect = false;
            var_GENDER.Dock = DockStyle.Fill;
            var_GENDER.EditEnabled = true;
            var_GENDER.InputWidth = 120;
            var_GENDER.LabelHidden = false;
            var_GENDER.Location = new Point(4, 210);
            var_GENDER.Margin = new Padding(4, 2, 4, 2);
            var_GENDER.Name = "var_GENDER";
            var_GENDER.Size = new Size(272, 22);
            var_GENDER.StringValue = "";
            var_GENDER.TabIndex = 6;
            var_GENDER.TagVelnotro = "GENDER";
            // 
            // var_AGE
            // 
            var_AGE.AllowMultiVarSelect = false;
            var_AGE.Dock = DockStyle.Fill;
            var_AGE.EditEnabled = true;
            var_AGE.InputWidth = 120;
            var_AGE.LabelHidden = false;
            var_AGE.Location = new Point(4, 184);
            var_AGE.Margin = new Padding(4, 2, 4, 2);
            var_AGE.Name = "var_AGE";
            var_AGE.Size = new Size(272, 22);
            var_AGE.StringValue = "";
            var_AGE.TabIndex = 6;
            var_AGE.TagVelnotro = "AGE";
            // 
            // inputVarCombo7
            // 
            inputVarCombo7.AllowMultiVarSelect = false;
            inputVarCombo7.Dock = DockStyle.Fill;
            inputVarCombo7.EditEnabled = true;
            inputVarCombo7.InputWidth = 120;
            inputVarCombo7.LabelHidden = false;
            inputVarCombo7.Location = new Point(4, 158);
            inputVarCombo7.Margin = new Padding(4, 2, 4, 2);
            inputVarCombo7.Name = "inputVarCombo7";
            inputVarCombo7.Size = new Size(272, 22);
            inputVarCombo7.StringValue = "";
            inputVarCombo7.TabIndex = 8;
            inputVarCombo7.TagVelnotro = "SPOUSE";
            // 
            // gbAnnualHHExpenditures
            // 
            gbAnnualHHExpenditures.Controls.Add(var_ANNUAL_SPEND);
            gbAnnualHHExpenditures.Controls.Add(gbEducationalExpenditures);
            gbAnnualHHExpenditures.Location = new Point(295, 3);
            gbAnnualHHExpenditures.Name = "gbAnnualHHExpenditures";
            gbAnnualHHExpenditures.Size = new Size(280, 264);
            gbAnnualHHExpenditures.TabIndex = 1;
            gbAnnualHHExpenditures.TabStop = false;
            gbAnnualHHExpenditures.Tag = "GB_ANNEXP";
            gbAnnualHHExpenditures.Text = "Annual household expenditures";
            // 
            // var_ANNUAL_SPEND
            // 
            var_ANNUAL_SPEND.AllowMultiVarSelect = false;
            var_ANNUAL_SPEND.EditEnabled = true;
            var_ANNUAL_SPEND.InputWidth = 120;
            var_ANNUAL_SPEND.LabelHidden = false;
            var_ANNUAL_SPEND.Location = new Point(6, 20);
            var_ANNUAL_SPEND.Margin = new Padding(4, 2, 4, 2);
            var_ANNUAL_SPEND.Name = "var_ANNUAL_SPEND";
            var_ANNUAL_SPEND.Size = new Size(261, 26);
            var_ANNUAL_SPEND.StringValue = "";
            var_ANNUAL_SPEND.TabIndex = 0;
            var_ANNUAL_SPEND.TagVelnotro = "ANNUAL_SPEND";
            // 
            // gbEducationalExpenditures
            // 
            gbEducationalExpenditures.Controls.Add(layoutPanelExpiditional);
            gbEducationalExpenditures.Location = new Point(6, 51);
            gbEducationalExpenditures.Name = "gbEducationalExpenditures";
            gbEducationalExpenditures.Size = new Size(268, 205);
            gbEducationalExpenditures.TabIndex = 1;
            gbEducationalExpenditures.TabStop = false;
            gbEducationalExpenditures.Tag = "GB_EDUEXP";
            gbEducationalExpenditures.Text = "Educational expenditures";
            // 
            // layoutPanelExpiditional
            // 
            layoutPanelExpiditional.AutoSize = true;
            layoutPanelExpiditional.ColumnCount = 1;
            layoutPanelExpiditional.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutPanelExpiditional.Controls.Add(var_EXP_FEES1, 0, 0);
            layoutPanelExpiditional.Controls.Add(var_EXP_BOOKS1, 0, 1);
            layoutPanelExpiditional.Controls.Add(var_EXP_TRANSP1, 0, 2);
            layoutPanelExpiditional.Controls.Add(var_EXP_FOOD1, 0, 3);
            layoutPanelExpiditional.Controls.Add(var_EXP_UNIF1, 0, 4);
            layoutPanelExpiditional.Controls.Add(var_EXP_CONTRIB1, 0, 5);
            layoutPanelExpiditional.Controls.Add(var_EXP_OTHER1, 0, 6);
            layoutPanelExpiditional.Dock = DockStyle.Fill;
            layoutPanelExpiditional.Location = new Point(3, 16);
            layoutPanelExpiditional.Name = "layoutPanelExpiditional";
            layoutPanelExpiditional.RowCount = 7;
            layoutPanelExpiditional.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelExpiditional.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelExpiditional.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelExpiditional.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelExpiditional.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelExpiditional.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelExpiditional.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelExpiditional.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelExpiditional.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelExpiditional.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            layoutPanelExpiditional.Size = new Size(262, 186);
            layoutPanelExpiditional.TabIndex = 42;
            // 
            // var_EXP_FEES1
            // 
            var_EXP_FEES1.AllowMultiVarSelect = false;
            var_EXP_FEES1.Dock = DockStyle.Fill;
            var_EXP_FEES1.EditEnabled = true;
            var_EXP_FEES1.InputWidth = 120;
            var_EXP_FEES1.LabelHidden = false;
            var_EXP_FEES1.Location = new Point(4, 2);
            var_EXP_FEES1.Margin = new Padding(4, 2, 4, 2);
            var_EXP_FEES1.Name = "var_EXP_FEES1";
            var_EXP_FEES1.Size = new Size(254, 22);
            var_EXP_FEES1.StringValue = "";
            var_EXP_FEES1.TabIndex = 0;
            var_EXP_FEES1.TagVelnotro = "EXP_FEES";
            // 
            // var_EXP_BOOKS1
            // 
            var_EXP_BOOKS1.AllowMultiVarSelect = false;
            var_EXP_BOOKS1.Dock = DockStyle.Fill;
            var_EXP_BOOKS1.EditEnabled = true;
            var_EXP_BOOKS1.InputWidth = 120;
            var_EXP_BOOKS1.LabelHidden = false;
            var_EXP_BOOKS1.Location = new Point(4, 28);
            var_EXP_BOOKS1.Margin = new Padding(4, 2, 4, 2);
            var_EXP_BOOKS1.Name = "var_EXP_BOOKS1";
            var_EXP_BOOKS1.Size = new Size(254, 22);
            var_EXP_BOOKS1.StringValue = "";
            var_EXP_BOOKS1.TabIndex = 1;
            var_EXP_BOOKS1.TagVelnotro = "EXP_BOOKS";
            // 
            // var_EXP_TRANSP1
            // 
            var_EXP_TRANSP1.AllowMultiVarSelect = false;
            var_EXP_TRANSP1.Dock = DockStyle.Fill;
            var_EXP_TRANSP1.EditEnabled = true;
            var_EXP_TRANSP1.InputWidth = 120;
            var_EXP_TRANSP1.LabelHidden = false;
            var_EXP_TRANSP1.Location = new Point(4, 54);
            var_EXP_TRANSP1.Margin = new Padding(4, 2, 4, 2);
            var_EXP_TRANSP1.Name = "var_EXP_TRANSP1";
            var_EXP_TRANSP1.Size = new Size(254, 22);
            var_EXP_TRANSP1.StringValue = "";
            var_EXP_TRANSP1.TabIndex = 2;
            var_EXP_TRANSP1.TagVelnotro = "EXP_TRANSP";
            // 
            // var_EXP_FOOD1
            // 
            var_EXP_FOOD1.AllowMultiVarSelect = false;
            var_EXP_FOOD1.Dock = DockStyle.Fill;
            var_EXP_FOOD1.EditEnabled = true;
            var_EXP_FOOD1.InputWidth = 120;
            var_EXP_FOOD1.LabelHidden = false;
            var_EXP_FOOD1.Location = new Point(4, 80);
            var_EXP_FOOD1.Margin = new Padding(4, 2, 4, 2);
            var_EXP_FOOD1.Name = "var_EXP_FOOD1";
            var_EXP_FOOD1.Size = new Size(254, 22);
            var_EXP_FOOD1.StringValue = "";
            var_EXP_FOOD1.TabIndex = 3;
            var_EXP_FOOD1.TagVelnotro = "EXP_FOOD";
            // 
            // var_EXP_UNIF1
            // 
            var_EXP_UNIF1.AllowMultiVarSelect = false;
            var_EXP_UNIF1.Dock = DockStyle.Fill;
            var_EXP_UNIF1.EditEnabled = true;
            var_EXP_UNIF1.InputWidth = 120;
            var_EXP_UNIF1.LabelHidden = false;
            var_EXP_UNIF1.Location = new Point(4, 106);
            var_EXP_UNIF1.Margin = new Padding(4, 2, 4, 2);
            var_EXP_UNIF1.Name = "var_EXP_UNIF1";
            var_EXP_UNIF1.Size = new Size(254, 22);
            var_EXP_UNIF1.StringValue = "";
            var_EXP_UNIF1.TabIndex = 4;
            var_EXP_UNIF1.TagVelnotro = "EXP_UNIF";
            // 
            // var_EXP_CONTRIB1
            // 
            var_EXP_CONTRIB1.AllowMultiVarSelect = false;
            var_EXP_CONTRIB1.Dock = DockStyle.Fill;
            var_EXP_CONTRIB1.EditEnabled = true;
            var_EXP_CONTRIB1.InputWidth = 120;
            var_EXP_CONTRIB1.LabelHidden = false;
            var_EXP_CONTRIB1.Location = new Point(4, 132);
            var_EXP_CONTRIB1.Margin = new Padding(4, 2, 4, 2);
            var_EXP_CONTRIB1.Name = "var_EXP_CONTRIB1";
            var_EXP_CONTRIB1.Size = new Size(254, 22);
            var_EXP_CONTRIB1.StringValue = "";
            var_EXP_CONTRIB1.TabIndex = 5;
            var_EXP_CONTRIB1.TagVelnotro = "EXP_CONTRIB";
            // 
            // var_EXP_OTHER1
            // 
            var_EXP_OTHER1.AllowMultiVarSelect = false;
            var_EXP_OTHER1.Dock = DockStyle.Fill;
            var_EXP_OTHER1.EditEnabled = true;
            var_EXP_OTHER1.InputWidth = 120;
            var_EXP_OTHER1.LabelHidden = false;
            var_EXP_OTHER1.Location = new Point(4, 158);
            var_EXP_OTHER1.Margin = new Padding(4, 2, 4, 2);
            var_EXP_OTHER1.Name = "var_EXP_OTHER1";
            var_EXP_OTHER1.Size = new Size(254, 26);
            var_EXP_OTHER1.StringValue = "";
            var_EXP_OTHER1.TabIndex = 6;
            var_EXP_OTHER1.TagVelnotro = "EXP_OTHER";
            // 
            // Var_HHWEIGHT
            // 
            Var_HHWEIGHT.AllowMultiVarSelect = false;
            Var_HHWEIGHT.Dock = DockStyle.Fill;
            Var_HHWEIGHT.EditEnabled = true;
            Var_HHWEIGHT.InputWidth = 120;
            Var_HHWEIGHT.LabelHidden = false;
            Var_HHWEIGHT.Location = new Point(4, 289);
            Var_HHWEIGHT.Margin = new Padding(4, 2, 4, 2);
            Var_HHWEIGHT.Name = "Var_HHWEIGHT";
            Var_HHWEIGHT.Size = new Size(284, 32);
            Var_HHWEIGHT.StringValue = "";
            Var_HHWEIGHT.TabIndex = 3;
            Var_HHWEIGHT.TagVelnotro = "HHWEIGHT";
            // 
            // btnDefaultDHSVarNames
            // 
            btnDefaultDHSVarNames.Location = new Point(295, 273);
            btnDefaultDHSVarNames.Name = "btnDefaultDHSVarNames";
            layoutPanelMain.SetRowSpan(btnDefaultDHSVarNames, 2);
            btnDefaultDHSVarNames.Size = new Size(280, 42);
            btnDefaultDHSVarNames.TabIndex = 2;
            btnDefaultDHSVarNames.Tag = "BT_DHSNAMES";
            btnDefaultDHSVarNames.Text = "Set default DHS variable names";
            btnDefaultDHSVarNames.UseVisualStyleBackColor = true;
            btnDefaultDHSVarNames.Click += new System.EventHandler(BtnDefaultDHSVarNamesClick);
            btnDefaultDHSVarNames.MouseEnter += new System.EventHandler(BtnDefaultDHSVarNamesMouseEnter);
            // 
            // tabEducation
            // 
            tabEducation.Controls.Add(layouttableEducation);
            tabEducation.Location = new Point(4, 22);
            tabEducation.Name = "tabEducation";
            tabEducation.Padding = new Padding(3);
            tabEducation.Size = new Size(592, 324);
            tabEducation.TabIndex = 1;
            tabEducation.Tag = "PAGE_EDUC";
            tabEducation.Text = "Education";
            tabEducation.UseVisualStyleBackColor = true;
            // 
            // layouttableEducation
            // 
            layouttableEducation.ColumnCount = 2;
            layouttableEducation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layouttableEducation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layouttableEducation.Controls.Add(gbPreviousSchoolYear, 0, 0);
            layouttableEducation.Controls.Add(gbCurrentSchoolYear, 1, 0);
            layouttableEducation.Controls.Add(gbEducationSystem, 0, 1);
            layouttableEducation.Controls.Add(gbCompletedEducation, 1, 1);
            layouttableEducation.Dock = DockStyle.Fill;
            layouttableEducation.Location = new Point(3, 3);
            layouttableEducation.Margin = new Padding(3, 3, 3, 12);
            layouttableEducation.Name = "layouttableEducation";
            layouttableEducation.RowCount = 2;
            layouttableEducation.RowStyles.Add(new RowStyle(SizeType.Absolute, 160F));
            layouttableEducation.RowStyles.Add(new RowStyle(SizeType.Absolute, 199F));
            layouttableEducation.Size = new Size(586, 318);
            layouttableEducation.TabIndex = 5;
            // 
            // gbPreviousSchoolYear
            // 
            gbPreviousSchoolYear.Controls.Add(layoutPanelCurrentSchoolYear);
            gbPreviousSchoolYear.Dock = DockStyle.Fill;
            gbPreviousSchoolYear.Location = new Point(3, 3);
            gbPreviousSchoolYear.Name = "gbPreviousSchoolYear";
            gbPreviousSchoolYear.Size = new Size(287, 154);
            gbPreviousSchoolYear.TabIndex = 0;
            gbPreviousSchoolYear.TabStop = false;
            gbPreviousSchoolYear.Tag = "GB_PREVSCHYR";
            gbPreviousSchoolYear.Text = "GB_PREVSCHYR";
            // 
            // layoutPanelCurrentSchoolYear
            // 
            layoutPanelCurrentSchoolYear.AutoSize = true;
            layoutPanelCurrentSchoolYear.ColumnCount = 1;
            layoutPanelCurrentSchoolYear.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutPanelCurrentSchoolYear.Controls.Add(var_PRMRY_L, 0, 0);
            layoutPanelCurrentSchoolYear.Controls.Add(var_SCNDRY_L, 0, 1);
            layoutPanelCurrentSchoolYear.Controls.Add(var_PSTSCNDRY_L, 0, 2);
            layoutPanelCurrentSchoolYear.Controls.Add(var_GRADE_L, 0, 3);
            layoutPanelCurrentSchoolYear.Dock = DockStyle.Fill;
            layoutPanelCurrentSchoolYear.Location = new Point(3, 16);
            layoutPanelCurrentSchoolYear.Name = "layoutPanelCurrentSchoolYear";
            layoutPanelCurrentSchoolYear.RowCount = 4;
            layoutPanelCurrentSchoolYear.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelCurrentSchoolYear.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelCurrentSchoolYear.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelCurrentSchoolYear.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelCurrentSchoolYear.Size = new Size(281, 135);
            layoutPanelCurrentSchoolYear.TabIndex = 44;
            // 
            // var_PRMRY_L
            // 
            var_PRMRY_L.AllowMultiVarSelect = false;
            var_PRMRY_L.Dock = DockStyle.Fill;
            var_PRMRY_L.EditEnabled = true;
            var_PRMRY_L.InputWidth = 120;
            var_PRMRY_L.LabelHidden = false;
            var_PRMRY_L.Location = new Point(4, 2);
            var_PRMRY_L.Margin = new Padding(4, 2, 4, 2);
            var_PRMRY_L.Name = "var_PRMRY_L";
            var_PRMRY_L.Size = new Size(273, 23);
            var_PRMRY_L.StringValue = "";
            var_PRMRY_L.TabIndex = 0;
            var_PRMRY_L.TagVelnotro = "PRMRY_L";
            // 
            // var_SCNDRY_L
            // 
            var_SCNDRY_L.AllowMultiVarSelect = false;
            var_SCNDRY_L.Dock = DockStyle.Fill;
            var_SCNDRY_L.EditEnabled = true;
            var_SCNDRY_L.InputWidth = 120;
            var_SCNDRY_L.LabelHidden = false;
            var_SCNDRY_L.Location = new Point(4, 29);
            var_SCNDRY_L.Margin = new Padding(4, 2, 4, 2);
            var_SCNDRY_L.Name = "var_SCNDRY_L";
            var_SCNDRY_L.Size = new Size(273, 23);
            var_SCNDRY_L.StringValue = "";
            var_SCNDRY_L.TabIndex = 1;
            var_SCNDRY_L.TagVelnotro = "SCNDRY_L";
            // 
            // var_PSTSCNDRY_L
            // 
            var_PSTSCNDRY_L.AllowMultiVarSelect = false;
            var_PSTSCNDRY_L.Dock = DockStyle.Fill;
            var_PSTSCNDRY_L.EditEnabled = true;
            var_PSTSCNDRY_L.InputWidth = 120;
            var_PSTSCNDRY_L.LabelHidden = false;
            var_PSTSCNDRY_L.Location = new Point(4, 56);
            var_PSTSCNDRY_L.Margin = new Padding(4, 2, 4, 2);
            var_PSTSCNDRY_L.Name = "var_PSTSCNDRY_L";
            var_PSTSCNDRY_L.Size = new Size(273, 23);
            var_PSTSCNDRY_L.StringValue = "";
            var_PSTSCNDRY_L.TabIndex = 2;
            var_PSTSCNDRY_L.TagVelnotro = "PSTSCNDRY_L";
            // 
            // var_GRADE_L
            // 
            var_GRADE_L.AllowMultiVarSelect = false;
            var_GRADE_L.Dock = DockStyle.Fill;
            var_GRADE_L.EditEnabled = true;
            var_GRADE_L.InputWidth = 120;
            var_GRADE_L.LabelHidden = false;
            var_GRADE_L.Location = new Point(4, 83);
            var_GRADE_L.Margin = new Padding(4, 2, 4, 2);
            var_GRADE_L.Name = "var_GRADE_L";
            var_GRADE_L.Size = new Size(273, 50);
            var_GRADE_L.StringValue = "";
            var_GRADE_L.TabIndex = 3;
            var_GRADE_L.TagVelnotro = "GRADE_L";
            // 
            // gbCurrentSchoolYear
            // 
            gbCurrentSchoolYear.Controls.Add(layoutPanelPrevSchoolYear);
            gbCurrentSchoolYear.Dock = DockStyle.Fill;
            gbCurrentSchoolYear.Location = new Point(296, 3);
            gbCurrentSchoolYear.Name = "gbCurrentSchoolYear";
            gbCurrentSchoolYear.Size = new Size(287, 154);
            gbCurrentSchoolYear.TabIndex = 1;
            gbCurrentSchoolYear.TabStop = false;
            gbCurrentSchoolYear.Tag = "GB_CURRSCHYR";
            gbCurrentSchoolYear.Text = "GB_CURRSCHYR";
            // 
            // layoutPanelPrevSchoolYear
            // 
            layoutPanelPrevSchoolYear.AutoSize = true;
            layoutPanelPrevSchoolYear.ColumnCount = 1;
            layoutPanelPrevSchoolYear.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutPanelPrevSchoolYear.Controls.Add(var_PRMRY, 0, 0);
            layoutPanelPrevSchoolYear.Controls.Add(var_SCNDRY, 0, 1);
            layoutPanelPrevSchoolYear.Controls.Add(var_PSTSCNDRY, 0, 2);
            layoutPanelPrevSchoolYear.Controls.Add(var_GRADE, 0, 3);
            layoutPanelPrevSchoolYear.Controls.Add(inputVarCombo8, 0, 4);
            layoutPanelPrevSchoolYear.Dock = DockStyle.Fill;
            layoutPanelPrevSchoolYear.Location = new Point(3, 16);
            layoutPanelPrevSchoolYear.Name = "layoutPanelPrevSchoolYear";
            layoutPanelPrevSchoolYear.RowCount = 5;
            layoutPanelPrevSchoolYear.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelPrevSchoolYear.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelPrevSchoolYear.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelPrevSchoolYear.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelPrevSchoolYear.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelPrevSchoolYear.Size = new Size(281, 135);
            layoutPanelPrevSchoolYear.TabIndex = 43;
            // 
            // var_PRMRY
            // 
            var_PRMRY.AllowMultiVarSelect = false;
            var_PRMRY.Dock = DockStyle.Fill;
            var_PRMRY.EditEnabled = true;
            var_PRMRY.InputWidth = 120;
            var_PRMRY.LabelHidden = false;
            var_PRMRY.Location = new Point(4, 2);
            var_PRMRY.Margin = new Padding(4, 2, 4, 2);
            var_PRMRY.Name = "var_PRMRY";
            var_PRMRY.Size = new Size(273, 23);
            var_PRMRY.StringValue = "";
            var_PRMRY.TabIndex = 0;
            var_PRMRY.TagVelnotro = "PRMRY";
            // 
            // var_SCNDRY
            // 
            var_SCNDRY.AllowMultiVarSelect = false;
            var_SCNDRY.Dock = DockStyle.Fill;
            var_SCNDRY.EditEnabled = true;
            var_SCNDRY.InputWidth = 120;
            var_SCNDRY.LabelHidden = false;
            var_SCNDRY.Location = new Point(4, 29);
            var_SCNDRY.Margin = new Padding(4, 2, 4, 2);
            var_SCNDRY.Name = "var_SCNDRY";
            var_SCNDRY.Size = new Size(273, 23);
            var_SCNDRY.StringValue = "";
            var_SCNDRY.TabIndex = 1;
            var_SCNDRY.TagVelnotro = "SCNDRY";
            // 
            // var_PSTSCNDRY
            // 
            var_PSTSCNDRY.AllowMultiVarSelect = false;
            var_PSTSCNDRY.Dock = DockStyle.Fill;
            var_PSTSCNDRY.EditEnabled = true;
            var_PSTSCNDRY.InputWidth = 120;
            var_PSTSCNDRY.LabelHidden = false;
            var_PSTSCNDRY.Location = new Point(4, 56);
            var_PSTSCNDRY.Margin = new Padding(4, 2, 4, 2);
            var_PSTSCNDRY.Name = "var_PSTSCNDRY";
            var_PSTSCNDRY.Size = new Size(273, 23);
            var_PSTSCNDRY.StringValue = "";
            var_PSTSCNDRY.TabIndex = 2;
            var_PSTSCNDRY.TagVelnotro = "PSTSCNDRY";
            // 
            // var_GRADE
            // 
            var_GRADE.AllowMultiVarSelect = false;
            var_GRADE.Dock = DockStyle.Fill;
            var_GRADE.EditEnabled = true;
            var_GRADE.InputWidth = 120;
            var_GRADE.LabelHidden = false;
            var_GRADE.Location = new Point(4, 83);
            var_GRADE.Margin = new Padding(4, 2, 4, 2);
            var_GRADE.Name = "var_GRADE";
            var_GRADE.Size = new Size(273, 23);
            var_GRADE.StringValue = "";
            var_GRADE.TabIndex = 3;
            var_GRADE.TagVelnotro = "GRADE";
            // 
            // inputVarCombo8
            // 
            inputVarCombo8.AllowMultiVarSelect = false;
            inputVarCombo8.Dock = DockStyle.Fill;
            inputVarCombo8.EditEnabled = true;
            inputVarCombo8.InputWidth = 120;
            inputVarCombo8.LabelHidden = false;
            inputVarCombo8.Location = new Point(4, 110);
            inputVarCombo8.Margin = new Padding(4, 2, 4, 2);
            inputVarCombo8.Name = "inputVarCombo8";
            inputVarCombo8.Size = new Size(273, 23);
            inputVarCombo8.StringValue = "";
            inputVarCombo8.TabIndex = 4;
            inputVarCombo8.TagVelnotro = "RSNOSCH";
            // 
            // gbEducationSystem
            // 
            gbEducationSystem.Controls.Add(layoutPanelEducationalSystem);
            gbEducationSystem.Dock = DockStyle.Fill;
            gbEducationSystem.Location = new Point(3, 160);
            gbEducationSystem.Margin = new Padding(3, 0, 3, 3);
            gbEducationSystem.Name = "gbEducationSystem";
            gbEducationSystem.Size = new Size(287, 196);
            gbEducationSystem.TabIndex = 2;
            gbEducationSystem.TabStop = false;
            gbEducationSystem.Tag = "GB_EDUSYS";
            gbEducationSystem.Text = "GB_EDUSYS";
            // 
            // layoutPanelEducationalSystem
            // 
            layoutPanelEducationalSystem.ColumnCount = 1;
            layoutPanelEducationalSystem.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutPanelEducationalSystem.Controls.Add(stageingAge, 0, 0);
            layoutPanelEducationalSystem.Controls.Add(primarySchoolDuration, 0, 1);
            layoutPanelEducationalSystem.Controls.Add(secondarySchoolDuration, 0, 2);
            layoutPanelEducationalSystem.Controls.Add(postSecMaxAge, 0, 3);
            layoutPanelEducationalSystem.Controls.Add(monthOfStartOfSchoolYear, 0, 4);
            layoutPanelEducationalSystem.Dock = DockStyle.Fill;
            layoutPanelEducationalSystem.Location = new Point(3, 16);
            layoutPanelEducationalSystem.Name = "layoutPanelEducationalSystem";
            layoutPanelEducationalSystem.RowCount = 6;
            layoutPanelEducationalSystem.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelEducationalSystem.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelEducationalSystem.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelEducationalSystem.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelEducationalSystem.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelEducationalSystem.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelEducationalSystem.Size = new Size(281, 177);
            layoutPanelEducationalSystem.TabIndex = 0;
            // 
            // stageingAge
            // 
            stageingAge.EditEnabled = true;
            stageingAge.InputWidth = 70;
            stageingAge.LabelHidden = false;
            stageingAge.Location = new Point(4, 2);
            stageingAge.Margin = new Padding(4, 2, 4, 2);
            stageingAge.MaximumSize = new Size(1000, 20);
            stageingAge.MinimumSize = new Size(100, 20);
            stageingAge.Name = "stageingAge";
            stageingAge.Size = new Size(265, 20);
            stageingAge.StringValue = "0";
            stageingAge.TabIndex = 0;
            stageingAge.TagVelnotro = "STAGE";
            // 
            // primarySchoolDuration
            // 
            primarySchoolDuration.EditEnabled = true;
            primarySchoolDuration.InputWidth = 70;
            primarySchoolDuration.LabelHidden = false;
            primarySchoolDuration.Location = new Point(4, 29);
            primarySchoolDuration.Margin = new Padding(4, 2, 4, 2);
            primarySchoolDuration.MaximumSize = new Size(1000, 20);
            primarySchoolDuration.MinimumSize = new Size(100, 20);
            primarySchoolDuration.Name = "primarySchoolDuration";
            primarySchoolDuration.Size = new Size(265, 20);
            primarySchoolDuration.StringValue = "0";
            primarySchoolDuration.TabIndex = 1;
            primarySchoolDuration.TagVelnotro = "PRDUR";
            // 
            // secondarySchoolDuration
            // 
            secondarySchoolDuration.EditEnabled = true;
            secondarySchoolDuration.InputWidth = 70;
            secondarySchoolDuration.LabelHidden = false;
            secondarySchoolDuration.Location = new Point(4, 56);
            secondarySchoolDuration.Margin = new Padding(4, 2, 4, 2);
            secondarySchoolDuration.MaximumSize = new Size(1000, 20);
            secondarySchoolDuration.MinimumSize = new Size(100, 20);
            secondarySchoolDuration.Name = "secondarySchoolDuration";
            secondarySchoolDuration.Size = new Size(265, 20);
            secondarySchoolDuration.StringValue = "0";
            secondarySchoolDuration.TabIndex = 2;
            secondarySchoolDuration.TagVelnotro = "SCDUR";
            // 
            // postSecMaxAge
            // 
            postSecMaxAge.EditEnabled = true;
            postSecMaxAge.InputWidth = 70;
            postSecMaxAge.LabelHidden = false;
            postSecMaxAge.Location = new Point(4, 83);
            postSecMaxAge.Margin = new Padding(4, 2, 4, 2);
            postSecMaxAge.MaximumSize = new Size(1000, 20);
            postSecMaxAge.MinimumSize = new Size(100, 20);
            postSecMaxAge.Name = "postSecMaxAge";
            postSecMaxAge.Size = new Size(265, 20);
            postSecMaxAge.StringValue = "0";
            postSecMaxAge.TabIndex = 3;
            postSecMaxAge.TagVelnotro = "MAXAGE";
            // 
            // monthOfStartOfSchoolYear
            // 
            monthOfStartOfSchoolYear.EditEnabled = true;
            monthOfStartOfSchoolYear.InputWidth = 70;
            monthOfStartOfSchoolYear.LabelHidden = false;
            monthOfStartOfSchoolYear.Location = new Point(4, 110);
            monthOfStartOfSchoolYear.Margin = new Padding(4, 2, 4, 2);
            monthOfStartOfSchoolYear.MaximumSize = new Size(1000, 20);
            monthOfStartOfSchoolYear.MinimumSize = new Size(100, 20);
            monthOfStartOfSchoolYear.Name = "monthOfStartOfSchoolYear";
            monthOfStartOfSchoolYear.Size = new Size(265, 20);
            monthOfStartOfSchoolYear.StringValue = "1";
            monthOfStartOfSchoolYear.TabIndex = 4;
            monthOfStartOfSchoolYear.TagVelnotro = "MONST";
            // 
            // gbCompletedEducation
            // 
            gbCompletedEducation.Controls.Add(layoutPanelCompletedEducation);
            gbCompletedEducation.Dock = DockStyle.Fill;
            gbCompletedEducation.Location = new Point(296, 160);
            gbCompletedEducation.Margin = new Padding(3, 0, 3, 12);
            gbCompletedEducation.Name = "gbCompletedEducation";
            gbCompletedEducation.Size = new Size(287, 187);
            gbCompletedEducation.TabIndex = 3;
            gbCompletedEducation.TabStop = false;
            gbCompletedEducation.Tag = "GB_COMPLEDU";
            gbCompletedEducation.Text = "GB_COMPLEDU";
            // 
            // layoutPanelCompletedEducation
            // 
            layoutPanelCompletedEducation.AutoSize = true;
            layoutPanelCompletedEducation.ColumnCount = 1;
            layoutPanelCompletedEducation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutPanelCompletedEducation.Controls.Add(var_GRADE_C, 0, 4);
            layoutPanelCompletedEducation.Controls.Add(var_EVERSCH, 0, 0);
            layoutPanelCompletedEducation.Controls.Add(var_PRMRY_C, 0, 1);
            layoutPanelCompletedEducation.Controls.Add(var_SCNDRY_C, 0, 2);
            layoutPanelCompletedEducation.Controls.Add(var_PSTSCNDRY_C, 0, 3);
            layoutPanelCompletedEducation.Dock = DockStyle.Fill;
            layoutPanelCompletedEducation.Location = new Point(3, 16);
            layoutPanelCompletedEducation.Name = "layoutPanelCompletedEducation";
            layoutPanelCompletedEducation.RowCount = 6;
            layoutPanelCompletedEducation.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelCompletedEducation.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelCompletedEducation.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelCompletedEducation.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelCompletedEducation.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            layoutPanelCompletedEducation.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            layoutPanelCompletedEducation.Size = new Size(281, 168);
            layoutPanelCompletedEducation.TabIndex = 44;
            // 
            // var_GRADE_C
            // 
            var_GRADE_C.AllowMultiVarSelect = false;
            var_GRADE_C.Dock = DockStyle.Fill;
            var_GRADE_C.EditEnabled = true;
            var_GRADE_C.InputWidth = 120;
            var_GRADE_C.LabelHidden = false;
            var_GRADE_C.Location = new Point(4, 110);
            var_GRADE_C.Margin = new Padding(4, 2, 4, 2);
            var_GRADE_C.Name = "var_GRADE_C";
            var_GRADE_C.Size = new Size(273, 23);
            var_GRADE_C.StringValue = "";
            var_GRADE_C.TabIndex = 4;
            var_GRADE_C.TagVelnotro = "GRADE_C";
            // 
            // var_EVERSCH
            // 
            var_EVERSCH.AllowMultiVarSelect = false;
            var_EVERSCH.Dock = DockStyle.Fill;
            var_EVERSCH.EditEnabled = true;
            var_EVERSCH.InputWidth = 120;
            var_EVERSCH.LabelHidden = false;
            var_EVERSCH.Location = new Point(4, 2);
            var_EVERSCH.Margin = new Padding(4, 2, 4, 2);
            var_EVERSCH.Name = "var_EVERSCH";
            var_EVERSCH.Size = new Size(273, 23);
            var_EVERSCH.StringValue = "";
            var_EVERSCH.TabIndex = 0;
            var_EVERSCH.TagVelnotro = "EVERSCH";
            // 
            // var_PRMRY_C
            // 
            var_PRMRY_C.AllowMultiVarSelect = false;
            var_PRMRY_C.Dock = DockStyle.Fill;
            var_PRMRY_C.EditEnabled = true;
            var_PRMRY_C.InputWidth = 120;
            var_PRMRY_C.LabelHidden = false;
            var_PRMRY_C.Location = new Point(4, 29);
            var_PRMRY_C.Margin = new Padding(4, 2, 4, 2);
            var_PRMRY_C.Name = "var_PRMRY_C";
            var_PRMRY_C.Size = new Size(273, 23);
            var_PRMRY_C.StringValue = "";
            var_PRMRY_C.TabIndex = 1;
            var_PRMRY_C.TagVelnotro = "PRMRY_C";
            // 
            // var_SCNDRY_C
            // 
            var_SCNDRY_C.AllowMultiVarSelect = false;
            var_SCNDRY_C.Dock = DockStyle.Fill;
            var_SCNDRY_C.EditEnabled = true;
            var_SCNDRY_C.InputWidth = 120;
            var_SCNDRY_C.LabelHidden = false;
            var_SCNDRY_C.Location = new Point(4, 56);
            var_SCNDRY_C.Margin = new Padding(4, 2, 4, 2);
            var_SCNDRY_C.Name = "var_SCNDRY_C";
            var_SCNDRY_C.Size = new Size(273, 23);
            var_SCNDRY_C.StringValue = "";
            var_SCNDRY_C.TabIndex = 2;
            var_SCNDRY_C.TagVelnotro = "SCNDRY_C";
            // 
            // var_PSTSCNDRY_C
            // 
            var_PSTSCNDRY_C.AllowMultiVarSelect = false;
            var_PSTSCNDRY_C.Dock = DockStyle.Fill;
            var_PSTSCNDRY_C.EditEnabled = true;
            var_PSTSCNDRY_C.InputWidth = 120;
            var_PSTSCNDRY_C.LabelHidden = false;
            var_PSTSCNDRY_C.Location = new Point(4, 83);
            var_PSTSCNDRY_C.Margin = new Padding(4, 2, 4, 2);
            var_PSTSCNDRY_C.Name = "var_PSTSCNDRY_C";
            var_PSTSCNDRY_C.Size = new Size(273, 23);
            var_PSTSCNDRY_C.StringValue = "";
            var_PSTSCNDRY_C.TabIndex = 3;
            var_PSTSCNDRY_C.TagVelnotro = "PSTSCNDRY_C";
            // 
            // tabLM
            // 
            tabLM.Controls.Add(gbLM);
            tabLM.Location = new Point(4, 22);
            tabLM.Name = "tabLM";
            tabLM.Padding = new Padding(3);
            tabLM.Size = new Size(592, 324);
            tabLM.TabIndex = 2;
            tabLM.Tag = "PAGE_LM";
            tabLM.Text = "PAGE_LM";
            tabLM.UseVisualStyleBackColor = true;
            // 
            // gbLM
            // 
            gbLM.Controls.Add(tableLayoutPanel1);
            gbLM.Location = new Point(6, 6);
            gbLM.Name = "gbLM";
            gbLM.Size = new Size(280, 179);
            gbLM.TabIndex = 0;
            gbLM.TabStop = false;
            gbLM.Tag = "GB_LM";
            gbLM.Text = "GB_LM";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(inputVarCombo1, 0, 0);
            tableLayoutPanel1.Controls.Add(inputVarCombo2, 0, 1);
            tableLayoutPanel1.Controls.Add(inputVarCombo3, 0, 2);
            tableLayoutPanel1.Controls.Add(inputVarCombo4, 0, 3);
            tableLayoutPanel1.Controls.Add(inputVarCombo5, 0, 4);
            tableLayoutPanel1.Controls.Add(inputVarCombo6, 0, 5);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(3, 16);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 6;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new Size(274, 160);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // inputVarCombo1
            // 
            inputVarCombo1.AllowMultiVarSelect = false;
            inputVarCombo1.Dock = DockStyle.Fill;
            inputVarCombo1.EditEnabled = true;
            inputVarCombo1.InputWidth = 120;
            inputVarCombo1.LabelHidden = false;
            inputVarCombo1.Location = new Point(4, 2);
            inputVarCombo1.Margin = new Padding(4, 2, 4, 2);
            inputVarCombo1.Name = "inputVarCombo1";
            inputVarCombo1.Size = new Size(266, 22);
            inputVarCombo1.StringValue = "";
            inputVarCombo1.TabIndex = 0;
            inputVarCombo1.TagVelnotro = "EMPLOYED";
            // 
            // inputVarCombo2
            // 
            inputVarCombo2.AllowMultiVarSelect = false;
            inputVarCombo2.Dock = DockStyle.Fill;
            inputVarCombo2.EditEnabled = true;
            inputVarCombo2.InputWidth = 120;
            inputVarCombo2.LabelHidden = false;
            inputVarCombo2.Location = new Point(4, 28);
            inputVarCombo2.Margin = new Padding(4, 2, 4, 2);
            inputVarCombo2.Name = "inputVarCombo2";
            inputVarCombo2.Size = new Size(266, 22);
            inputVarCombo2.StringValue = "";
            inputVarCombo2.TabIndex = 1;
            inputVarCombo2.TagVelnotro = "UNEMPLOYED";
            // 
            // inputVarCombo3
            // 
            inputVarCombo3.AllowMultiVarSelect = false;
            inputVarCombo3.Dock = DockStyle.Fill;
            inputVarCombo3.EditEnabled = true;
            inputVarCombo3.InputWidth = 120;
            inputVarCombo3.LabelHidden = false;
            inputVarCombo3.Location = new Point(4, 54);
            inputVarCombo3.Margin = new Padding(4, 2, 4, 2);
            inputVarCombo3.Name = "inputVarCombo3";
            inputVarCombo3.Size = new Size(266, 22);
            inputVarCombo3.StringValue = "";
            inputVarCombo3.TabIndex = 2;
            inputVarCombo3.TagVelnotro = "SECTOR";
            // 
            // inputVarCombo4
            // 
            inputVarCombo4.AllowMultiVarSelect = false;
            inputVarCombo4.Dock = DockStyle.Fill;
            inputVarCombo4.EditEnabled = true;
            inputVarCombo4.InputWidth = 120;
            inputVarCombo4.LabelHidden = false;
            inputVarCombo4.Location = new Point(4, 80);
            inputVarCombo4.Margin = new Padding(4, 2, 4, 2);
            inputVarCombo4.Name = "inputVarCombo4";
            inputVarCombo4.Size = new Size(266, 22);
            inputVarCombo4.StringValue = "";
            inputVarCombo4.TabIndex = 3;
            inputVarCombo4.TagVelnotro = "EARNINGS";
            // 
            // inputVarCombo5
            // 
            inputVarCombo5.AllowMultiVarSelect = false;
            inputVarCombo5.Dock = DockStyle.Fill;
            inputVarCombo5.EditEnabled = true;
            inputVarCombo5.InputWidth = 120;
            inputVarCombo5.LabelHidden = false;
            inputVarCombo5.Location = new Point(4, 106);
            inputVarCombo5.Margin = new Padding(4, 2, 4, 2);
            inputVarCombo5.Name = "inputVarCombo5";
            inputVarCombo5.Size = new Size(266, 22);
            inputVarCombo5.StringValue = "";
            inputVarCombo5.TabIndex = 4;
            inputVarCombo5.TagVelnotro = "HOURS";
            // 
            // inputVarCombo6
            // 
            inputVarCombo6.AllowMultiVarSelect = false;
            inputVarCombo6.Dock = DockStyle.Fill;
            inputVarCombo6.EditEnabled = true;
            inputVarCombo6.InputWidth = 120;
            inputVarCombo6.LabelHidden = false;
            inputVarCombo6.Location = new Point(4, 132);
            inputVarCombo6.Margin = new Padding(4, 2, 4, 2);
            inputVarCombo6.Name = "inputVarCombo6";
            inputVarCombo6.Size = new Size(266, 26);
            inputVarCombo6.StringValue = "";
            inputVarCombo6.TabIndex = 5;
            inputVarCombo6.TagVelnotro = "EXPRNCE";
            // 
            // EduInputTabs
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl1);
            Margin = new Padding(4, 5, 4, 5);
            Name = "EduInputTabs";
            Size = new Size(600, 350);
            tabControl1.ResumeLayout(false);
            tabMain.ResumeLayout(false);
            layoutPanelMain.ResumeLayout(false);
            gbMainVars.ResumeLayout(false);
            gbMainVars.PerformLayout();
            layoutPanelMainVars.ResumeLayout(false);
            gbAnnualHHExpenditures.ResumeLayout(false);
            gbEducationalExpenditures.ResumeLayout(false);
            gbEducationalExpenditures.PerformLayout();
            layoutPanelExpiditional.ResumeLayout(false);
            tabEducation.ResumeLayout(false);
            layouttableEducation.ResumeLayout(false);
            gbPreviousSchoolYear.ResumeLayout(false);
            gbPreviousSchoolYear.PerformLayout();
            layoutPanelCurrentSchoolYear.ResumeLayout(false);
            gbCurrentSchoolYear.ResumeLayout(false);
            gbCurrentSchoolYear.PerformLayout();
            layoutPanelPrevSchoolYear.ResumeLayout(false);
            gbEducationSystem.ResumeLayout(false);
            layoutPanelEducationalSystem.ResumeLayout(false);
            gbCompletedEducation.ResumeLayout(false);
            gbCompletedEducation.PerformLayout();
            layoutPanelCompletedEducation.ResumeLayout(false);
            tabLM.ResumeLayout(false);
            gbLM.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private TabControl tabControl1;
        private TabPage tabMain;
        private TabPage tabEducation;
        private GroupBox gbAnnualHHExpenditures;
        private GroupBox gbEducationalExpenditures;
        private Button btnDefaultDHSVarNames;
        private TableLayoutPanel layoutPanelMain;
        private GroupBox gbMainVars;
        private TableLayoutPanel layoutPanelMainVars;
        private InputVarCombo var_HHID;
        private InputVarCombo var_URBAN;
        private InputVarCombo var_WA;
        private InputVarCombo var_INTMONTH;
        private InputVarCombo var_ETHNIC1;
        private InputVarCombo var_GENDER;
        private InputVarCombo var_AGE;
        private InputVarCombo var_HEAD;
        private InputVarCombo var_PRSNTM;
        private InputVarCombo var_ANNUAL_SPEND;
        private TableLayoutPanel layoutPanelExpiditional;
        private InputVarCombo var_EXP_OTHER1;
        private InputVarCombo var_EXP_CONTRIB1;
        private InputVarCombo var_EXP_UNIF1;
        private InputVarCombo var_EXP_FEES1;
        private InputVarCombo var_EXP_BOOKS1;
        private InputVarCombo var_EXP_TRANSP1;
        private InputVarCombo var_EXP_FOOD1;
        private TableLayoutPanel layouttableEducation;
        private GroupBox gbPreviousSchoolYear;
        private GroupBox gbCurrentSchoolYear;
        private GroupBox gbEducationSystem;
        private GroupBox gbCompletedEducation;
        private TableLayoutPanel layoutPanelPrevSchoolYear;
        private InputVarCombo var_PRMRY;
        private InputVarCombo var_SCNDRY;
        private InputVarCombo var_PSTSCNDRY;
        private InputVarCombo var_GRADE;
        private TableLayoutPanel layoutPanelCurrentSchoolYear;
        private InputVarCombo var_PRMRY_L;
        private InputVarCombo var_SCNDRY_L;
        private InputVarCombo var_PSTSCNDRY_L;
        private InputVarCombo var_GRADE_L;
        private TableLayoutPanel layoutPanelCompletedEducation;
        private InputVarCombo var_GRADE_C;
        private InputVarCombo var_EVERSCH;
        private InputVarCombo var_PRMRY_C;
        private InputVarCombo var_SCNDRY_C;
        private InputVarCombo var_PSTSCNDRY_C;
        private TableLayoutPanel layoutPanelEducationalSystem;
        private NumericInput stageingAge;
        private NumericInput primarySchoolDuration;
        private NumericInput secondarySchoolDuration;
        private NumericInput postSecMaxAge;
        private NumericInput monthOfStartOfSchoolYear;
        private InputVarCombo Var_HHWEIGHT;
        private TabPage tabLM;
        private GroupBox gbLM;
        private TableLayoutPanel tableLayoutPanel1;
        private InputVarCombo inputVarCombo1;
        private InputVarCombo inputVarCombo2;
        private InputVarCombo inputVarCombo3;
        private InputVarCombo inputVarCombo4;
        private InputVarCombo inputVarCombo5;
        private InputVarCombo inputVarCombo6;
        private InputVarCombo inputVarCombo7;
        private InputVarCombo inputVarCombo8;
    }
}
