#region

using VelnoTro.Controls;

using VelnoTro.Library;

#endregion

namespace VelnoTro.Modules.FSSM {

    [System.ComponentModel.ToolboxItem(false)]
    public partial class InputTabs : BaseInputTabs, IInputTabs {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage PgHousehold;
        private System.Windows.Forms.TabPage PgFood;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private VelnoTro.Library.InputVarCombo HHID;
        private VelnoTro.Library.InputVarCombo REGION;
        private VelnoTro.Library.InputVarCombo URBAN;
        private VelnoTro.Library.InputVarCombo HHSIZE;
        private VelnoTro.Library.InputVarCombo HHSIZEC;
        private VelnoTro.Library.InputVarCombo PARTAKERS;
        private VelnoTro.Library.InputVarCombo THHCEXP;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private VelnoTro.Library.InputVarCombo inputVarCombo10;
        private VelnoTro.Library.InputVarCombo inputVarCombo12;
        private VelnoTro.Library.InputVarCombo inputVarCombo13;
        private VelnoTro.Library.InputVarCombo inputVarCombo14;
        private VelnoTro.Library.InputVarCombo THHINC;
        private VelnoTro.Library.InputVarCombo HHWEIGHT;
        private System.Windows.Forms.TabPage PgHead;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private VelnoTro.Library.InputVarCombo HMAGEC;
        private VelnoTro.Library.InputVarComboEditable CHMVAR1;
        private VelnoTro.Library.InputVarComboEditable CHMVAR2;
        private VelnoTro.Library.InputVarComboEditable CHMVAR3;
        private VelnoTro.Library.InputVarComboEditable CHMVAR4;
        private VelnoTro.Library.InputVarCombo EACT;
        private VelnoTro.Library.InputVarCombo OCC;
        private VelnoTro.Library.InputVarCombo EDU;
        private System.Windows.Forms.TabPage pgCountry1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private VelnoTro.Library.InputVarCombo NCTITEM;
        private VelnoTro.Library.InputVarCombo NCTGRP;
        private VelnoTro.Library.InputVarCombo REFUSE;
        private VelnoTro.Library.InputVarCombo FDKCAL;
        private VelnoTro.Library.InputVarCombo FDPRO;
        private VelnoTro.Library.InputVarCombo FDFAT;
        private VelnoTro.Library.InputVarCombo FDCAR;
        private VelnoTro.Library.InputVarCombo FDALC;
        private VelnoTro.Library.InputVarCombo FDFIB;
        private System.Windows.Forms.TabPage pgCountry2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private VelnoTro.Library.InputVarCombo RETINOL;
        private VelnoTro.Library.InputVarCombo BETACAR;
        private VelnoTro.Library.InputVarCombo RAEVITA;
        private VelnoTro.Library.InputVarCombo VIT_C;
        private VelnoTro.Library.InputVarCombo VIT_B1;
        private VelnoTro.Library.InputVarCombo VIT_B2;
        private VelnoTro.Library.InputVarCombo VIT_B6;
        private VelnoTro.Library.InputVarCombo VIT_B12;
        private VelnoTro.Library.InputVarCombo FOLATE;
        private VelnoTro.Library.InputVarCombo FE_ANIM;
        private VelnoTro.Library.InputVarCombo FE_NANIM;
        private VelnoTro.Library.InputVarCombo FE_HAEM;
        private VelnoTro.Library.InputVarCombo FE_NHAEM;
        private VelnoTro.Library.InputVarCombo CALCIUM;
        private VelnoTro.Library.InputVarCombo ZINC;
        private System.Windows.Forms.TabPage pgCountry3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private VelnoTro.Library.InputVarCombo Var_FSSM_CYSTEINE;
        private VelnoTro.Library.InputVarCombo Var_FSSM_HISTID;
        private VelnoTro.Library.InputVarCombo Var_FSSM_ISOLEUC;
        private VelnoTro.Library.InputVarCombo Var_FSSM_LEUCINE;
        private VelnoTro.Library.InputVarCombo Var_FSSM_LYSINE;
        private VelnoTro.Library.InputVarCombo Var_FSSM_METHION;
        private VelnoTro.Library.InputVarCombo Var_FSSM_PHENIL;
        private VelnoTro.Library.InputVarCombo Var_FSSM_THREON;
        private VelnoTro.Library.InputVarCombo Var_FSSM_TRYPTO;
        private VelnoTro.Library.InputVarCombo Var_FSSM_TYROSINE;
        private VelnoTro.Library.InputVarCombo Var_FSSM_VALINE;
        private System.Windows.Forms.TabPage pgParameters;
        private VelnoTro.Controls.BinaryInput Chkb_HIU5MR;
        private VelnoTro.Controls.NumericInput Num_BRATE;
        private VelnoTro.Library.InputVarCombo CPI;
        private VelnoTro.Library.InputVarCombo FPI;
        private VelnoTro.Library.InputVarCombo FHHID;
        private VelnoTro.Controls.ComboboxInput comboboxInput1;
        private VelnoTro.Controls.InputControls.UnboxedRadioInput unboxedRadioInput1;
        private System.Windows.Forms.GroupBox GB_KCALSPEC;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private VelnoTro.Library.InputVarCombo Var_FSSM_YEAR;
        private VelnoTro.Library.InputVarCombo Var_FSSM_MONTH;
        private VelnoTro.Controls.BinaryInput Chkb_LABOR_1SECT;
        private System.Windows.Forms.Button btnLookup_BRATE;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
        private System.Windows.Forms.GroupBox gbEstDer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.GroupBox gbEstCv;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private VelnoTro.Library.InputVarCombo DIETARY_DIV;
        private System.Windows.Forms.ImageList tabicons;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel15;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox gbCustomVars;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel16;
        private System.Windows.Forms.TabPage pgIndividual;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel17;
        private VelnoTro.Library.InputVarCombo PHHID;
        private VelnoTro.Library.InputVarCombo GENDER;
        private VelnoTro.Library.InputVarCombo AGE;
        private VelnoTro.Library.InputVarCombo HEIGHT;
        private VelnoTro.Library.InputVarCombo HHGENDER;
        private System.Windows.Forms.GroupBox gbMicroNutri;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel18;
        private VelnoTro.Library.InputVarCombo inputVarCombo1;
        private VelnoTro.Library.InputVarCombo inputVarCombo2;
        private VelnoTro.Library.InputVarCombo inputVarCombo3;
        private VelnoTro.Library.InputVarCombo inputVarCombo4;
        private VelnoTro.Library.InputVarCombo inputVarCombo5;
        private VelnoTro.Library.InputVarCombo inputVarCombo6;
        private VelnoTro.Library.InputVarCombo inputVarCombo7;
        private VelnoTro.Library.InputVarCombo inputVarCombo8;
        private VelnoTro.Library.InputVarCombo inputVarCombo9;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose( bool disposing ) {
            if ( disposing && (this.components != null) ) {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputTabs));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.PgHousehold = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel15 = new System.Windows.Forms.TableLayoutPanel();
            this.CPI = new VelnoTro.Library.InputVarCombo();
            this.FPI = new VelnoTro.Library.InputVarCombo();
            this.Var_FSSM_YEAR = new VelnoTro.Library.InputVarCombo();
            this.Var_FSSM_MONTH = new VelnoTro.Library.InputVarCombo();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.HHID = new VelnoTro.Library.InputVarCombo();
            this.REGION = new VelnoTro.Library.InputVarCombo();
            this.URBAN = new VelnoTro.Library.InputVarCombo();
            this.HHSIZE = new VelnoTro.Library.InputVarCombo();
            this.HHSIZEC = new VelnoTro.Library.InputVarCombo();
            this.PARTAKERS = new VelnoTro.Library.InputVarCombo();
            this.THHCEXP = new VelnoTro.Library.InputVarCombo();
            this.THHINC = new VelnoTro.Library.InputVarCombo();
            this.HHWEIGHT = new VelnoTro.Library.InputVarCombo();
            this.PgHead = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.HHGENDER = new VelnoTro.Library.InputVarCombo();
            this.HMAGEC = new VelnoTro.Library.InputVarCombo();
            this.EACT = new VelnoTro.Library.InputVarCombo();
            this.OCC = new VelnoTro.Library.InputVarCombo();
            this.EDU = new VelnoTro.Library.InputVarCombo();
            this.gbCustomVars = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel16 = new System.Windows.Forms.TableLayoutPanel();
            this.CHMVAR1 = new VelnoTro.Library.InputVarComboEditable();
            this.CHMVAR2 = new VelnoTro.Library.InputVarComboEditable();
            this.CHMVAR3 = new VelnoTro.Library.InputVarComboEditable();
            this.CHMVAR4 = new VelnoTro.Library.InputVarComboEditable();
            this.pgIndividual = new System.Windows.Forms.TabPage();
            this.gbMicroNutri = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel18 = new System.Windows.Forms.TableLayoutPanel();
            this.inputVarCombo1 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo2 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo3 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo4 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo5 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo6 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo7 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo8 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo9 = new VelnoTro.Library.InputVarCombo();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel17 = new System.Windows.Forms.TableLayoutPanel();
            this.PHHID = new VelnoTro.Library.InputVarCombo();
            this.GENDER = new VelnoTro.Library.InputVarCombo();
            this.AGE = new VelnoTro.Library.InputVarCombo();
            this.HEIGHT = new VelnoTro.Library.InputVarCombo();
            this.PgFood = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.inputVarCombo14 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo13 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo12 = new VelnoTro.Library.InputVarCombo();
            this.inputVarCombo10 = new VelnoTro.Library.InputVarCombo();
            this.FHHID = new VelnoTro.Library.InputVarCombo();
            this.comboboxInput1 = new VelnoTro.Controls.ComboboxInput();
            this.pgCountry1 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.NCTITEM = new VelnoTro.Library.InputVarCombo();
            this.NCTGRP = new VelnoTro.Library.InputVarCombo();
            this.REFUSE = new VelnoTro.Library.InputVarCombo();
            this.DIETARY_DIV = new VelnoTro.Library.InputVarCombo();
            this.GB_KCALSPEC = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.unboxedRadioInput1 = new VelnoTro.Controls.InputControls.UnboxedRadioInput();
            this.FDPRO = new VelnoTro.Library.InputVarCombo();
            this.FDFAT = new VelnoTro.Library.InputVarCombo();
            this.FDCAR = new VelnoTro.Library.InputVarCombo();
            this.FDKCAL = new VelnoTro.Library.InputVarCombo();
            this.FDALC = new VelnoTro.Library.InputVarCombo();
            this.FDFIB = new VelnoTro.Library.InputVarCombo();
            this.pgCountry2 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.RETINOL = new VelnoTro.Library.InputVarCombo();
            this.BETACAR = new VelnoTro.Library.InputVarCombo();
            this.RAEVITA = new VelnoTro.Library.InputVarCombo();
            this.VIT_C = new VelnoTro.Library.InputVarCombo();
            this.VIT_B1 = new VelnoTro.Library.InputVarCombo();
            this.VIT_B2 = new VelnoTro.Library.InputVarCombo();
            this.VIT_B6 = new VelnoTro.Library.InputVarCombo();
            this.VIT_B12 = new VelnoTro.Library.InputVarCombo();
            this.FOLATE = new VelnoTro.Library.InputVarCombo();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.FE_ANIM = new VelnoTro.Library.InputVarCombo();
            this.FE_NANIM = new VelnoTro.Library.InputVarCombo();
            this.FE_HAEM = new VelnoTro.Library.InputVarCombo();
            this.FE_NHAEM = new VelnoTro.Library.InputVarCombo();
            this.CALCIUM = new VelnoTro.Library.InputVarCombo();
            this.ZINC = new VelnoTro.Library.InputVarCombo();
            this.pgCountry3 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.Var_FSSM_CYSTEINE = new VelnoTro.Library.InputVarCombo();
            this.Var_FSSM_HISTID = new VelnoTro.Library.InputVarCombo();
            this.Var_FSSM_ISOLEUC = new VelnoTro.Library.InputVarCombo();
            this.Var_FSSM_LEUCINE = new VelnoTro.Library.InputVarCombo();
            this.Var_FSSM_LYSINE = new VelnoTro.Library.InputVarCombo();
            this.Var_FSSM_METHION = new VelnoTro.Library.InputVarCombo();
            this.Var_FSSM_PHENIL = new VelnoTro.Library.InputVarCombo();
            this.Var_FSSM_THREON = new VelnoTro.Library.InputVarCombo();
            this.Var_FSSM_TRYPTO = new VelnoTro.Library.InputVarCombo();
            this.Var_FSSM_TYROSINE = new VelnoTro.Library.InputVarCombo();
            this.Var_FSSM_VALINE = new VelnoTro.Library.InputVarCombo();
            this.pgParameters = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel13 = new System.Windows.Forms.TableLayoutPanel();
            this.gbEstDer = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.Num_BRATE = new VelnoTro.Controls.NumericInput();
            this.btnLookup_BRATE = new System.Windows.Forms.Button();
            this.Chkb_HIU5MR = new VelnoTro.Controls.BinaryInput();
            this.gbEstCv = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.Chkb_LABOR_1SECT = new VelnoTro.Controls.BinaryInput();
            this.tabicons = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1.SuspendLayout();
            this.PgHousehold.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tableLayoutPanel15.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.PgHead.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.gbCustomVars.SuspendLayout();
            this.tableLayoutPanel16.SuspendLayout();
            this.pgIndividual.SuspendLayout();
            this.gbMicroNutri.SuspendLayout();
            this.tableLayoutPanel18.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tableLayoutPanel17.SuspendLayout();
            this.PgFood.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.pgCountry1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.GB_KCALSPEC.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.pgCountry2.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.pgCountry3.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.pgParameters.SuspendLayout();
            this.tableLayoutPanel13.SuspendLayout();
            this.gbEstDer.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            this.gbEstCv.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.PgHousehold);
            this.tabControl1.Controls.Add(this.PgHead);
            this.tabControl1.Controls.Add(this.pgIndividual);
            this.tabControl1.Controls.Add(this.PgFood);
            this.tabControl1.Controls.Add(this.pgCountry1);
            this.tabControl1.Controls.Add(this.pgCountry2);
            this.tabControl1.Controls.Add(this.pgCountry3);
            this.tabControl1.Controls.Add(this.pgParameters);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ImageList = this.tabicons;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(600, 350);
            this.tabControl1.TabIndex = 0;
            // 
            // PgHousehold
            // 
            this.PgHousehold.Controls.Add(this.groupBox4);
            this.PgHousehold.Controls.Add(this.groupBox3);
            this.PgHousehold.ImageIndex = 0;
            this.PgHousehold.Location = new System.Drawing.Point(4, 23);
            this.PgHousehold.Name = "PgHousehold";
            this.PgHousehold.Padding = new System.Windows.Forms.Padding(3);
            this.PgHousehold.Size = new System.Drawing.Size(592, 323);
            this.PgHousehold.TabIndex = 0;
            this.PgHousehold.Text = "Household";
            this.PgHousehold.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tableLayoutPanel15);
            this.groupBox4.Location = new System.Drawing.Point(6, 169);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(580, 76);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            // 
            // tableLayoutPanel15
            // 
            this.tableLayoutPanel15.ColumnCount = 2;
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel15.Controls.Add(this.CPI, 0, 0);
            this.tableLayoutPanel15.Controls.Add(this.FPI, 1, 0);
            this.tableLayoutPanel15.Controls.Add(this.Var_FSSM_YEAR, 0, 1);
            this.tableLayoutPanel15.Controls.Add(this.Var_FSSM_MONTH, 1, 1);
            this.tableLayoutPanel15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel15.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel15.Name = "tableLayoutPanel15";
            this.tableLayoutPanel15.RowCount = 2;
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel15.Size = new System.Drawing.Size(574, 57);
            this.tableLayoutPanel15.TabIndex = 0;
            // 
            // CPI
            // 
            this.CPI.AllowMultiVarSelect = false;
            this.CPI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CPI.EditEnabled = true;
            this.CPI.InputWidth = 120;
            this.CPI.LabelHidden = false;
            this.CPI.Location = new System.Drawing.Point(3, 3);
            this.CPI.Name = "CPI";
            this.CPI.Size = new System.Drawing.Size(281, 21);
            this.CPI.StringValue = "";
            this.CPI.TabIndex = 9;
            this.CPI.TagVelnotro = "FSSM_CPI";
            // 
            // FPI
            // 
            this.FPI.AllowMultiVarSelect = false;
            this.FPI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FPI.EditEnabled = true;
            this.FPI.InputWidth = 120;
            this.FPI.LabelHidden = false;
            this.FPI.Location = new System.Drawing.Point(290, 3);
            this.FPI.Name = "FPI";
            this.FPI.Size = new System.Drawing.Size(281, 21);
            this.FPI.StringValue = "";
            this.FPI.TabIndex = 10;
            this.FPI.TagVelnotro = "FSSM_FPI";
            // 
            // Var_FSSM_YEAR
            // 
            this.Var_FSSM_YEAR.AllowMultiVarSelect = false;
            this.Var_FSSM_YEAR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_YEAR.EditEnabled = true;
            this.Var_FSSM_YEAR.InputWidth = 120;
            this.Var_FSSM_YEAR.LabelHidden = false;
            this.Var_FSSM_YEAR.Location = new System.Drawing.Point(3, 30);
            this.Var_FSSM_YEAR.Name = "Var_FSSM_YEAR";
            this.Var_FSSM_YEAR.Size = new System.Drawing.Size(281, 24);
            this.Var_FSSM_YEAR.StringValue = "";
            this.Var_FSSM_YEAR.TabIndex = 11;
            this.Var_FSSM_YEAR.TagVelnotro = "FSSM_YEAR";
            // 
            // Var_FSSM_MONTH
            // 
            this.Var_FSSM_MONTH.AllowMultiVarSelect = false;
            this.Var_FSSM_MONTH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_MONTH.EditEnabled = true;
            this.Var_FSSM_MONTH.InputWidth = 120;
            this.Var_FSSM_MONTH.LabelHidden = false;
            this.Var_FSSM_MONTH.Location = new System.Drawing.Point(290, 30);
            this.Var_FSSM_MONTH.Name = "Var_FSSM_MONTH";
            this.Var_FSSM_MONTH.Size = new System.Drawing.Size(281, 24);
            this.Var_FSSM_MONTH.StringValue = "";
            this.Var_FSSM_MONTH.TabIndex = 12;
            this.Var_FSSM_MONTH.TagVelnotro = "FSSM_MONTH";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tableLayoutPanel1);
            this.groupBox3.Location = new System.Drawing.Point(6, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(580, 157);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.HHID, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.REGION, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.URBAN, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.HHSIZE, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.HHSIZEC, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.PARTAKERS, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.THHCEXP, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.THHINC, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.HHWEIGHT, 0, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(574, 138);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // HHID
            // 
            this.HHID.AllowMultiVarSelect = false;
            this.HHID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HHID.EditEnabled = true;
            this.HHID.InputWidth = 120;
            this.HHID.LabelHidden = false;
            this.HHID.Location = new System.Drawing.Point(3, 3);
            this.HHID.Name = "HHID";
            this.HHID.Size = new System.Drawing.Size(281, 21);
            this.HHID.StringValue = "";
            this.HHID.TabIndex = 0;
            this.HHID.TagVelnotro = "FSSM_HHID";
            // 
            // REGION
            // 
            this.REGION.AllowMultiVarSelect = false;
            this.REGION.Dock = System.Windows.Forms.DockStyle.Fill;
            this.REGION.EditEnabled = true;
            this.REGION.InputWidth = 120;
            this.REGION.LabelHidden = false;
            this.REGION.Location = new System.Drawing.Point(3, 30);
            this.REGION.Name = "REGION";
            this.REGION.Size = new System.Drawing.Size(281, 21);
            this.REGION.StringValue = "";
            this.REGION.TabIndex = 2;
            this.REGION.TagVelnotro = "FSSM_REGION";
            // 
            // URBAN
            // 
            this.URBAN.AllowMultiVarSelect = false;
            this.URBAN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.URBAN.EditEnabled = true;
            this.URBAN.InputWidth = 120;
            this.URBAN.LabelHidden = false;
            this.URBAN.Location = new System.Drawing.Point(3, 57);
            this.URBAN.Name = "URBAN";
            this.URBAN.Size = new System.Drawing.Size(281, 21);
            this.URBAN.StringValue = "";
            this.URBAN.TabIndex = 4;
            this.URBAN.TagVelnotro = "FSSM_URBAN";
            // 
            // HHSIZE
            // 
            this.HHSIZE.AllowMultiVarSelect = false;
            this.HHSIZE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HHSIZE.EditEnabled = true;
            this.HHSIZE.InputWidth = 120;
            this.HHSIZE.LabelHidden = false;
            this.HHSIZE.Location = new System.Drawing.Point(290, 3);
            this.HHSIZE.Name = "HHSIZE";
            this.HHSIZE.Size = new System.Drawing.Size(281, 21);
            this.HHSIZE.StringValue = "";
            this.HHSIZE.TabIndex = 1;
            this.HHSIZE.TagVelnotro = "FSSM_HHSIZE";
            // 
            // HHSIZEC
            // 
            this.HHSIZEC.AllowMultiVarSelect = false;
            this.HHSIZEC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HHSIZEC.EditEnabled = true;
            this.HHSIZEC.InputWidth = 120;
            this.HHSIZEC.LabelHidden = false;
            this.HHSIZEC.Location = new System.Drawing.Point(290, 30);
            this.HHSIZEC.Name = "HHSIZEC";
            this.HHSIZEC.Size = new System.Drawing.Size(281, 21);
            this.HHSIZEC.StringValue = "";
            this.HHSIZEC.TabIndex = 3;
            this.HHSIZEC.TagVelnotro = "FSSM_HHSIZEC";
            // 
            // PARTAKERS
            // 
            this.PARTAKERS.AllowMultiVarSelect = false;
            this.PARTAKERS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PARTAKERS.EditEnabled = true;
            this.PARTAKERS.InputWidth = 120;
            this.PARTAKERS.LabelHidden = false;
            this.PARTAKERS.Location = new System.Drawing.Point(290, 57);
            this.PARTAKERS.Name = "PARTAKERS";
            this.PARTAKERS.Size = new System.Drawing.Size(281, 21);
            this.PARTAKERS.StringValue = "";
            this.PARTAKERS.TabIndex = 5;
            this.PARTAKERS.TagVelnotro = "PARTAKERS";
            // 
            // THHCEXP
            // 
            this.THHCEXP.AllowMultiVarSelect = false;
            this.THHCEXP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.THHCEXP.EditEnabled = true;
            this.THHCEXP.InputWidth = 120;
            this.THHCEXP.LabelHidden = false;
            this.THHCEXP.Location = new System.Drawing.Point(3, 84);
            this.THHCEXP.Name = "THHCEXP";
            this.THHCEXP.Size = new System.Drawing.Size(281, 21);
            this.THHCEXP.StringValue = "";
            this.THHCEXP.TabIndex = 6;
            this.THHCEXP.TagVelnotro = "FSSM_THHCEXP";
            // 
            // THHINC
            // 
            this.THHINC.AllowMultiVarSelect = false;
            this.THHINC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.THHINC.EditEnabled = true;
            this.THHINC.InputWidth = 120;
            this.THHINC.LabelHidden = false;
            this.THHINC.Location = new System.Drawing.Point(290, 84);
            this.THHINC.Name = "THHINC";
            this.THHINC.Size = new System.Drawing.Size(281, 21);
            this.THHINC.StringValue = "";
            this.THHINC.TabIndex = 7;
            this.THHINC.TagVelnotro = "FSSM_THHINC";
            // 
            // HHWEIGHT
            // 
            this.HHWEIGHT.AllowMultiVarSelect = false;
            this.HHWEIGHT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HHWEIGHT.EditEnabled = true;
            this.HHWEIGHT.InputWidth = 120;
            this.HHWEIGHT.LabelHidden = false;
            this.HHWEIGHT.Location = new System.Drawing.Point(3, 111);
            this.HHWEIGHT.Name = "HHWEIGHT";
            this.HHWEIGHT.Size = new System.Drawing.Size(281, 24);
            this.HHWEIGHT.StringValue = "";
            this.HHWEIGHT.TabIndex = 8;
            this.HHWEIGHT.TagVelnotro = "FSSM_HHWEIGHT";
            // 
            // PgHead
            // 
            this.PgHead.Controls.Add(this.groupBox5);
            this.PgHead.Controls.Add(this.gbCustomVars);
            this.PgHead.ImageIndex = 1;
            this.PgHead.Location = new System.Drawing.Point(4, 23);
            this.PgHead.Name = "PgHead";
            this.PgHead.Padding = new System.Windows.Forms.Padding(3);
            this.PgHead.Size = new System.Drawing.Size(592, 323);
            this.PgHead.TabIndex = 2;
            this.PgHead.Text = "pgHead";
            this.PgHead.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.tableLayoutPanel3);
            this.groupBox5.Location = new System.Drawing.Point(6, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(580, 167);
            this.groupBox5.TabIndex = 1;
            this.groupBox5.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.HHGENDER, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.HMAGEC, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.EACT, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.OCC, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.EDU, 0, 4);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 5;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(574, 148);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // HHGENDER
            // 
            this.HHGENDER.AllowMultiVarSelect = false;
            this.HHGENDER.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HHGENDER.EditEnabled = true;
            this.HHGENDER.InputWidth = 120;
            this.HHGENDER.LabelHidden = false;
            this.HHGENDER.Location = new System.Drawing.Point(3, 3);
            this.HHGENDER.Name = "HHGENDER";
            this.HHGENDER.Size = new System.Drawing.Size(281, 21);
            this.HHGENDER.StringValue = "";
            this.HHGENDER.TabIndex = 9;
            this.HHGENDER.TagVelnotro = "FSSM_HHGENDER";
            // 
            // HMAGEC
            // 
            this.HMAGEC.AllowMultiVarSelect = false;
            this.HMAGEC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HMAGEC.EditEnabled = true;
            this.HMAGEC.InputWidth = 120;
            this.HMAGEC.LabelHidden = false;
            this.HMAGEC.Location = new System.Drawing.Point(3, 30);
            this.HMAGEC.Name = "HMAGEC";
            this.HMAGEC.Size = new System.Drawing.Size(281, 21);
            this.HMAGEC.StringValue = "";
            this.HMAGEC.TabIndex = 3;
            this.HMAGEC.TagVelnotro = "FSSM_HMAGEC";
            // 
            // EACT
            // 
            this.EACT.AllowMultiVarSelect = false;
            this.EACT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EACT.EditEnabled = true;
            this.EACT.InputWidth = 120;
            this.EACT.LabelHidden = false;
            this.EACT.Location = new System.Drawing.Point(3, 57);
            this.EACT.Name = "EACT";
            this.EACT.Size = new System.Drawing.Size(281, 21);
            this.EACT.StringValue = "";
            this.EACT.TabIndex = 5;
            this.EACT.TagVelnotro = "FSSM_EACT";
            // 
            // OCC
            // 
            this.OCC.AllowMultiVarSelect = false;
            this.OCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OCC.EditEnabled = true;
            this.OCC.InputWidth = 120;
            this.OCC.LabelHidden = false;
            this.OCC.Location = new System.Drawing.Point(3, 84);
            this.OCC.Name = "OCC";
            this.OCC.Size = new System.Drawing.Size(281, 21);
            this.OCC.StringValue = "";
            this.OCC.TabIndex = 7;
            this.OCC.TagVelnotro = "FSSM_OCC";
            // 
            // EDU
            // 
            this.EDU.AllowMultiVarSelect = false;
            this.EDU.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EDU.EditEnabled = true;
            this.EDU.InputWidth = 120;
            this.EDU.LabelHidden = false;
            this.EDU.Location = new System.Drawing.Point(3, 111);
            this.EDU.Name = "EDU";
            this.EDU.Size = new System.Drawing.Size(281, 34);
            this.EDU.StringValue = "";
            this.EDU.TabIndex = 8;
            this.EDU.TagVelnotro = "FSSM_EDU";
            // 
            // gbCustomVars
            // 
            this.gbCustomVars.Controls.Add(this.tableLayoutPanel16);
            this.gbCustomVars.Location = new System.Drawing.Point(6, 179);
            this.gbCustomVars.Name = "gbCustomVars";
            this.gbCustomVars.Size = new System.Drawing.Size(580, 77);
            this.gbCustomVars.TabIndex = 2;
            this.gbCustomVars.TabStop = false;
            // 
            // tableLayoutPanel16
            // 
            this.tableLayoutPanel16.ColumnCount = 2;
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel16.Controls.Add(this.CHMVAR1, 0, 0);
            this.tableLayoutPanel16.Controls.Add(this.CHMVAR2, 1, 0);
            this.tableLayoutPanel16.Controls.Add(this.CHMVAR3, 0, 1);
            this.tableLayoutPanel16.Controls.Add(this.CHMVAR4, 1, 1);
            this.tableLayoutPanel16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel16.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel16.Name = "tableLayoutPanel16";
            this.tableLayoutPanel16.RowCount = 2;
            this.tableLayoutPanel16.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel16.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel16.Size = new System.Drawing.Size(574, 58);
            this.tableLayoutPanel16.TabIndex = 0;
            // 
            // CHMVAR1
            // 
            this.CHMVAR1.AllowMultiVarSelect = false;
            this.CHMVAR1.EditEnabled = true;
            this.CHMVAR1.InputWidth = 120;
            this.CHMVAR1.LabelHidden = false;
            this.CHMVAR1.LabelTag = "CHMLBL1";
            this.CHMVAR1.Location = new System.Drawing.Point(3, 3);
            this.CHMVAR1.Name = "CHMVAR1";
            this.CHMVAR1.Size = new System.Drawing.Size(281, 21);
            this.CHMVAR1.StringValue = "";
            this.CHMVAR1.TabIndex = 9;
            this.CHMVAR1.TagVelnotro = "FSSM_VAR1";
            // 
            // CHMVAR2
            // 
            this.CHMVAR2.AllowMultiVarSelect = false;
            this.CHMVAR2.EditEnabled = true;
            this.CHMVAR2.InputWidth = 120;
            this.CHMVAR2.LabelHidden = false;
            this.CHMVAR2.LabelTag = "CHMLBL2";
            this.CHMVAR2.Location = new System.Drawing.Point(290, 3);
            this.CHMVAR2.Name = "CHMVAR2";
            this.CHMVAR2.Size = new System.Drawing.Size(281, 21);
            this.CHMVAR2.StringValue = "";
            this.CHMVAR2.TabIndex = 10;
            this.CHMVAR2.TagVelnotro = "FSSM_VAR2";
            // 
            // CHMVAR3
            // 
            this.CHMVAR3.AllowMultiVarSelect = false;
            this.CHMVAR3.EditEnabled = true;
            this.CHMVAR3.InputWidth = 120;
            this.CHMVAR3.LabelHidden = false;
            this.CHMVAR3.LabelTag = "CHMLBL3";
            this.CHMVAR3.Location = new System.Drawing.Point(3, 30);
            this.CHMVAR3.Name = "CHMVAR3";
            this.CHMVAR3.Size = new System.Drawing.Size(281, 21);
            this.CHMVAR3.StringValue = "";
            this.CHMVAR3.TabIndex = 11;
            this.CHMVAR3.TagVelnotro = "FSSM_VAR3";
            // 
            // CHMVAR4
            // 
            this.CHMVAR4.AllowMultiVarSelect = false;
            this.CHMVAR4.EditEnabled = true;
            this.CHMVAR4.InputWidth = 120;
            this.CHMVAR4.LabelHidden = false;
            this.CHMVAR4.LabelTag = "CHMLBL4";
            this.CHMVAR4.Location = new System.Drawing.Point(290, 30);
            this.CHMVAR4.Name = "CHMVAR4";
            this.CHMVAR4.Size = new System.Drawing.Size(281, 21);
            this.CHMVAR4.StringValue = "";
            this.CHMVAR4.TabIndex = 12;
            this.CHMVAR4.TagVelnotro = "FSSM_VAR4";
            // 
            // pgIndividual
            // 
            this.pgIndividual.Controls.Add(this.gbMicroNutri);
            this.pgIndividual.Controls.Add(this.groupBox6);
            this.pgIndividual.ImageIndex = 7;
            this.pgIndividual.Location = new System.Drawing.Point(4, 23);
            this.pgIndividual.Name = "pgIndividual";
            this.pgIndividual.Padding = new System.Windows.Forms.Padding(3);
            this.pgIndividual.Size = new System.Drawing.Size(592, 323);
            this.pgIndividual.TabIndex = 7;
            this.pgIndividual.Text = "tabPage1";
            this.pgIndividual.UseVisualStyleBackColor = true;
            // 
            // gbMicroNutri
            // 
            this.gbMicroNutri.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbMicroNutri.Controls.Add(this.tableLayoutPanel18);
            this.gbMicroNutri.Location = new System.Drawing.Point(7, 111);
            this.gbMicroNutri.Name = "gbMicroNutri";
            this.gbMicroNutri.Size = new System.Drawing.Size(579, 206);
            this.gbMicroNutri.TabIndex = 1;
            this.gbMicroNutri.TabStop = false;
            this.gbMicroNutri.Text = "gbMicroNutri";
            // 
            // tableLayoutPanel18
            // 
            this.tableLayoutPanel18.ColumnCount = 2;
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel18.Controls.Add(this.inputVarCombo1, 0, 0);
            this.tableLayoutPanel18.Controls.Add(this.inputVarCombo2, 0, 1);
            this.tableLayoutPanel18.Controls.Add(this.inputVarCombo3, 0, 2);
            this.tableLayoutPanel18.Controls.Add(this.inputVarCombo4, 0, 3);
            this.tableLayoutPanel18.Controls.Add(this.inputVarCombo5, 0, 4);
            this.tableLayoutPanel18.Controls.Add(this.inputVarCombo6, 1, 0);
            this.tableLayoutPanel18.Controls.Add(this.inputVarCombo7, 1, 1);
            this.tableLayoutPanel18.Controls.Add(this.inputVarCombo8, 1, 2);
            this.tableLayoutPanel18.Controls.Add(this.inputVarCombo9, 1, 3);
            this.tableLayoutPanel18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel18.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel18.Name = "tableLayoutPanel18";
            this.tableLayoutPanel18.RowCount = 6;
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel18.Size = new System.Drawing.Size(573, 187);
            this.tableLayoutPanel18.TabIndex = 0;
            // 
            // inputVarCombo1
            // 
            this.inputVarCombo1.AllowMultiVarSelect = false;
            this.inputVarCombo1.EditEnabled = true;
            this.inputVarCombo1.InputWidth = 120;
            this.inputVarCombo1.LabelHidden = false;
            this.inputVarCombo1.Location = new System.Drawing.Point(3, 3);
            this.inputVarCombo1.Name = "inputVarCombo1";
            this.inputVarCombo1.Size = new System.Drawing.Size(280, 21);
            this.inputVarCombo1.StringValue = "";
            this.inputVarCombo1.TabIndex = 6;
            this.inputVarCombo1.TagVelnotro = "REQ_VITAMIN_A";
            // 
            // inputVarCombo2
            // 
            this.inputVarCombo2.AllowMultiVarSelect = false;
            this.inputVarCombo2.EditEnabled = true;
            this.inputVarCombo2.InputWidth = 120;
            this.inputVarCombo2.LabelHidden = false;
            this.inputVarCombo2.Location = new System.Drawing.Point(3, 32);
            this.inputVarCombo2.Name = "inputVarCombo2";
            this.inputVarCombo2.Size = new System.Drawing.Size(280, 21);
            this.inputVarCombo2.StringValue = "";
            this.inputVarCombo2.TabIndex = 7;
            this.inputVarCombo2.TagVelnotro = "REQ_VITAMIN_C";
            // 
            // inputVarCombo3
            // 
            this.inputVarCombo3.AllowMultiVarSelect = false;
            this.inputVarCombo3.EditEnabled = true;
            this.inputVarCombo3.InputWidth = 120;
            this.inputVarCombo3.LabelHidden = false;
            this.inputVarCombo3.Location = new System.Drawing.Point(3, 61);
            this.inputVarCombo3.Name = "inputVarCombo3";
            this.inputVarCombo3.Size = new System.Drawing.Size(280, 21);
            this.inputVarCombo3.StringValue = "";
            this.inputVarCombo3.TabIndex = 8;
            this.inputVarCombo3.TagVelnotro = "REQ_VITAMIN_B1";
            // 
            // inputVarCombo4
            // 
            this.inputVarCombo4.AllowMultiVarSelect = false;
            this.inputVarCombo4.EditEnabled = true;
            this.inputVarCombo4.InputWidth = 120;
            this.inputVarCombo4.LabelHidden = false;
            this.inputVarCombo4.Location = new System.Drawing.Point(3, 90);
            this.inputVarCombo4.Name = "inputVarCombo4";
            this.inputVarCombo4.Size = new System.Drawing.Size(280, 21);
            this.inputVarCombo4.StringValue = "";
            this.inputVarCombo4.TabIndex = 9;
            this.inputVarCombo4.TagVelnotro = "REQ_VITAMIN_B2";
            // 
            // inputVarCombo5
            // 
            this.inputVarCombo5.AllowMultiVarSelect = false;
            this.inputVarCombo5.EditEnabled = true;
            this.inputVarCombo5.InputWidth = 120;
            this.inputVarCombo5.LabelHidden = false;
            this.inputVarCombo5.Location = new System.Drawing.Point(3, 119);
            this.inputVarCombo5.Name = "inputVarCombo5";
            this.inputVarCombo5.Size = new System.Drawing.Size(280, 21);
            this.inputVarCombo5.StringValue = "";
            this.inputVarCombo5.TabIndex = 10;
            this.inputVarCombo5.TagVelnotro = "REQ_VITAMIN_B6";
            // 
            // inputVarCombo6
            // 
            this.inputVarCombo6.AllowMultiVarSelect = false;
            this.inputVarCombo6.EditEnabled = true;
            this.inputVarCombo6.InputWidth = 120;
            this.inputVarCombo6.LabelHidden = false;
            this.inputVarCombo6.Location = new System.Drawing.Point(289, 3);
            this.inputVarCombo6.Name = "inputVarCombo6";
            this.inputVarCombo6.Size = new System.Drawing.Size(281, 21);
            this.inputVarCombo6.StringValue = "";
            this.inputVarCombo6.TabIndex = 11;
            this.inputVarCombo6.TagVelnotro = "REQ_VITAMIN_B12";
            // 
            // inputVarCombo7
            // 
            this.inputVarCombo7.AllowMultiVarSelect = false;
            this.inputVarCombo7.EditEnabled = true;
            this.inputVarCombo7.InputWidth = 120;
            this.inputVarCombo7.LabelHidden = false;
            this.inputVarCombo7.Location = new System.Drawing.Point(289, 32);
            this.inputVarCombo7.Name = "inputVarCombo7";
            this.inputVarCombo7.Size = new System.Drawing.Size(281, 21);
            this.inputVarCombo7.StringValue = "";
            this.inputVarCombo7.TabIndex = 12;
            this.inputVarCombo7.TagVelnotro = "REQ_CALCIUM";
            // 
            // inputVarCombo8
            // 
            this.inputVarCombo8.AllowMultiVarSelect = false;
            this.inputVarCombo8.EditEnabled = true;
            this.inputVarCombo8.InputWidth = 120;
            this.inputVarCombo8.LabelHidden = false;
            this.inputVarCombo8.Location = new System.Drawing.Point(289, 61);
            this.inputVarCombo8.Name = "inputVarCombo8";
            this.inputVarCombo8.Size = new System.Drawing.Size(281, 21);
            this.inputVarCombo8.StringValue = "";
            this.inputVarCombo8.TabIndex = 13;
            this.inputVarCombo8.TagVelnotro = "REQ_ZINC_U";
            // 
            // inputVarCombo9
            // 
            this.inputVarCombo9.AllowMultiVarSelect = false;
            this.inputVarCombo9.EditEnabled = true;
            this.inputVarCombo9.InputWidth = 120;
            this.inputVarCombo9.LabelHidden = false;
            this.inputVarCombo9.Location = new System.Drawing.Point(289, 90);
            this.inputVarCombo9.Name = "inputVarCombo9";
            this.inputVarCombo9.Size = new System.Drawing.Size(281, 21);
            this.inputVarCombo9.StringValue = "";
            this.inputVarCombo9.TabIndex = 14;
            this.inputVarCombo9.TagVelnotro = "REQ_ZINC_R";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.tableLayoutPanel17);
            this.groupBox6.Location = new System.Drawing.Point(6, 6);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(580, 99);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            // 
            // tableLayoutPanel17
            // 
            this.tableLayoutPanel17.ColumnCount = 2;
            this.tableLayoutPanel17.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel17.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel17.Controls.Add(this.PHHID, 0, 0);
            this.tableLayoutPanel17.Controls.Add(this.GENDER, 0, 1);
            this.tableLayoutPanel17.Controls.Add(this.AGE, 1, 0);
            this.tableLayoutPanel17.Controls.Add(this.HEIGHT, 1, 1);
            this.tableLayoutPanel17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel17.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel17.Name = "tableLayoutPanel17";
            this.tableLayoutPanel17.RowCount = 3;
            this.tableLayoutPanel17.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel17.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel17.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel17.Size = new System.Drawing.Size(574, 80);
            this.tableLayoutPanel17.TabIndex = 0;
            // 
            // PHHID
            // 
            this.PHHID.AllowMultiVarSelect = false;
            this.PHHID.EditEnabled = true;
            this.PHHID.InputWidth = 120;
            this.PHHID.LabelHidden = false;
            this.PHHID.Location = new System.Drawing.Point(3, 3);
            this.PHHID.Name = "PHHID";
            this.PHHID.Size = new System.Drawing.Size(281, 21);
            this.PHHID.StringValue = "";
            this.PHHID.TabIndex = 1;
            this.PHHID.TagVelnotro = "FSSM_PHHID";
            // 
            // GENDER
            // 
            this.GENDER.AllowMultiVarSelect = false;
            this.GENDER.EditEnabled = true;
            this.GENDER.InputWidth = 120;
            this.GENDER.LabelHidden = false;
            this.GENDER.Location = new System.Drawing.Point(3, 32);
            this.GENDER.Name = "GENDER";
            this.GENDER.Size = new System.Drawing.Size(281, 21);
            this.GENDER.StringValue = "";
            this.GENDER.TabIndex = 5;
            this.GENDER.TagVelnotro = "FSSM_GENDER";
            // 
            // AGE
            // 
            this.AGE.AllowMultiVarSelect = false;
            this.AGE.EditEnabled = true;
            this.AGE.InputWidth = 120;
            this.AGE.LabelHidden = false;
            this.AGE.Location = new System.Drawing.Point(290, 3);
            this.AGE.Name = "AGE";
            this.AGE.Size = new System.Drawing.Size(281, 21);
            this.AGE.StringValue = "";
            this.AGE.TabIndex = 6;
            this.AGE.TagVelnotro = "FSSM_AGE";
            // 
            // HEIGHT
            // 
            this.HEIGHT.AllowMultiVarSelect = false;
            this.HEIGHT.EditEnabled = true;
            this.HEIGHT.InputWidth = 120;
            this.HEIGHT.LabelHidden = false;
            this.HEIGHT.Location = new System.Drawing.Point(290, 32);
            this.HEIGHT.Name = "HEIGHT";
            this.HEIGHT.Size = new System.Drawing.Size(281, 21);
            this.HEIGHT.StringValue = "";
            this.HEIGHT.TabIndex = 7;
            this.HEIGHT.TagVelnotro = "FSSM_HEIGHT";
            // 
            // PgFood
            // 
            this.PgFood.Controls.Add(this.tableLayoutPanel2);
            this.PgFood.ImageIndex = 2;
            this.PgFood.Location = new System.Drawing.Point(4, 23);
            this.PgFood.Name = "PgFood";
            this.PgFood.Padding = new System.Windows.Forms.Padding(3);
            this.PgFood.Size = new System.Drawing.Size(592, 323);
            this.PgFood.TabIndex = 1;
            this.PgFood.Text = "Food";
            this.PgFood.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.inputVarCombo14, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.inputVarCombo13, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.inputVarCombo12, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.inputVarCombo10, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.FHHID, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.comboboxInput1, 0, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 7;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(586, 317);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // inputVarCombo14
            // 
            this.inputVarCombo14.AllowMultiVarSelect = false;
            this.inputVarCombo14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarCombo14.EditEnabled = true;
            this.inputVarCombo14.InputWidth = 120;
            this.inputVarCombo14.LabelHidden = false;
            this.inputVarCombo14.Location = new System.Drawing.Point(3, 138);
            this.inputVarCombo14.Name = "inputVarCombo14";
            this.inputVarCombo14.Size = new System.Drawing.Size(287, 21);
            this.inputVarCombo14.StringValue = "";
            this.inputVarCombo14.TabIndex = 5;
            this.inputVarCombo14.TagVelnotro = "FSSM_FSOURCE";
            // 
            // inputVarCombo13
            // 
            this.inputVarCombo13.AllowMultiVarSelect = false;
            this.inputVarCombo13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarCombo13.EditEnabled = true;
            this.inputVarCombo13.InputWidth = 120;
            this.inputVarCombo13.LabelHidden = false;
            this.inputVarCombo13.Location = new System.Drawing.Point(3, 111);
            this.inputVarCombo13.Name = "inputVarCombo13";
            this.inputVarCombo13.Size = new System.Drawing.Size(287, 21);
            this.inputVarCombo13.StringValue = "";
            this.inputVarCombo13.TabIndex = 4;
            this.inputVarCombo13.TagVelnotro = "FSSM_FMONVA";
            // 
            // inputVarCombo12
            // 
            this.inputVarCombo12.AllowMultiVarSelect = false;
            this.inputVarCombo12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarCombo12.EditEnabled = true;
            this.inputVarCombo12.InputWidth = 120;
            this.inputVarCombo12.LabelHidden = false;
            this.inputVarCombo12.Location = new System.Drawing.Point(3, 84);
            this.inputVarCombo12.Name = "inputVarCombo12";
            this.inputVarCombo12.Size = new System.Drawing.Size(287, 21);
            this.inputVarCombo12.StringValue = "";
            this.inputVarCombo12.TabIndex = 3;
            this.inputVarCombo12.TagVelnotro = "FSSM_FQUANTY";
            // 
            // inputVarCombo10
            // 
            this.inputVarCombo10.AllowMultiVarSelect = false;
            this.inputVarCombo10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputVarCombo10.EditEnabled = true;
            this.inputVarCombo10.InputWidth = 120;
            this.inputVarCombo10.LabelHidden = false;
            this.inputVarCombo10.Location = new System.Drawing.Point(3, 30);
            this.inputVarCombo10.Name = "inputVarCombo10";
            this.inputVarCombo10.Size = new System.Drawing.Size(287, 21);
            this.inputVarCombo10.StringValue = "";
            this.inputVarCombo10.TabIndex = 1;
            this.inputVarCombo10.TagVelnotro = "FSSM_FITEM";
            // 
            // FHHID
            // 
            this.FHHID.AllowMultiVarSelect = false;
            this.FHHID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FHHID.EditEnabled = true;
            this.FHHID.InputWidth = 120;
            this.FHHID.LabelHidden = false;
            this.FHHID.Location = new System.Drawing.Point(3, 3);
            this.FHHID.Name = "FHHID";
            this.FHHID.Size = new System.Drawing.Size(287, 21);
            this.FHHID.StringValue = "";
            this.FHHID.TabIndex = 0;
            this.FHHID.TagVelnotro = "FSSM_FHHID";
            // 
            // comboboxInput1
            // 
            this.comboboxInput1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboboxInput1.EditEnabled = true;
            this.comboboxInput1.InputWidth = 120;
            this.comboboxInput1.LabelHidden = false;
            this.comboboxInput1.Location = new System.Drawing.Point(3, 57);
            this.comboboxInput1.Name = "comboboxInput1";
            this.comboboxInput1.Size = new System.Drawing.Size(287, 21);
            this.comboboxInput1.StringValue = "-1";
            this.comboboxInput1.TabIndex = 2;
            this.comboboxInput1.TagVelnotro = "FSSM_OPTUNIT";
            // 
            // pgCountry1
            // 
            this.pgCountry1.Controls.Add(this.tableLayoutPanel4);
            this.pgCountry1.ImageIndex = 3;
            this.pgCountry1.Location = new System.Drawing.Point(4, 23);
            this.pgCountry1.Name = "pgCountry1";
            this.pgCountry1.Padding = new System.Windows.Forms.Padding(3);
            this.pgCountry1.Size = new System.Drawing.Size(592, 323);
            this.pgCountry1.TabIndex = 3;
            this.pgCountry1.Text = "tabPage1";
            this.pgCountry1.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.NCTITEM, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.NCTGRP, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.REFUSE, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.DIETARY_DIV, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.GB_KCALSPEC, 0, 3);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 139F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(586, 317);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // NCTITEM
            // 
            this.NCTITEM.AllowMultiVarSelect = false;
            this.NCTITEM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NCTITEM.EditEnabled = true;
            this.NCTITEM.InputWidth = 120;
            this.NCTITEM.LabelHidden = false;
            this.NCTITEM.Location = new System.Drawing.Point(3, 3);
            this.NCTITEM.Name = "NCTITEM";
            this.NCTITEM.Size = new System.Drawing.Size(287, 21);
            this.NCTITEM.StringValue = "";
            this.NCTITEM.TabIndex = 0;
            this.NCTITEM.TagVelnotro = "FSSM_NCTITEM";
            // 
            // NCTGRP
            // 
            this.NCTGRP.AllowMultiVarSelect = false;
            this.NCTGRP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NCTGRP.EditEnabled = true;
            this.NCTGRP.InputWidth = 120;
            this.NCTGRP.LabelHidden = false;
            this.NCTGRP.Location = new System.Drawing.Point(3, 30);
            this.NCTGRP.Name = "NCTGRP";
            this.NCTGRP.Size = new System.Drawing.Size(287, 21);
            this.NCTGRP.StringValue = "";
            this.NCTGRP.TabIndex = 1;
            this.NCTGRP.TagVelnotro = "FSSM_NCTGRP";
            // 
            // REFUSE
            // 
            this.REFUSE.AllowMultiVarSelect = false;
            this.REFUSE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.REFUSE.EditEnabled = true;
            this.REFUSE.InputWidth = 120;
            this.REFUSE.LabelHidden = false;
            this.REFUSE.Location = new System.Drawing.Point(3, 57);
            this.REFUSE.Name = "REFUSE";
            this.REFUSE.Size = new System.Drawing.Size(287, 21);
            this.REFUSE.StringValue = "";
            this.REFUSE.TabIndex = 2;
            this.REFUSE.TagVelnotro = "FSSM_REFUSE";
            // 
            // DIETARY_DIV
            // 
            this.DIETARY_DIV.AllowMultiVarSelect = false;
            this.DIETARY_DIV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DIETARY_DIV.EditEnabled = true;
            this.DIETARY_DIV.InputWidth = 120;
            this.DIETARY_DIV.LabelHidden = false;
            this.DIETARY_DIV.Location = new System.Drawing.Point(296, 3);
            this.DIETARY_DIV.Name = "DIETARY_DIV";
            this.DIETARY_DIV.Size = new System.Drawing.Size(287, 21);
            this.DIETARY_DIV.StringValue = "";
            this.DIETARY_DIV.TabIndex = 15;
            this.DIETARY_DIV.TagVelnotro = "DIETARY_DIV";
            // 
            // GB_KCALSPEC
            // 
            this.tableLayoutPanel4.SetColumnSpan(this.GB_KCALSPEC, 2);
            this.GB_KCALSPEC.Controls.Add(this.tableLayoutPanel8);
            this.GB_KCALSPEC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GB_KCALSPEC.Location = new System.Drawing.Point(3, 84);
            this.GB_KCALSPEC.Name = "GB_KCALSPEC";
            this.GB_KCALSPEC.Size = new System.Drawing.Size(580, 230);
            this.GB_KCALSPEC.TabIndex = 14;
            this.GB_KCALSPEC.TabStop = false;
            this.GB_KCALSPEC.Text = "GB_KCALSPEC";
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 2;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel8.Controls.Add(this.unboxedRadioInput1, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.FDPRO, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.FDFAT, 0, 2);
            this.tableLayoutPanel8.Controls.Add(this.FDCAR, 0, 3);
            this.tableLayoutPanel8.Controls.Add(this.FDKCAL, 1, 1);
            this.tableLayoutPanel8.Controls.Add(this.FDALC, 0, 4);
            this.tableLayoutPanel8.Controls.Add(this.FDFIB, 0, 5);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 6;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel8.Size = new System.Drawing.Size(574, 211);
            this.tableLayoutPanel8.TabIndex = 0;
            // 
            // unboxedRadioInput1
            // 
            this.unboxedRadioInput1.ButtonsFlow = System.Windows.Forms.FlowDirection.LeftToRight;
            this.tableLayoutPanel8.SetColumnSpan(this.unboxedRadioInput1, 2);
            this.unboxedRadioInput1.ControlWidth = 280;
            this.unboxedRadioInput1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.unboxedRadioInput1.EditEnabled = true;
            this.unboxedRadioInput1.Location = new System.Drawing.Point(3, 3);
            this.unboxedRadioInput1.Name = "unboxedRadioInput1";
            this.unboxedRadioInput1.Size = new System.Drawing.Size(568, 21);
            this.unboxedRadioInput1.StringValue = "";
            this.unboxedRadioInput1.TabIndex = 3;
            this.unboxedRadioInput1.TagVelnotro = "FSSM_KCALSPEC";
            this.unboxedRadioInput1.InputTextChanged += new System.EventHandler(this.UnboxedRadioInput1InputTextChanged);
            // 
            // FDPRO
            // 
            this.FDPRO.AllowMultiVarSelect = false;
            this.FDPRO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FDPRO.EditEnabled = true;
            this.FDPRO.InputWidth = 120;
            this.FDPRO.LabelHidden = false;
            this.FDPRO.Location = new System.Drawing.Point(3, 30);
            this.FDPRO.Name = "FDPRO";
            this.FDPRO.Size = new System.Drawing.Size(281, 21);
            this.FDPRO.StringValue = "";
            this.FDPRO.TabIndex = 4;
            this.FDPRO.TagVelnotro = "FSSM_FDPRO";
            // 
            // FDFAT
            // 
            this.FDFAT.AllowMultiVarSelect = false;
            this.FDFAT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FDFAT.EditEnabled = true;
            this.FDFAT.InputWidth = 120;
            this.FDFAT.LabelHidden = false;
            this.FDFAT.Location = new System.Drawing.Point(3, 57);
            this.FDFAT.Name = "FDFAT";
            this.FDFAT.Size = new System.Drawing.Size(281, 21);
            this.FDFAT.StringValue = "";
            this.FDFAT.TabIndex = 6;
            this.FDFAT.TagVelnotro = "FSSM_FDFAT";
            // 
            // FDCAR
            // 
            this.FDCAR.AllowMultiVarSelect = false;
            this.FDCAR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FDCAR.EditEnabled = true;
            this.FDCAR.InputWidth = 120;
            this.FDCAR.LabelHidden = false;
            this.FDCAR.Location = new System.Drawing.Point(3, 84);
            this.FDCAR.Name = "FDCAR";
            this.FDCAR.Size = new System.Drawing.Size(281, 21);
            this.FDCAR.StringValue = "";
            this.FDCAR.TabIndex = 7;
            this.FDCAR.TagVelnotro = "FSSM_FDCAR";
            // 
            // FDKCAL
            // 
            this.FDKCAL.AllowMultiVarSelect = false;
            this.FDKCAL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FDKCAL.EditEnabled = true;
            this.FDKCAL.InputWidth = 120;
            this.FDKCAL.LabelHidden = false;
            this.FDKCAL.Location = new System.Drawing.Point(290, 30);
            this.FDKCAL.Name = "FDKCAL";
            this.FDKCAL.Size = new System.Drawing.Size(281, 21);
            this.FDKCAL.StringValue = "";
            this.FDKCAL.TabIndex = 5;
            this.FDKCAL.TagVelnotro = "FSSM_FDKCAL";
            // 
            // FDALC
            // 
            this.FDALC.AllowMultiVarSelect = false;
            this.FDALC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FDALC.EditEnabled = true;
            this.FDALC.InputWidth = 120;
            this.FDALC.LabelHidden = false;
            this.FDALC.Location = new System.Drawing.Point(3, 111);
            this.FDALC.Name = "FDALC";
            this.FDALC.Size = new System.Drawing.Size(281, 21);
            this.FDALC.StringValue = "";
            this.FDALC.TabIndex = 8;
            this.FDALC.TagVelnotro = "FSSM_FDALC";
            // 
            // FDFIB
            // 
            this.FDFIB.AllowMultiVarSelect = false;
            this.FDFIB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FDFIB.EditEnabled = true;
            this.FDFIB.InputWidth = 120;
            this.FDFIB.LabelHidden = false;
            this.FDFIB.Location = new System.Drawing.Point(3, 138);
            this.FDFIB.Name = "FDFIB";
            this.FDFIB.Size = new System.Drawing.Size(281, 70);
            this.FDFIB.StringValue = "";
            this.FDFIB.TabIndex = 9;
            this.FDFIB.TagVelnotro = "FSSM_FDFIB";
            // 
            // pgCountry2
            // 
            this.pgCountry2.Controls.Add(this.tableLayoutPanel10);
            this.pgCountry2.ImageIndex = 4;
            this.pgCountry2.Location = new System.Drawing.Point(4, 23);
            this.pgCountry2.Name = "pgCountry2";
            this.pgCountry2.Padding = new System.Windows.Forms.Padding(3);
            this.pgCountry2.Size = new System.Drawing.Size(592, 323);
            this.pgCountry2.TabIndex = 4;
            this.pgCountry2.Text = "tabPage2";
            this.pgCountry2.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel10
            // 
            this.tableLayoutPanel10.ColumnCount = 1;
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel10.Controls.Add(this.groupBox2, 0, 0);
            this.tableLayoutPanel10.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel10.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.tableLayoutPanel10.RowCount = 3;
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 165F));
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel10.Size = new System.Drawing.Size(586, 317);
            this.tableLayoutPanel10.TabIndex = 3;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel5);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(580, 159);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Tag = "GB_VITAMINS";
            this.groupBox2.Text = "Vitamins";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Controls.Add(this.RETINOL, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.BETACAR, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.RAEVITA, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.VIT_C, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.VIT_B1, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.VIT_B2, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.VIT_B6, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.VIT_B12, 1, 3);
            this.tableLayoutPanel5.Controls.Add(this.FOLATE, 0, 4);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 5;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(574, 140);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // RETINOL
            // 
            this.RETINOL.AllowMultiVarSelect = false;
            this.RETINOL.EditEnabled = true;
            this.RETINOL.InputWidth = 120;
            this.RETINOL.LabelHidden = false;
            this.RETINOL.Location = new System.Drawing.Point(3, 3);
            this.RETINOL.Name = "RETINOL";
            this.RETINOL.Size = new System.Drawing.Size(281, 21);
            this.RETINOL.StringValue = "";
            this.RETINOL.TabIndex = 0;
            this.RETINOL.TagVelnotro = "FSSM_RETINOL";
            // 
            // BETACAR
            // 
            this.BETACAR.AllowMultiVarSelect = false;
            this.BETACAR.EditEnabled = true;
            this.BETACAR.InputWidth = 120;
            this.BETACAR.LabelHidden = false;
            this.BETACAR.Location = new System.Drawing.Point(3, 30);
            this.BETACAR.Name = "BETACAR";
            this.BETACAR.Size = new System.Drawing.Size(281, 21);
            this.BETACAR.StringValue = "";
            this.BETACAR.TabIndex = 2;
            this.BETACAR.TagVelnotro = "FSSM_BETACAR";
            // 
            // RAEVITA
            // 
            this.RAEVITA.AllowMultiVarSelect = false;
            this.RAEVITA.EditEnabled = true;
            this.RAEVITA.InputWidth = 120;
            this.RAEVITA.LabelHidden = false;
            this.RAEVITA.Location = new System.Drawing.Point(3, 57);
            this.RAEVITA.Name = "RAEVITA";
            this.RAEVITA.Size = new System.Drawing.Size(281, 21);
            this.RAEVITA.StringValue = "";
            this.RAEVITA.TabIndex = 4;
            this.RAEVITA.TagVelnotro = "FSSM_RAEVITA";
            // 
            // VIT_C
            // 
            this.VIT_C.AllowMultiVarSelect = false;
            this.VIT_C.EditEnabled = true;
            this.VIT_C.InputWidth = 120;
            this.VIT_C.LabelHidden = false;
            this.VIT_C.Location = new System.Drawing.Point(3, 84);
            this.VIT_C.Name = "VIT_C";
            this.VIT_C.Size = new System.Drawing.Size(281, 21);
            this.VIT_C.StringValue = "";
            this.VIT_C.TabIndex = 6;
            this.VIT_C.TagVelnotro = "FSSM_VIT_C";
            // 
            // VIT_B1
            // 
            this.VIT_B1.AllowMultiVarSelect = false;
            this.VIT_B1.EditEnabled = true;
            this.VIT_B1.InputWidth = 120;
            this.VIT_B1.LabelHidden = false;
            this.VIT_B1.Location = new System.Drawing.Point(290, 3);
            this.VIT_B1.Name = "VIT_B1";
            this.VIT_B1.Size = new System.Drawing.Size(281, 21);
            this.VIT_B1.StringValue = "";
            this.VIT_B1.TabIndex = 1;
            this.VIT_B1.TagVelnotro = "FSSM_VIT_B1";
            // 
            // VIT_B2
            // 
            this.VIT_B2.AllowMultiVarSelect = false;
            this.VIT_B2.EditEnabled = true;
            this.VIT_B2.InputWidth = 120;
            this.VIT_B2.LabelHidden = false;
            this.VIT_B2.Location = new System.Drawing.Point(290, 30);
            this.VIT_B2.Name = "VIT_B2";
            this.VIT_B2.Size = new System.Drawing.Size(281, 21);
            this.VIT_B2.StringValue = "";
            this.VIT_B2.TabIndex = 3;
            this.VIT_B2.TagVelnotro = "FSSM_VIT_B2";
            // 
            // VIT_B6
            // 
            this.VIT_B6.AllowMultiVarSelect = false;
            this.VIT_B6.EditEnabled = true;
            this.VIT_B6.InputWidth = 120;
            this.VIT_B6.LabelHidden = false;
            this.VIT_B6.Location = new System.Drawing.Point(290, 57);
            this.VIT_B6.Name = "VIT_B6";
            this.VIT_B6.Size = new System.Drawing.Size(281, 21);
            this.VIT_B6.StringValue = "";
            this.VIT_B6.TabIndex = 5;
            this.VIT_B6.TagVelnotro = "FSSM_VIT_B6";
            // 
            // VIT_B12
            // 
            this.VIT_B12.AllowMultiVarSelect = false;
            this.VIT_B12.EditEnabled = true;
            this.VIT_B12.InputWidth = 120;
            this.VIT_B12.LabelHidden = false;
            this.VIT_B12.Location = new System.Drawing.Point(290, 84);
            this.VIT_B12.Name = "VIT_B12";
            this.VIT_B12.Size = new System.Drawing.Size(281, 21);
            this.VIT_B12.StringValue = "";
            this.VIT_B12.TabIndex = 7;
            this.VIT_B12.TagVelnotro = "FSSM_VIT_B12";
            // 
            // FOLATE
            // 
            this.FOLATE.AllowMultiVarSelect = false;
            this.FOLATE.EditEnabled = true;
            this.FOLATE.InputWidth = 120;
            this.FOLATE.LabelHidden = false;
            this.FOLATE.Location = new System.Drawing.Point(3, 111);
            this.FOLATE.Name = "FOLATE";
            this.FOLATE.Size = new System.Drawing.Size(281, 21);
            this.FOLATE.StringValue = "";
            this.FOLATE.TabIndex = 8;
            this.FOLATE.TagVelnotro = "FSSM_FOLATE";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel9);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 168);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(580, 104);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "GB_MINERALS";
            this.groupBox1.Text = "Minerals";
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.ColumnCount = 2;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel9.Controls.Add(this.FE_ANIM, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.FE_NANIM, 1, 0);
            this.tableLayoutPanel9.Controls.Add(this.FE_HAEM, 0, 1);
            this.tableLayoutPanel9.Controls.Add(this.FE_NHAEM, 1, 1);
            this.tableLayoutPanel9.Controls.Add(this.CALCIUM, 0, 2);
            this.tableLayoutPanel9.Controls.Add(this.ZINC, 1, 2);
            this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel9.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 3;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel9.Size = new System.Drawing.Size(574, 85);
            this.tableLayoutPanel9.TabIndex = 0;
            // 
            // FE_ANIM
            // 
            this.FE_ANIM.AllowMultiVarSelect = false;
            this.FE_ANIM.EditEnabled = true;
            this.FE_ANIM.InputWidth = 120;
            this.FE_ANIM.LabelHidden = false;
            this.FE_ANIM.Location = new System.Drawing.Point(3, 3);
            this.FE_ANIM.Name = "FE_ANIM";
            this.FE_ANIM.Size = new System.Drawing.Size(281, 21);
            this.FE_ANIM.StringValue = "";
            this.FE_ANIM.TabIndex = 9;
            this.FE_ANIM.TagVelnotro = "FSSM_FE_ANIM";
            // 
            // FE_NANIM
            // 
            this.FE_NANIM.AllowMultiVarSelect = false;
            this.FE_NANIM.EditEnabled = true;
            this.FE_NANIM.InputWidth = 120;
            this.FE_NANIM.LabelHidden = false;
            this.FE_NANIM.Location = new System.Drawing.Point(290, 3);
            this.FE_NANIM.Name = "FE_NANIM";
            this.FE_NANIM.Size = new System.Drawing.Size(281, 21);
            this.FE_NANIM.StringValue = "";
            this.FE_NANIM.TabIndex = 10;
            this.FE_NANIM.TagVelnotro = "FSSM_FE_NANIM";
            // 
            // FE_HAEM
            // 
            this.FE_HAEM.AllowMultiVarSelect = false;
            this.FE_HAEM.EditEnabled = true;
            this.FE_HAEM.InputWidth = 120;
            this.FE_HAEM.LabelHidden = false;
            this.FE_HAEM.Location = new System.Drawing.Point(3, 30);
            this.FE_HAEM.Name = "FE_HAEM";
            this.FE_HAEM.Size = new System.Drawing.Size(281, 21);
            this.FE_HAEM.StringValue = "";
            this.FE_HAEM.TabIndex = 11;
            this.FE_HAEM.TagVelnotro = "FSSM_FE_HAEM";
            // 
            // FE_NHAEM
            // 
            this.FE_NHAEM.AllowMultiVarSelect = false;
            this.FE_NHAEM.EditEnabled = true;
            this.FE_NHAEM.InputWidth = 120;
            this.FE_NHAEM.LabelHidden = false;
            this.FE_NHAEM.Location = new System.Drawing.Point(290, 30);
            this.FE_NHAEM.Name = "FE_NHAEM";
            this.FE_NHAEM.Size = new System.Drawing.Size(281, 21);
            this.FE_NHAEM.StringValue = "";
            this.FE_NHAEM.TabIndex = 12;
            this.FE_NHAEM.TagVelnotro = "FSSM_FE_NHAEM";
            // 
            // CALCIUM
            // 
            this.CALCIUM.AllowMultiVarSelect = false;
            this.CALCIUM.EditEnabled = true;
            this.CALCIUM.InputWidth = 120;
            this.CALCIUM.LabelHidden = false;
            this.CALCIUM.Location = new System.Drawing.Point(3, 57);
            this.CALCIUM.Name = "CALCIUM";
            this.CALCIUM.Size = new System.Drawing.Size(281, 21);
            this.CALCIUM.StringValue = "";
            this.CALCIUM.TabIndex = 13;
            this.CALCIUM.TagVelnotro = "FSSM_CALCIUM";
            // 
            // ZINC
            // 
            this.ZINC.AllowMultiVarSelect = false;
            this.ZINC.EditEnabled = true;
            this.ZINC.InputWidth = 120;
            this.ZINC.LabelHidden = false;
            this.ZINC.Location = new System.Drawing.Point(290, 57);
            this.ZINC.Name = "ZINC";
            this.ZINC.Size = new System.Drawing.Size(281, 21);
            this.ZINC.StringValue = "";
            this.ZINC.TabIndex = 14;
            this.ZINC.TagVelnotro = "FSSM_ZINC";
            // 
            // pgCountry3
            // 
            this.pgCountry3.Controls.Add(this.tableLayoutPanel6);
            this.pgCountry3.ImageIndex = 5;
            this.pgCountry3.Location = new System.Drawing.Point(4, 23);
            this.pgCountry3.Name = "pgCountry3";
            this.pgCountry3.Padding = new System.Windows.Forms.Padding(3);
            this.pgCountry3.Size = new System.Drawing.Size(592, 323);
            this.pgCountry3.TabIndex = 5;
            this.pgCountry3.Text = "tabPage1";
            this.pgCountry3.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Controls.Add(this.Var_FSSM_CYSTEINE, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.Var_FSSM_HISTID, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.Var_FSSM_ISOLEUC, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.Var_FSSM_LEUCINE, 0, 3);
            this.tableLayoutPanel6.Controls.Add(this.Var_FSSM_LYSINE, 0, 4);
            this.tableLayoutPanel6.Controls.Add(this.Var_FSSM_METHION, 0, 5);
            this.tableLayoutPanel6.Controls.Add(this.Var_FSSM_PHENIL, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.Var_FSSM_THREON, 1, 1);
            this.tableLayoutPanel6.Controls.Add(this.Var_FSSM_TRYPTO, 1, 2);
            this.tableLayoutPanel6.Controls.Add(this.Var_FSSM_TYROSINE, 1, 3);
            this.tableLayoutPanel6.Controls.Add(this.Var_FSSM_VALINE, 1, 4);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 12;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(586, 317);
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // Var_FSSM_CYSTEINE
            // 
            this.Var_FSSM_CYSTEINE.AllowMultiVarSelect = false;
            this.Var_FSSM_CYSTEINE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_CYSTEINE.EditEnabled = true;
            this.Var_FSSM_CYSTEINE.InputWidth = 120;
            this.Var_FSSM_CYSTEINE.LabelHidden = false;
            this.Var_FSSM_CYSTEINE.Location = new System.Drawing.Point(3, 3);
            this.Var_FSSM_CYSTEINE.Name = "Var_FSSM_CYSTEINE";
            this.Var_FSSM_CYSTEINE.Size = new System.Drawing.Size(287, 21);
            this.Var_FSSM_CYSTEINE.StringValue = "";
            this.Var_FSSM_CYSTEINE.TabIndex = 0;
            this.Var_FSSM_CYSTEINE.TagVelnotro = "FSSM_CYSTEINE";
            // 
            // Var_FSSM_HISTID
            // 
            this.Var_FSSM_HISTID.AllowMultiVarSelect = false;
            this.Var_FSSM_HISTID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_HISTID.EditEnabled = true;
            this.Var_FSSM_HISTID.InputWidth = 120;
            this.Var_FSSM_HISTID.LabelHidden = false;
            this.Var_FSSM_HISTID.Location = new System.Drawing.Point(3, 30);
            this.Var_FSSM_HISTID.Name = "Var_FSSM_HISTID";
            this.Var_FSSM_HISTID.Size = new System.Drawing.Size(287, 21);
            this.Var_FSSM_HISTID.StringValue = "";
            this.Var_FSSM_HISTID.TabIndex = 2;
            this.Var_FSSM_HISTID.TagVelnotro = "FSSM_HISTID";
            // 
            // Var_FSSM_ISOLEUC
            // 
            this.Var_FSSM_ISOLEUC.AllowMultiVarSelect = false;
            this.Var_FSSM_ISOLEUC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_ISOLEUC.EditEnabled = true;
            this.Var_FSSM_ISOLEUC.InputWidth = 120;
            this.Var_FSSM_ISOLEUC.LabelHidden = false;
            this.Var_FSSM_ISOLEUC.Location = new System.Drawing.Point(3, 57);
            this.Var_FSSM_ISOLEUC.Name = "Var_FSSM_ISOLEUC";
            this.Var_FSSM_ISOLEUC.Size = new System.Drawing.Size(287, 21);
            this.Var_FSSM_ISOLEUC.StringValue = "";
            this.Var_FSSM_ISOLEUC.TabIndex = 4;
            this.Var_FSSM_ISOLEUC.TagVelnotro = "FSSM_ISOLEUC";
            // 
            // Var_FSSM_LEUCINE
            // 
            this.Var_FSSM_LEUCINE.AllowMultiVarSelect = false;
            this.Var_FSSM_LEUCINE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_LEUCINE.EditEnabled = true;
            this.Var_FSSM_LEUCINE.InputWidth = 120;
            this.Var_FSSM_LEUCINE.LabelHidden = false;
            this.Var_FSSM_LEUCINE.Location = new System.Drawing.Point(3, 84);
            this.Var_FSSM_LEUCINE.Name = "Var_FSSM_LEUCINE";
            this.Var_FSSM_LEUCINE.Size = new System.Drawing.Size(287, 21);
            this.Var_FSSM_LEUCINE.StringValue = "";
            this.Var_FSSM_LEUCINE.TabIndex = 6;
            this.Var_FSSM_LEUCINE.TagVelnotro = "FSSM_LEUCINE";
            // 
            // Var_FSSM_LYSINE
            // 
            this.Var_FSSM_LYSINE.AllowMultiVarSelect = false;
            this.Var_FSSM_LYSINE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_LYSINE.EditEnabled = true;
            this.Var_FSSM_LYSINE.InputWidth = 120;
            this.Var_FSSM_LYSINE.LabelHidden = false;
            this.Var_FSSM_LYSINE.Location = new System.Drawing.Point(3, 111);
            this.Var_FSSM_LYSINE.Name = "Var_FSSM_LYSINE";
            this.Var_FSSM_LYSINE.Size = new System.Drawing.Size(287, 21);
            this.Var_FSSM_LYSINE.StringValue = "";
            this.Var_FSSM_LYSINE.TabIndex = 8;
            this.Var_FSSM_LYSINE.TagVelnotro = "FSSM_LYSINE";
            // 
            // Var_FSSM_METHION
            // 
            this.Var_FSSM_METHION.AllowMultiVarSelect = false;
            this.Var_FSSM_METHION.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_METHION.EditEnabled = true;
            this.Var_FSSM_METHION.InputWidth = 120;
            this.Var_FSSM_METHION.LabelHidden = false;
            this.Var_FSSM_METHION.Location = new System.Drawing.Point(3, 138);
            this.Var_FSSM_METHION.Name = "Var_FSSM_METHION";
            this.Var_FSSM_METHION.Size = new System.Drawing.Size(287, 21);
            this.Var_FSSM_METHION.StringValue = "";
            this.Var_FSSM_METHION.TabIndex = 10;
            this.Var_FSSM_METHION.TagVelnotro = "FSSM_METHION";
            // 
            // Var_FSSM_PHENIL
            // 
            this.Var_FSSM_PHENIL.AllowMultiVarSelect = false;
            this.Var_FSSM_PHENIL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_PHENIL.EditEnabled = true;
            this.Var_FSSM_PHENIL.InputWidth = 120;
            this.Var_FSSM_PHENIL.LabelHidden = false;
            this.Var_FSSM_PHENIL.Location = new System.Drawing.Point(296, 3);
            this.Var_FSSM_PHENIL.Name = "Var_FSSM_PHENIL";
            this.Var_FSSM_PHENIL.Size = new System.Drawing.Size(287, 21);
            this.Var_FSSM_PHENIL.StringValue = "";
            this.Var_FSSM_PHENIL.TabIndex = 1;
            this.Var_FSSM_PHENIL.TagVelnotro = "FSSM_PHENYL";
            // 
            // Var_FSSM_THREON
            // 
            this.Var_FSSM_THREON.AllowMultiVarSelect = false;
            this.Var_FSSM_THREON.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_THREON.EditEnabled = true;
            this.Var_FSSM_THREON.InputWidth = 120;
            this.Var_FSSM_THREON.LabelHidden = false;
            this.Var_FSSM_THREON.Location = new System.Drawing.Point(296, 30);
            this.Var_FSSM_THREON.Name = "Var_FSSM_THREON";
            this.Var_FSSM_THREON.Size = new System.Drawing.Size(287, 21);
            this.Var_FSSM_THREON.StringValue = "";
            this.Var_FSSM_THREON.TabIndex = 3;
            this.Var_FSSM_THREON.TagVelnotro = "FSSM_THREON";
            // 
            // Var_FSSM_TRYPTO
            // 
            this.Var_FSSM_TRYPTO.AllowMultiVarSelect = false;
            this.Var_FSSM_TRYPTO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_TRYPTO.EditEnabled = true;
            this.Var_FSSM_TRYPTO.InputWidth = 120;
            this.Var_FSSM_TRYPTO.LabelHidden = false;
            this.Var_FSSM_TRYPTO.Location = new System.Drawing.Point(296, 57);
            this.Var_FSSM_TRYPTO.Name = "Var_FSSM_TRYPTO";
            this.Var_FSSM_TRYPTO.Size = new System.Drawing.Size(287, 21);
            this.Var_FSSM_TRYPTO.StringValue = "";
            this.Var_FSSM_TRYPTO.TabIndex = 5;
            this.Var_FSSM_TRYPTO.TagVelnotro = "FSSM_TRYPTO";
            // 
            // Var_FSSM_TYROSINE
            // 
            this.Var_FSSM_TYROSINE.AllowMultiVarSelect = false;
            this.Var_FSSM_TYROSINE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_TYROSINE.EditEnabled = true;
            this.Var_FSSM_TYROSINE.InputWidth = 120;
            this.Var_FSSM_TYROSINE.LabelHidden = false;
            this.Var_FSSM_TYROSINE.Location = new System.Drawing.Point(296, 84);
            this.Var_FSSM_TYROSINE.Name = "Var_FSSM_TYROSINE";
            this.Var_FSSM_TYROSINE.Size = new System.Drawing.Size(287, 21);
            this.Var_FSSM_TYROSINE.StringValue = "";
            this.Var_FSSM_TYROSINE.TabIndex = 7;
            this.Var_FSSM_TYROSINE.TagVelnotro = "FSSM_TYROSINE";
            // 
            // Var_FSSM_VALINE
            // 
            this.Var_FSSM_VALINE.AllowMultiVarSelect = false;
            this.Var_FSSM_VALINE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Var_FSSM_VALINE.EditEnabled = true;
            this.Var_FSSM_VALINE.InputWidth = 120;
            this.Var_FSSM_VALINE.LabelHidden = false;
            this.Var_FSSM_VALINE.Location = new System.Drawing.Point(296, 111);
            this.Var_FSSM_VALINE.Name = "Var_FSSM_VALINE";
            this.Var_FSSM_VALINE.Size = new System.Drawing.Size(287, 21);
            this.Var_FSSM_VALINE.StringValue = "";
            this.Var_FSSM_VALINE.TabIndex = 9;
            this.Var_FSSM_VALINE.TagVelnotro = "FSSM_VALINE";
            // 
            // pgParameters
            // 
            this.pgParameters.Controls.Add(this.tableLayoutPanel13);
            this.pgParameters.ImageIndex = 6;
            this.pgParameters.Location = new System.Drawing.Point(4, 23);
            this.pgParameters.Name = "pgParameters";
            this.pgParameters.Padding = new System.Windows.Forms.Padding(3);
            this.pgParameters.Size = new System.Drawing.Size(592, 323);
            this.pgParameters.TabIndex = 6;
            this.pgParameters.Text = "tabPage1";
            this.pgParameters.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel13
            // 
            this.tableLayoutPanel13.ColumnCount = 1;
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel13.Controls.Add(this.gbEstDer, 0, 0);
            this.tableLayoutPanel13.Controls.Add(this.gbEstCv, 0, 1);
            this.tableLayoutPanel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel13.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            this.tableLayoutPanel13.RowCount = 3;
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel13.Size = new System.Drawing.Size(586, 317);
            this.tableLayoutPanel13.TabIndex = 16;
            // 
            // gbEstDer
            // 
            this.gbEstDer.Controls.Add(this.tableLayoutPanel11);
            this.gbEstDer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbEstDer.Location = new System.Drawing.Point(3, 3);
            this.gbEstDer.Name = "gbEstDer";
            this.gbEstDer.Size = new System.Drawing.Size(580, 74);
            this.gbEstDer.TabIndex = 0;
            this.gbEstDer.TabStop = false;
            this.gbEstDer.Tag = "GB_EST_DER";
            this.gbEstDer.Text = "gbEstDer";
            // 
            // tableLayoutPanel11
            // 
            this.tableLayoutPanel11.ColumnCount = 2;
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel11.Controls.Add(this.Num_BRATE, 0, 1);
            this.tableLayoutPanel11.Controls.Add(this.btnLookup_BRATE, 1, 1);
            this.tableLayoutPanel11.Controls.Add(this.Chkb_HIU5MR, 0, 0);
            this.tableLayoutPanel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel11.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.RowCount = 2;
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel11.Size = new System.Drawing.Size(574, 55);
            this.tableLayoutPanel11.TabIndex = 0;
            // 
            // Num_BRATE
            // 
            this.Num_BRATE.EditEnabled = true;
            this.Num_BRATE.InputWidth = 120;
            this.Num_BRATE.LabelHidden = false;
            this.Num_BRATE.Location = new System.Drawing.Point(3, 30);
            this.Num_BRATE.MaximumSize = new System.Drawing.Size(1000, 23);
            this.Num_BRATE.Name = "Num_BRATE";
            this.Num_BRATE.Size = new System.Drawing.Size(536, 21);
            this.Num_BRATE.StringValue = "0";
            this.Num_BRATE.TabIndex = 1;
            this.Num_BRATE.TagVelnotro = "BRATE";
            // 
            // btnLookup_BRATE
            // 
            this.btnLookup_BRATE.Image = ((System.Drawing.Image) (resources.GetObject("btnLookup_BRATE.Image")));
            this.btnLookup_BRATE.Location = new System.Drawing.Point(545, 30);
            this.btnLookup_BRATE.Name = "btnLookup_BRATE";
            this.btnLookup_BRATE.Size = new System.Drawing.Size(26, 21);
            this.btnLookup_BRATE.TabIndex = 2;
            this.btnLookup_BRATE.UseVisualStyleBackColor = true;
            this.btnLookup_BRATE.Click += new System.EventHandler(this.btnClickLookup_BRATE);
            // 
            // Chkb_HIU5MR
            // 
            this.tableLayoutPanel11.SetColumnSpan(this.Chkb_HIU5MR, 2);
            this.Chkb_HIU5MR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chkb_HIU5MR.EditEnabled = true;
            this.Chkb_HIU5MR.InputWidth = 15;
            this.Chkb_HIU5MR.LabelHidden = false;
            this.Chkb_HIU5MR.Location = new System.Drawing.Point(3, 3);
            this.Chkb_HIU5MR.MaximumSize = new System.Drawing.Size(1000, 23);
            this.Chkb_HIU5MR.Name = "Chkb_HIU5MR";
            this.Chkb_HIU5MR.Size = new System.Drawing.Size(568, 21);
            this.Chkb_HIU5MR.StringValue = "0";
            this.Chkb_HIU5MR.TabIndex = 0;
            this.Chkb_HIU5MR.TagVelnotro = "HIU5MR";
            // 
            // gbEstCv
            // 
            this.gbEstCv.Controls.Add(this.tableLayoutPanel12);
            this.gbEstCv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbEstCv.Location = new System.Drawing.Point(3, 83);
            this.gbEstCv.Name = "gbEstCv";
            this.gbEstCv.Size = new System.Drawing.Size(580, 50);
            this.gbEstCv.TabIndex = 1;
            this.gbEstCv.TabStop = false;
            this.gbEstCv.Tag = "GB_EST_CV";
            this.gbEstCv.Text = "gbEstCv";
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.ColumnCount = 1;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel12.Controls.Add(this.Chkb_LABOR_1SECT, 0, 0);
            this.tableLayoutPanel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel12.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 1;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel12.Size = new System.Drawing.Size(574, 31);
            this.tableLayoutPanel12.TabIndex = 0;
            // 
            // Chkb_LABOR_1SECT
            // 
            this.Chkb_LABOR_1SECT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chkb_LABOR_1SECT.EditEnabled = true;
            this.Chkb_LABOR_1SECT.InputWidth = 15;
            this.Chkb_LABOR_1SECT.LabelHidden = false;
            this.Chkb_LABOR_1SECT.Location = new System.Drawing.Point(3, 3);
            this.Chkb_LABOR_1SECT.MaximumSize = new System.Drawing.Size(1000, 23);
            this.Chkb_LABOR_1SECT.Name = "Chkb_LABOR_1SECT";
            this.Chkb_LABOR_1SECT.Size = new System.Drawing.Size(568, 23);
            this.Chkb_LABOR_1SECT.StringValue = "0";
            this.Chkb_LABOR_1SECT.TabIndex = 3;
            this.Chkb_LABOR_1SECT.TagVelnotro = "LABOR_1SECT";
            // 
            // tabicons
            // 
            this.tabicons.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("tabicons.ImageStream")));
            this.tabicons.TransparentColor = System.Drawing.Color.Transparent;
            this.tabicons.Images.SetKeyName(0, "1356739229_kfm_home.png");
            this.tabicons.Images.SetKeyName(1, "user.png");
            this.tabicons.Images.SetKeyName(2, "carrot.png");
            this.tabicons.Images.SetKeyName(3, "1356739376_icon_component.gif");
            this.tabicons.Images.SetKeyName(4, "list.png");
            this.tabicons.Images.SetKeyName(5, "flask.png");
            this.tabicons.Images.SetKeyName(6, "1356739203_kservices.png");
            this.tabicons.Images.SetKeyName(7, "1356739249_kuser.png");
            // 
            // InputTabs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.tabControl1);
            this.Name = "InputTabs";
            this.Size = new System.Drawing.Size(600, 350);
            this.tabControl1.ResumeLayout(false);
            this.PgHousehold.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.tableLayoutPanel15.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.PgHead.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.gbCustomVars.ResumeLayout(false);
            this.tableLayoutPanel16.ResumeLayout(false);
            this.pgIndividual.ResumeLayout(false);
            this.gbMicroNutri.ResumeLayout(false);
            this.tableLayoutPanel18.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.tableLayoutPanel17.ResumeLayout(false);
            this.PgFood.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.pgCountry1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.GB_KCALSPEC.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.pgCountry2.ResumeLayout(false);
            this.tableLayoutPanel10.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            this.pgCountry3.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.pgParameters.ResumeLayout(false);
            this.tableLayoutPanel13.ResumeLayout(false);
            this.gbEstDer.ResumeLayout(false);
            this.tableLayoutPanel11.ResumeLayout(false);
            this.gbEstCv.ResumeLayout(false);
            this.tableLayoutPanel12.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
