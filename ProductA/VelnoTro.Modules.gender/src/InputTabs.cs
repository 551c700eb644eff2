/*
 * A WinForms user control that builds a five-page tab control of variable pickers, a radio choice
 * and numeric age inputs, each tagged with a TagVelnotro key. The constructor runs
 * InitializeComponent to create and place every control, then SetIcons to attach the tab icons.
 * The host reaches the pages through IInputTabs.InputPages and calls Localize, which does nothing
 * until ParentModule is set. Dispose releases the components container before handing off to the
 * base control.
 */
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Local;
using VelnoTro.Library;
using VelnoTro.Controls.InputControls;
using VelnoTro.Controls;
using VelnoTro.Core.Interfaces;
using VelnoTro.Modules.Gender.Properties;

namespace VelnoTro.Modules.Gender
{
	/// <summary>
	/// Input panel for the gender module: five tabs of variable pickers and age-bracket inputs,
	/// exposed to the host through IInputTabs.
	/// </summary>
	public class InputTabs : BaseInputTabs, IInputTabs
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabMain;
		private System.Windows.Forms.TabPage tabHumanCapital;
		private System.Windows.Forms.GroupBox gbMainVars;
		private System.Windows.Forms.TableLayoutPanel layoutPanelIndLevelVars;
		private VelnoTro.Library.InputVarCombo var_HHID;
		private VelnoTro.Library.InputVarCombo var_HEAD;
		private VelnoTro.Library.InputVarCombo var_AGE;
		private VelnoTro.Library.InputVarCombo var_GENDER;
		private VelnoTro.Library.InputVarCombo var_URBAN;
		private VelnoTro.Library.InputVarCombo var_WA;
		private VelnoTro.Library.InputVarCombo var_MARITALSTAT;
		private System.Windows.Forms.TableLayoutPanel tableLayoutAgeBrackets;
		private System.Windows.Forms.TableLayoutPanel layoutPanelEducationAndEmployment;
		private System.Windows.Forms.GroupBox gbCurrEduc;
		private System.Windows.Forms.TableLayoutPanel layoutPanelEducationVars;
		private VelnoTro.Library.InputVarCombo var_PRMRY;
		private VelnoTro.Library.InputVarCombo var_SCNDRY;
		private VelnoTro.Library.InputVarCombo var_PRMRY_C;
		private VelnoTro.Library.InputVarCombo var_SCNDRY_C;
		/// <summary>
		/// Holds gbCurrEduc in cell (0,0) of the education layout, and gbCurrEduc docks to fill it.
		/// </summary>
		private System.Windows.Forms.Panel pnlDummy;
		private VelnoTro.Library.InputVarCombo Var_HHWEIGHT;
		private System.Windows.Forms.TabPage tabParams;
		private System.Windows.Forms.GroupBox gbAgeBrackets;
		private System.Windows.Forms.TableLayoutPanel layoutPanelAgeBrackets;
		/// <summary>
		/// Each age-bracket row pairs a labelled minimum in column 0 with a maximum in the 68-pixel
		/// column 1 whose label is hidden. The designer starts the work-age minimum at "15" and
		/// every other bound at "0".
		/// </summary>
		private NumericInput workAgeMin;
		private NumericInput workAgeMax;
		private NumericInput primarySchoolsMin;
		private NumericInput primarySchoolsMax;
		private NumericInput secondarySchoolsMin;
		private NumericInput secondarySchoolsMax;
		private InputVarCombo var_REGION;
		private InputVarCombo var_PLINE;
		private TabPage tabEconOpport;
		private InputVarCombo var_PSTSCNDRY_C;
		private InputVarCombo var_PSTSCNDRY;
		private GroupBox gbCompl;
		private InputVarCombo var_LITERATE;
		private TableLayoutPanel tableLayoutPanel1;
		private TableLayoutPanel tableLayoutPanel3;
		private GroupBox GB_ECSTAT;
		/// <summary>
		/// The generically named pickers are told apart only by their TagVelnotro values. Those
		/// tagged EMPLOYED, UNEMPLOYED, WORKCAT, FORMAL and FTPT sit in the economic status group,
		/// and those tagged SECTOR, AGRI, EARNINGS and HOURS sit in the work characteristics group.
		/// The WORKCAT, FORMAL and FTPT pickers are not docked, so they keep their fixed size.
		/// </summary>
		private InputVarCombo inputVarCombo9;
		private InputVarCombo inputVarCombo10;
		private InputVarCombo inputVarCombo12;
		private InputVarCombo inputVarCombo13;
		private InputVarCombo inputVarCombo14;
		private InputVarCombo inputVarCombo15;
		private InputVarCombo inputVarCombo16;
		private InputVarCombo inputVarCombo17;
		private InputVarCombo inputVarCombo18;
		private InputVarCombo var_EDUCYEARS;
		private TableLayoutPanel layoutPanelEconimicStatus;
		/// <summary>
		/// Spans two rows of the main layout, lays its buttons out left to right and starts with
		/// the value "QUANT".
		/// </summary>
		private BoxedRadioInput boxedRadioInput1;
		/// <summary>
		/// Unlike the plain pickers, both editable pickers also set a LabelTag, CHHLBL and CINLBL,
		/// and share row 6 of the main layout.
		/// </summary>
		private InputVarComboEditable inputVarComboEditable1;
		private InputVarComboEditable inputVarComboEditable2;
		private TabPage tabAgency;
		private InputVarCombo inputVarCombo1;
		private InputVarCombo inputVarCombo2;
		private GroupBox gbMarFert;
		/// <summary>
		/// Sits in row 2 of marfertLayoutPanel inside gbMarFert, while the other three agency
		/// pickers are placed straight on tabAgency.
		/// </summary>
		private InputVarCombo cb_agencyfamily;
		/// <summary>
		/// The three pickers on tabAgency use fixed locations at y = 125, 150 and 175 with no
		/// docking, so they do not reflow with the layout panels.
		/// </summary>
		private InputVarCombo cb_agencymobility;
		private InputVarCombo cb_agencyviolence;
		private InputVarCombo cb_agencyresources;
		private TableLayoutPanel marfertLayoutPanel;
		private InputVarCombo inputVarCombo4;
		private InputVarCombo inputVarCombo5;
		private GroupBox gbAccRes;
		private InputVarCombo Var_ACCRSRC;
		private GroupBox GB_WORKCHAR;
		private TableLayoutPanel tableLayoutPanel2;
		private InputVarCombo Var_OCCUPATION;
		private InputVarCombo Var_PUBLIC_SCTR;
		/// <summary>
		/// The broad and detailed sector pickers occupy rows 2 and 3 of the work characteristics
		/// grid. The public sector picker is in row 3 of the economic status grid instead.
		/// </summary>
		private InputVarCombo Var_BROAD_SCTR;
		private InputVarCombo Var_DETAIL_SCTR;

		/// <summary>
		/// Backs the tab icons; each tab page picks its image by position in this list, so SetIcons
		/// adds and indexes in matching order.
		/// </summary>
		readonly ImageList _icons = new ImageList();

		public InputTabs()
		{
			InitializeComponent();
			SetIcons();
		}

		/// <summary>
		/// Must run after InitializeComponent, because the tab pages it assigns images to are
		/// created there.
		/// </summary>
		void SetIcons()
		{
			_icons.Images.Add(Resources.IconHome);
			_icons.Images.Add(Resources.IconGraduation);
			_icons.Images.Add(Resources.IconBriefcase);
			_icons.Images.Add(Resources.IconHouse2);
			_icons.Images.Add(Resources.IconParameters);

			// Without this list, the ImageIndex values below would have nothing to point to.
			tabControl1.ImageList = _icons;

			// These indexes must match the order of the Images.Add calls above; inserting or
			// reordering an image shifts every tab's icon after it.
			tabMain.ImageIndex = 0;
			tabHumanCapital.ImageIndex = 1;
			tabEconOpport.ImageIndex = 2;
			tabAgency.ImageIndex = 3;
			tabParams.ImageIndex = 4;
		}

		#region Implementation of IInputTabs

		/// <summary>
		/// The host reaches the tab pages through this control, so the pages added in
		/// InitializeComponent are the ones it sees.
		/// </summary>
		TabControl IInputTabs.InputPages
		{
			// The pages are added in the order Main, human capital, economic opportunity, agency,
			// parameters, which matches the icon order.
			get { return tabControl1; }
		}

		void IInputTabs.Localize()
		{
			// Localization needs the owning module's tag, so with no parent module the captions
			// keep their designer text.
			if (ParentModule == null) return;
			var mtag = ParentModule.ThisModuleProto.ModuleTag;
			// Each call localizes a tab page and the group boxes nested in it; a new group box
			// gets translated only if it is listed here.
			TEXT.LocalizeControls(mtag, tabMain, gbMainVars);
			// gbCurrEduc is nested inside pnlDummy rather than placed directly on the page, but it
			// is passed here like gbCompl.
			TEXT.LocalizeControls(mtag, tabHumanCapital, gbCurrEduc, gbCompl);
			// The economic opportunity tab holds three group boxes, and all three must be passed
			// so their captions get localized.
			TEXT.LocalizeControls(mtag, tabEconOpport, gbAccRes, GB_ECSTAT, GB_WORKCHAR);
			TEXT.LocalizeControls(mtag, tabAgency, gbMarFert);
			TEXT.LocalizeControls(mtag, tabParams, gbAgeBrackets);
		}

		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is only created when designer components need it, so it can
			// be null here.
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			// Runs whether or not disposing is true, so the base class always gets its cleanup
			// step.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabMain = new System.Windows.Forms.TabPage();
			this.gbMainVars = new System.Windows.Forms.GroupBox();
			this.layoutPanelIndLevelVars = new System.Windows.Forms.TableLayoutPanel();
			this.var_PLINE = new VelnoTro.Library.InputVarCombo();
			this.var_REGION = new VelnoTro.Library.InputVarCombo();
			this.var_HHID = new VelnoTro.Library.InputVarCombo();
			this.var_HEAD = new VelnoTro.Library.InputVarCombo();
			this.var_AGE = new VelnoTro.Library.InputVarCombo();
			this.var_GENDER = new VelnoTro.Library.InputVarCombo();
			this.var_URBAN = new VelnoTro.Library.InputVarCombo();
			this.var_WA = new VelnoTro.Library.InputVarCombo();
			this.var_MARITALSTAT = new VelnoTro.Library.InputVarCombo();
			this.Var_HHWEIGHT = new VelnoTro.Library.InputVarCombo();
			this.boxedRadioInput1 = new VelnoTro.Controls.InputControls.BoxedRadioInput();
			this.inputVarComboEditable1 = new VelnoTro.Library.InputVarComboEditable();
			this.inputVarComboEditable2 = new VelnoTro.Library.InputVarComboEditable();
			this.tabHumanCapital = new System.Windows.Forms.TabPage();
			this.layoutPanelEducationAndEmployment = new System.Windows.Forms.TableLayoutPanel();
			this.pnlDummy = new System.Windows.Forms.Panel();
			this.gbCurrEduc = new System.Windows.Forms.GroupBox();
			this.layoutPanelEducationVars = new System.Windows.Forms.TableLayoutPanel();
			this.var_PSTSCNDRY = new VelnoTro.Library.InputVarCombo();
			this.var_PRMRY = new VelnoTro.Library.InputVarCombo();
			this.var_SCNDRY = new VelnoTro.Library.InputVarCombo();
			this.gbCompl = new System.Windows.Forms.GroupBox();
			this.layoutPanelEconimicStatus = new System.Windows.Forms.TableLayoutPanel();
			this.var_EDUCYEARS = new VelnoTro.Library.InputVarCombo();
			this.var_PSTSCNDRY_C = new VelnoTro.Library.InputVarCombo();
			this.var_LITERATE = new VelnoTro.Library.InputVarCombo();
			this.var_PRMRY_C = new VelnoTro.Library.InputVarCombo();
			this.var_SCNDRY_C = new VelnoTro.Library.InputVarCombo();
			this.inputVarCombo1 = new VelnoTro.Library.InputVarCombo();
			this.inputVarCombo2 = new VelnoTro.Library.InputVarCombo();
			this.tabEconOpport = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.GB_ECSTAT = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.inputVarCombo12 = new VelnoTro.Library.InputVarCombo();
			this.inputVarCombo9 = new VelnoTro.Library.InputVarCombo();
			this.inputVarCombo10 = new VelnoTro.Library.InputVarCombo();
			this.inputVarCombo15 = new VelnoTro.Library.InputVarCombo();
			this.inputVarCombo16 = new VelnoTro.Library.InputVarCombo();
			this.gbAccRes = new System.Windows.Forms.GroupBox();
			this.Var_ACCRSRC = new VelnoTro.Library.InputVarCombo();
			this.GB_WORKCHAR = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.inputVarCombo13 = new VelnoTro.Library.InputVarCombo();
			this.inputVarCombo18 = new VelnoTro.Library.InputVarCombo();
			this.inputVarCombo17 = new VelnoTro.Library.InputVarCombo();
			this.inputVarCombo14 = new VelnoTro.Library.InputVarCombo();
			this.Var_OCCUPATION = new VelnoTro.Library.InputVarCombo();
			this.tabAgency = new System.Windows.Forms.TabPage();
			this.cb_agencyfamily = new VelnoTro.Library.InputVarCombo();
			this.cb_agencymobility = new VelnoTro.Library.InputVarCombo();
			this.cb_agencyviolence = new VelnoTro.Library.InputVarCombo();
			this.cb_agencyresources = new VelnoTro.Library.InputVarCombo();
			this.gbMarFert = new System.Windows.Forms.GroupBox();
			this.marfertLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.inputVarCombo4 = new VelnoTro.Library.InputVarCombo();
			this.inputVarCombo5 = new VelnoTro.Library.InputVarCombo();
			this.tabParams = new System.Windows.Forms.TabPage();
			this.gbAgeBrackets = new System.Windows.Forms.GroupBox();
			this.layoutPanelAgeBrackets = new System.Windows.Forms.TableLayoutPanel();
			this.workAgeMin = new VelnoTro.Controls.NumericInput();
			this.workAgeMax = new VelnoTro.Controls.NumericInput();
			this.primarySchoolsMin = new VelnoTro.Controls.NumericInput();
			this.primarySchoolsMax = new VelnoTro.Controls.NumericInput();
			this.secondarySchoolsMin = new VelnoTro.Controls.NumericInput();
			this.secondarySchoolsMax = new VelnoTro.Controls.NumericInput();
			this.tableLayoutAgeBrackets = new System.Windows.Forms.TableLayoutPanel();
			this.Var_PUBLIC_SCTR = new VelnoTro.Library.InputVarCombo();
			this.Var_BROAD_SCTR = new VelnoTro.Library.InputVarCombo();
			this.Var_DETAIL_SCTR = new VelnoTro.Library.InputVarCombo();
			this.tabControl1.SuspendLayout();
			this.tabMain.SuspendLayout();
			this.gbMainVars.SuspendLayout();
			this.layoutPanelIndLevelVars.SuspendLayout();
			this.tabHumanCapital.SuspendLayout();
			this.layoutPanelEducationAndEmployment.SuspendLayout();
			this.pnlDummy.SuspendLayout();
			this.gbCurrEduc.SuspendLayout();
			this.layoutPanelEducationVars.SuspendLayout();
			this.gbCompl.SuspendLayout();
			this.layoutPanelEconimicStatus.SuspendLayout();
			this.tabEconOpport.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.GB_ECSTAT.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.gbAccRes.SuspendLayout();
			this.GB_WORKCHAR.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tabAgency.SuspendLayout();
			this.gbMarFert.SuspendLayout();
			this.marfertLayoutPanel.SuspendLayout();
			this.tabParams.SuspendLayout();
			this.gbAgeBrackets.SuspendLayout();
			this.layoutPanelAgeBrackets.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.tabControl1.Controls.Add(this.tabMain);
			this.tabControl1.Controls.Add(this.tabHumanCapital);
			this.tabControl1.Controls.Add(this.tabEconOpport);
			this.tabControl1.Controls.Add(this.tabAgency);
			this.tabControl1.Controls.Add(this.tabParams);
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(600, 350);
			this.tabControl1.TabIndex = 2;
			this.tabControl1.Tag = "REQ_FILES";
			// 
			// tabMain
			// 
			this.tabMain.Controls.Add(this.gbMainVars);
			this.tabMain.Location = new System.Drawing.Point(4, 22);
			this.tabMain.Name = "tabMain";
			this.tabMain.Padding = new System.Windows.Forms.Padding(3);
			this.tabMain.Size = new System.Drawing.Size(592, 324);
			this.tabMain.TabIndex = 0;
			this.tabMain.Tag = "PAGE_MAIN";
			this.tabMain.Text = "Main";
			this.tabMain.UseVisualStyleBackColor = true;
			// 
			// gbMainVars
			// 
			this.gbMainVars.Controls.Add(this.layoutPanelIndLevelVars);
			this.gbMainVars.Location = new System.Drawing.Point(6, 6);
			this.gbMainVars.Name = "gbMainVars";
			this.gbMainVars.Size = new System.Drawing.Size(580, 282);
			this.gbMainVars.TabIndex = 2;
			this.gbMainVars.TabStop = false;
			this.gbMainVars.Text = "Main variables";
			// 
			// layoutPanelIndLevelVars
			// 
			this.layoutPanelIndLevelVars.AutoSize = true;
			this.layoutPanelIndLevelVars.ColumnCount = 2;
			this.layoutPanelIndLevelVars.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.layoutPanelIndLevelVars.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.layoutPanelIndLevelVars.Controls.Add(this.var_PLINE, 0, 5);
			this.layoutPanelIndLevelVars.Controls.Add(this.var_REGION, 0, 3);
			this.layoutPanelIndLevelVars.Controls.Add(this.var_HHID, 0, 0);
			this.layoutPanelIndLevelVars.Controls.Add(this.var_HEAD, 1, 2);
			this.layoutPanelIndLevelVars.Controls.Add(this.var_AGE, 1, 1);
			this.layoutPanelIndLevelVars.Controls.Add(this.var_GENDER, 1, 0);
			this.layoutPanelIndLevelVars.Controls.Add(this.var_URBAN, 0, 2);
			this.layoutPanelIndLevelVars.Controls.Add(this.var_WA, 0, 4);
			this.layoutPanelIndLevelVars.Controls.Add(this.var_MARITALSTAT, 1, 3);
			this.layoutPanelIndLevelVars.Controls.Add(this.Var_HHWEIGHT, 0, 1);
			this.layoutPanelIndLevelVars.Controls.Add(this.boxedRadioInput1, 1, 4);
			this.layoutPanelIndLevelVars.Controls.Add(this.inputVarComboEditable1, 0, 6);
			this.layoutPanelIndLevelVars.Controls.Add(this.inputVarComboEditable2, 1, 6);
			this.layoutPanelIndLevelVars.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutPanelIndLevelVars.Location = new System.Drawing.Point(3, 16);
			this.layoutPanelIndLevelVars.Name = "layoutPanelIndLevelVars";
			this.layoutPanelIndLevelVars.RowCount = 9;
			this.layoutPanelIndLevelVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelIndLevelVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelIndLevelVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelIndLevelVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelIndLevelVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelIndLevelVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelIndLevelVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelIndLevelVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelIndLevelVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelIndLevelVars.Size = new System.Drawing.Size(574, 263);
			this.layoutPanelIndLevelVars.TabIndex = 41;
			// 
			// var_PLINE
			// 
			this.var_PLINE.AllowMultiVarSelect = true;
			this.var_PLINE.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_PLINE.EditEnabled = true;
			this.var_PLINE.InputWidth = 120;
			this.var_PLINE.LabelHidden = false;
			this.var_PLINE.Location = new System.Drawing.Point(3, 148);
			this.var_PLINE.Name = "var_PLINE";
			this.var_PLINE.Size = new System.Drawing.Size(281, 23);
			this.var_PLINE.StringValue = "";
			this.var_PLINE.TabIndex = 9;
			this.var_PLINE.TagVelnotro = "PLINE";
			// 
			// var_REGION
			// 
			this.var_REGION.AllowMultiVarSelect = false;
			this.var_REGION.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_REGION.EditEnabled = true;
			this.var_REGION.InputWidth = 120;
			this.var_REGION.LabelHidden = false;
			this.var_REGION.Location = new System.Drawing.Point(3, 90);
			this.var_REGION.Name = "var_REGION";
			this.var_REGION.Size = new System.Drawing.Size(281, 23);
			this.var_REGION.StringValue = "";
			this.var_REGION.TabIndex = 8;
			this.var_REGION.TagVelnotro = "REGION";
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
			this.var_HHID.Size = new System.Drawing.Size(281, 23);
			this.var_HHID.StringValue = "";
			this.var_HHID.TabIndex = 0;
			this.var_HHID.TagVelnotro = "HHID";
			// 
			// var_HEAD
			// 
			this.var_HEAD.AllowMultiVarSelect = false;
			this.var_HEAD.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_HEAD.EditEnabled = true;
			this.var_HEAD.InputWidth = 120;
			this.var_HEAD.LabelHidden = false;
			this.var_HEAD.Location = new System.Drawing.Point(290, 61);
			this.var_HEAD.Name = "var_HEAD";
			this.var_HEAD.Size = new System.Drawing.Size(281, 23);
			this.var_HEAD.StringValue = "";
			this.var_HEAD.TabIndex = 1;
			this.var_HEAD.TagVelnotro = "HEAD";
			// 
			// var_AGE
			// 
			this.var_AGE.AllowMultiVarSelect = false;
			this.var_AGE.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_AGE.EditEnabled = true;
			this.var_AGE.InputWidth = 120;
			this.var_AGE.LabelHidden = false;
			this.var_AGE.Location = new System.Drawing.Point(290, 32);
			this.var_AGE.Name = "var_AGE";
			this.var_AGE.Size = new System.Drawing.Size(281, 23);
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
			this.var_GENDER.Location = new System.Drawing.Point(290, 3);
			this.var_GENDER.Name = "var_GENDER";
			this.var_GENDER.Size = new System.Drawing.Size(281, 23);
			this.var_GENDER.StringValue = "";
			this.var_GENDER.TabIndex = 3;
			this.var_GENDER.TagVelnotro = "GENDER";
			// 
			// var_URBAN
			// 
			this.var_URBAN.AllowMultiVarSelect = false;
			this.var_URBAN.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_URBAN.EditEnabled = true;
			this.var_URBAN.InputWidth = 120;
			this.var_URBAN.LabelHidden = false;
			this.var_URBAN.Location = new System.Drawing.Point(3, 61);
			this.var_URBAN.Name = "var_URBAN";
			this.var_URBAN.Size = new System.Drawing.Size(281, 23);
			this.var_URBAN.StringValue = "";
			this.var_URBAN.TabIndex = 4;
			this.var_URBAN.TagVelnotro = "URBAN";
			// 
			// var_WA
			// 
			this.var_WA.AllowMultiVarSelect = false;
			this.var_WA.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_WA.EditEnabled = true;
			this.var_WA.InputWidth = 120;
			this.var_WA.LabelHidden = false;
			this.var_WA.Location = new System.Drawing.Point(3, 119);
			this.var_WA.Name = "var_WA";
			this.var_WA.Size = new System.Drawing.Size(281, 23);
			this.var_WA.StringValue = "";
			this.var_WA.TabIndex = 5;
			this.var_WA.TagVelnotro = "WA";
			// 
			// var_MARITALSTAT
			// 
			this.var_MARITALSTAT.AllowMultiVarSelect = false;
			this.var_MARITALSTAT.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_MARITALSTAT.EditEnabled = true;
			this.var_MARITALSTAT.InputWidth = 120;
			this.var_MARITALSTAT.LabelHidden = false;
			this.var_MARITALSTAT.Location = new System.Drawing.Point(290, 90);
			this.var_MARITALSTAT.Name = "var_MARITALSTAT";
			this.var_MARITALSTAT.Size = new System.Drawing.Size(281, 23);
			this.var_MARITALSTAT.StringValue = "";
			this.var_MARITALSTAT.TabIndex = 6;
			this.var_MARITALSTAT.TagVelnotro = "MARITALSTAT";
			// 
			// Var_HHWEIGHT
			// 
			this.Var_HHWEIGHT.AllowMultiVarSelect = false;
			this.Var_HHWEIGHT.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_HHWEIGHT.EditEnabled = true;
			this.Var_HHWEIGHT.InputWidth = 120;
			this.Var_HHWEIGHT.LabelHidden = false;
			this.Var_HHWEIGHT.Location = new System.Drawing.Point(3, 32);
			this.Var_HHWEIGHT.Name = "Var_HHWEIGHT";
			this.Var_HHWEIGHT.Size = new System.Drawing.Size(281, 23);
			this.Var_HHWEIGHT.StringValue = "";
			this.Var_HHWEIGHT.TabIndex = 7;
			this.Var_HHWEIGHT.TagVelnotro = "HHWEIGHT";
			// 
			// boxedRadioInput1
			// 
			this.boxedRadioInput1.ButtonsFlow = System.Windows.Forms.FlowDirection.LeftToRight;
			this.boxedRadioInput1.ControlWidth = 281;
			this.boxedRadioInput1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.boxedRadioInput1.EditEnabled = true;
			this.boxedRadioInput1.Location = new System.Drawing.Point(290, 119);
			this.boxedRadioInput1.Name = "boxedRadioInput1";
			this.layoutPanelIndLevelVars.SetRowSpan(this.boxedRadioInput1, 2);
			this.boxedRadioInput1.Size = new System.Drawing.Size(281, 52);
			this.boxedRadioInput1.StringValue = "QUANT";
			this.boxedRadioInput1.TabIndex = 10;
			this.boxedRadioInput1.TagVelnotro = "RG_NQUANT";
			// 
			// inputVarComboEditable1
			// 
			this.inputVarComboEditable1.AllowMultiVarSelect = false;
			this.inputVarComboEditable1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputVarComboEditable1.EditEnabled = true;
			this.inputVarComboEditable1.InputWidth = 120;
			this.inputVarComboEditable1.LabelHidden = false;
			this.inputVarComboEditable1.LabelTag = "CHHLBL";
			this.inputVarComboEditable1.Location = new System.Drawing.Point(3, 177);
			this.inputVarComboEditable1.Name = "inputVarComboEditable1";
			this.inputVarComboEditable1.Size = new System.Drawing.Size(281, 23);
			this.inputVarComboEditable1.StringValue = "";
			this.inputVarComboEditable1.TabIndex = 11;
			this.inputVarComboEditable1.TagVelnotro = "CUSTOMHH";
			// 
			// inputVarComboEditable2
			// 
			this.inputVarComboEditable2.AllowMultiVarSelect = false;
			this.inputVarComboEditable2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputVarComboEditable2.EditEnabled = true;
			this.inputVarComboEditable2.InputWidth = 120;
			this.inputVarComboEditable2.LabelHidden = false;
			this.inputVarComboEditable2.LabelTag = "CINLBL";
			this.inputVarComboEditable2.Location = new System.Drawing.Point(290, 177);
			this.inputVarComboEditable2.Name = "inputVarComboEditable2";
			this.inputVarComboEditable2.Size = new System.Drawing.Size(281, 23);
			this.inputVarComboEditable2.StringValue = "";
			this.inputVarComboEditable2.TabIndex = 12;
			this.inputVarComboEditable2.TagVelnotro = "CUSTOMIND";
			// 
			// tabHumanCapital
			// 
			this.tabHumanCapital.Controls.Add(this.layoutPanelEducationAndEmployment);
			this.tabHumanCapital.Location = new System.Drawing.Point(4, 22);
			this.tabHumanCapital.Name = "tabHumanCapital";
			this.tabHumanCapital.Padding = new System.Windows.Forms.Padding(3);
			this.tabHumanCapital.Size = new System.Drawing.Size(592, 324);
			this.tabHumanCapital.TabIndex = 1;
			this.tabHumanCapital.Tag = "PAGE_HUMCAPITAL";
			this.tabHumanCapital.Text = "PAGE_HUMCAPITAL";
			this.tabHumanCapital.UseVisualStyleBackColor = true;
			// 
			// layoutPanelEducationAndEmployment
			// 
			this.layoutPanelEducationAndEmployment.ColumnCount = 2;
			this.layoutPanelEducationAndEmployment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.layoutPanelEducationAndEmployment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.layoutPanelEducationAndEmployment.Controls.Add(this.pnlDummy, 0, 0);
			this.layoutPanelEducationAndEmployment.Controls.Add(this.gbCompl, 1, 0);
			this.layoutPanelEducationAndEmployment.Controls.Add(this.inputVarCombo1, 0, 1);
			this.layoutPanelEducationAndEmployment.Controls.Add(this.inputVarCombo2, 0, 2);
			this.layoutPanelEducationAndEmployment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutPanelEducationAndEmployment.Location = new System.Drawing.Point(3, 3);
			this.layoutPanelEducationAndEmployment.Name = "layoutPanelEducationAndEmployment";
			this.layoutPanelEducationAndEmployment.RowCount = 4;
			this.layoutPanelEducationAndEmployment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 180F));
			this.layoutPanelEducationAndEmployment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEducationAndEmployment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEducationAndEmployment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutPanelEducationAndEmployment.Size = new System.Drawing.Size(586, 318);
			this.layoutPanelEducationAndEmployment.TabIndex = 5;
			// 
			// pnlDummy
			// 
			this.pnlDummy.Controls.Add(this.gbCurrEduc);
			this.pnlDummy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlDummy.Location = new System.Drawing.Point(3, 3);
			this.pnlDummy.Name = "pnlDummy";
			this.pnlDummy.Size = new System.Drawing.Size(287, 174);
			this.pnlDummy.TabIndex = 0;
			// 
			// gbCurrEduc
			// 
			this.gbCurrEduc.Controls.Add(this.layoutPanelEducationVars);
			this.gbCurrEduc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbCurrEduc.Location = new System.Drawing.Point(0, 0);
			this.gbCurrEduc.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.gbCurrEduc.Name = "gbCurrEduc";
			this.gbCurrEduc.Size = new System.Drawing.Size(287, 174);
			this.gbCurrEduc.TabIndex = 0;
			this.gbCurrEduc.TabStop = false;
			this.gbCurrEduc.Tag = "GB_CURRSCHYR";
			this.gbCurrEduc.Text = "Education variables";
			// 
			// layoutPanelEducationVars
			// 
			this.layoutPanelEducationVars.AutoSize = true;
			this.layoutPanelEducationVars.ColumnCount = 1;
			this.layoutPanelEducationVars.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutPanelEducationVars.Controls.Add(this.var_PSTSCNDRY, 0, 2);
			this.layoutPanelEducationVars.Controls.Add(this.var_PRMRY, 0, 0);
			this.layoutPanelEducationVars.Controls.Add(this.var_SCNDRY, 0, 1);
			this.layoutPanelEducationVars.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutPanelEducationVars.Location = new System.Drawing.Point(3, 16);
			this.layoutPanelEducationVars.Name = "layoutPanelEducationVars";
			this.layoutPanelEducationVars.RowCount = 5;
			this.layoutPanelEducationVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEducationVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEducationVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEducationVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEducationVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEducationVars.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.layoutPanelEducationVars.Size = new System.Drawing.Size(281, 155);
			this.layoutPanelEducationVars.TabIndex = 42;
			// 
			// var_PSTSCNDRY
			// 
			this.var_PSTSCNDRY.AllowMultiVarSelect = false;
			this.var_PSTSCNDRY.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_PSTSCNDRY.EditEnabled = true;
			this.var_PSTSCNDRY.InputWidth = 120;
			this.var_PSTSCNDRY.LabelHidden = false;
			this.var_PSTSCNDRY.Location = new System.Drawing.Point(3, 61);
			this.var_PSTSCNDRY.Name = "var_PSTSCNDRY";
			this.var_PSTSCNDRY.Size = new System.Drawing.Size(275, 23);
			this.var_PSTSCNDRY.StringValue = "";
			this.var_PSTSCNDRY.TabIndex = 8;
			this.var_PSTSCNDRY.TagVelnotro = "PSTSCNDRY";
			// 
			// var_PRMRY
			// 
			this.var_PRMRY.AllowMultiVarSelect = false;
			this.var_PRMRY.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_PRMRY.EditEnabled = true;
			this.var_PRMRY.InputWidth = 120;
			this.var_PRMRY.LabelHidden = false;
			this.var_PRMRY.Location = new System.Drawing.Point(3, 3);
			this.var_PRMRY.Name = "var_PRMRY";
			this.var_PRMRY.Size = new System.Drawing.Size(275, 23);
			this.var_PRMRY.StringValue = "";
			this.var_PRMRY.TabIndex = 3;
			this.var_PRMRY.TagVelnotro = "PRMRY";
			// 
			// var_SCNDRY
			// 
			this.var_SCNDRY.AllowMultiVarSelect = false;
			this.var_SCNDRY.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_SCNDRY.EditEnabled = true;
			this.var_SCNDRY.InputWidth = 120;
			this.var_SCNDRY.LabelHidden = false;
			this.var_SCNDRY.Location = new System.Drawing.Point(3, 32);
			this.var_SCNDRY.Name = "var_SCNDRY";
			this.var_SCNDRY.Size = new System.Drawing.Size(275, 23);
			this.var_SCNDRY.StringValue = "";
			this.var_SCNDRY.TabIndex = 4;
			this.var_SCNDRY.TagVelnotro = "SCNDRY";
			// 
			// gbCompl
			// 
			this.gbCompl.Controls.Add(this.layoutPanelEconimicStatus);
			this.gbCompl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbCompl.Location = new System.Drawing.Point(296, 3);
			this.gbCompl.Name = "gbCompl";
			this.gbCompl.Size = new System.Drawing.Size(287, 174);
			this.gbCompl.TabIndex = 2;
			this.gbCompl.TabStop = false;
			this.gbCompl.Tag = "GB_COMPLEDU";
			this.gbCompl.Text = "completed";
			// 
			// layoutPanelEconimicStatus
			// 
			this.layoutPanelEconimicStatus.AutoSize = true;
			this.layoutPanelEconimicStatus.ColumnCount = 1;
			this.layoutPanelEconimicStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutPanelEconimicStatus.Controls.Add(this.var_EDUCYEARS, 0, 3);
			this.layoutPanelEconimicStatus.Controls.Add(this.var_PSTSCNDRY_C, 0, 2);
			this.layoutPanelEconimicStatus.Controls.Add(this.var_LITERATE, 0, 4);
			this.layoutPanelEconimicStatus.Controls.Add(this.var_PRMRY_C, 0, 0);
			this.layoutPanelEconimicStatus.Controls.Add(this.var_SCNDRY_C, 0, 1);
			this.layoutPanelEconimicStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutPanelEconimicStatus.Location = new System.Drawing.Point(3, 16);
			this.layoutPanelEconimicStatus.Name = "layoutPanelEconimicStatus";
			this.layoutPanelEconimicStatus.RowCount = 5;
			this.layoutPanelEconimicStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEconimicStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEconimicStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEconimicStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEconimicStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEconimicStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelEconimicStatus.Size = new System.Drawing.Size(281, 155);
			this.layoutPanelEconimicStatus.TabIndex = 43;
			// 
			// var_EDUCYEARS
			// 
			this.var_EDUCYEARS.AllowMultiVarSelect = false;
			this.var_EDUCYEARS.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_EDUCYEARS.EditEnabled = true;
			this.var_EDUCYEARS.InputWidth = 120;
			this.var_EDUCYEARS.LabelHidden = false;
			this.var_EDUCYEARS.Location = new System.Drawing.Point(3, 90);
			this.var_EDUCYEARS.Name = "var_EDUCYEARS";
			this.var_EDUCYEARS.Size = new System.Drawing.Size(275, 23);
			this.var_EDUCYEARS.StringValue = "";
			this.var_EDUCYEARS.TabIndex = 8;
			this.var_EDUCYEARS.TagVelnotro = "EDUCYEARS";
			// 
			// var_PSTSCNDRY_C
			// 
			this.var_PSTSCNDRY_C.AllowMultiVarSelect = false;
			this.var_PSTSCNDRY_C.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_PSTSCNDRY_C.EditEnabled = true;
			this.var_PSTSCNDRY_C.InputWidth = 120;
			this.var_PSTSCNDRY_C.LabelHidden = false;
			this.var_PSTSCNDRY_C.Location = new System.Drawing.Point(3, 61);
			this.var_PSTSCNDRY_C.Name = "var_PSTSCNDRY_C";
			this.var_PSTSCNDRY_C.Size = new System.Drawing.Size(275, 23);
			this.var_PSTSCNDRY_C.StringValue = "";
			this.var_PSTSCNDRY_C.TabIndex = 7;
			this.var_PSTSCNDRY_C.TagVelnotro = "PSTSCNDRY_C";
			// 
			// var_LITERATE
			// 
			this.var_LITERATE.AllowMultiVarSelect = false;
			this.var_LITERATE.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_LITERATE.EditEnabled = true;
			this.var_LITERATE.InputWidth = 120;
			this.var_LITERATE.LabelHidden = false;
			this.var_LITERATE.Location = new System.Drawing.Point(3, 119);
			this.var_LITERATE.Name = "var_LITERATE";
			this.var_LITERATE.Size = new System.Drawing.Size(275, 33);
			this.var_LITERATE.StringValue = "";
			this.var_LITERATE.TabIndex = 3;
			this.var_LITERATE.TagVelnotro = "LITERATE";
			// 
			// var_PRMRY_C
			// 
			this.var_PRMRY_C.AllowMultiVarSelect = false;
			this.var_PRMRY_C.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_PRMRY_C.EditEnabled = true;
			this.var_PRMRY_C.InputWidth = 120;
			this.var_PRMRY_C.LabelHidden = false;
			this.var_PRMRY_C.Location = new System.Drawing.Point(3, 3);
			this.var_PRMRY_C.Name = "var_PRMRY_C";
			this.var_PRMRY_C.Size = new System.Drawing.Size(275, 23);
			this.var_PRMRY_C.StringValue = "";
			this.var_PRMRY_C.TabIndex = 5;
			this.var_PRMRY_C.TagVelnotro = "PRMRY_C";
			// 
			// var_SCNDRY_C
			// 
			this.var_SCNDRY_C.AllowMultiVarSelect = false;
			this.var_SCNDRY_C.Dock = System.Windows.Forms.DockStyle.Fill;
			this.var_SCNDRY_C.EditEnabled = true;
			this.var_SCNDRY_C.InputWidth = 120;
			this.var_SCNDRY_C.LabelHidden = false;
			this.var_SCNDRY_C.Location = new System.Drawing.Point(3, 32);
			this.var_SCNDRY_C.Name = "var_SCNDRY_C";
			this.var_SCNDRY_C.Size = new System.Drawing.Size(275, 23);
			this.var_SCNDRY_C.StringValue = "";
			this.var_SCNDRY_C.TabIndex = 6;
			this.var_SCNDRY_C.TagVelnotro = "SCNDRY_C";
			// 
			// inputVarCombo1
			// 
			this.inputVarCombo1.AllowMultiVarSelect = false;
			this.layoutPanelEducationAndEmployment.SetColumnSpan(this.inputVarCombo1, 2);
			this.inputVarCombo1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputVarCombo1.EditEnabled = true;
			this.inputVarCombo1.InputWidth = 420;
			this.inputVarCombo1.LabelHidden = false;
			this.inputVarCombo1.Location = new System.Drawing.Point(3, 183);
			this.inputVarCombo1.Name = "inputVarCombo1";
			this.inputVarCombo1.Size = new System.Drawing.Size(580, 23);
			this.inputVarCombo1.StringValue = "";
			this.inputVarCombo1.TabIndex = 3;
			this.inputVarCombo1.TagVelnotro = "HLTHNUTRI";
			// 
			// inputVarCombo2
			// 
			this.inputVarCombo2.AllowMultiVarSelect = false;
			this.layoutPanelEducationAndEmployment.SetColumnSpan(this.inputVarCombo2, 2);
			this.inputVarCombo2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputVarCombo2.EditEnabled = true;
			this.inputVarCombo2.InputWidth = 420;
			this.inputVarCombo2.LabelHidden = false;
			this.inputVarCombo2.Location = new System.Drawing.Point(3, 212);
			this.inputVarCombo2.Name = "inputVarCombo2";
			this.inputVarCombo2.Size = new System.Drawing.Size(580, 23);
			this.inputVarCombo2.StringValue = "";
			this.inputVarCombo2.TabIndex = 4;
			this.inputVarCombo2.TagVelnotro = "MATHLTH";
			// 
			// tabEconOpport
			// 
			this.tabEconOpport.Controls.Add(this.tableLayoutPanel1);
			this.tabEconOpport.Location = new System.Drawing.Point(4, 22);
			this.tabEconOpport.Name = "tabEconOpport";
			this.tabEconOpport.Padding = new System.Windows.Forms.Padding(3);
			this.tabEconOpport.Size = new System.Drawing.Size(592, 324);
			this.tabEconOpport.TabIndex = 3;
			this.tabEconOpport.Tag = "tabEconOpport";
			this.tabEconOpport.Text = "tabEconOpport";
			this.tabEconOpport.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.GB_ECSTAT, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.gbAccRes, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.GB_WORKCHAR, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 88F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 61F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(586, 318);
			this.tableLayoutPanel1.TabIndex = 6;
			// 
			// GB_ECSTAT
			// 
			this.GB_ECSTAT.Controls.Add(this.tableLayoutPanel3);
			this.GB_ECSTAT.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GB_ECSTAT.Location = new System.Drawing.Point(3, 3);
			this.GB_ECSTAT.Name = "GB_ECSTAT";
			this.GB_ECSTAT.Size = new System.Drawing.Size(287, 224);
			this.GB_ECSTAT.TabIndex = 2;
			this.GB_ECSTAT.TabStop = false;
			this.GB_ECSTAT.Tag = "GB_ECSTAT";
			this.GB_ECSTAT.Text = "GB_ECSTAT";
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.AutoSize = true;
			this.tableLayoutPanel3.ColumnCount = 1;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Controls.Add(this.inputVarCombo12, 0, 2);
			this.tableLayoutPanel3.Controls.Add(this.inputVarCombo9, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.inputVarCombo10, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.inputVarCombo15, 0, 4);
			this.tableLayoutPanel3.Controls.Add(this.inputVarCombo16, 0, 5);
			this.tableLayoutPanel3.Controls.Add(this.Var_PUBLIC_SCTR, 0, 3);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 6;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(281, 205);
			this.tableLayoutPanel3.TabIndex = 43;
			// 
			// inputVarCombo12
			// 
			this.inputVarCombo12.AllowMultiVarSelect = false;
			this.inputVarCombo12.EditEnabled = true;
			this.inputVarCombo12.InputWidth = 120;
			this.inputVarCombo12.LabelHidden = false;
			this.inputVarCombo12.Location = new System.Drawing.Point(3, 61);
			this.inputVarCombo12.Name = "inputVarCombo12";
			this.inputVarCombo12.Size = new System.Drawing.Size(275, 23);
			this.inputVarCombo12.StringValue = "";
			this.inputVarCombo12.TabIndex = 3;
			this.inputVarCombo12.TagVelnotro = "WORKCAT";
			// 
			// inputVarCombo9
			// 
			this.inputVarCombo9.AllowMultiVarSelect = false;
			this.inputVarCombo9.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputVarCombo9.EditEnabled = true;
			this.inputVarCombo9.InputWidth = 120;
			this.inputVarCombo9.LabelHidden = false;
			this.inputVarCombo9.Location = new System.Drawing.Point(3, 3);
			this.inputVarCombo9.Name = "inputVarCombo9";
			this.inputVarCombo9.Size = new System.Drawing.Size(275, 23);
			this.inputVarCombo9.StringValue = "";
			this.inputVarCombo9.TabIndex = 0;
			this.inputVarCombo9.TagVelnotro = "EMPLOYED";
			// 
			// inputVarCombo10
			// 
			this.inputVarCombo10.AllowMultiVarSelect = false;
			this.inputVarCombo10.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputVarCombo10.EditEnabled = true;
			this.inputVarCombo10.InputWidth = 120;
			this.inputVarCombo10.LabelHidden = false;
			this.inputVarCombo10.Location = new System.Drawing.Point(3, 32);
			this.inputVarCombo10.Name = "inputVarCombo10";
			this.inputVarCombo10.Size = new System.Drawing.Size(275, 23);
			this.inputVarCombo10.StringValue = "";
			this.inputVarCombo10.TabIndex = 1;
			this.inputVarCombo10.TagVelnotro = "UNEMPLOYED";
			// 
			// inputVarCombo15
			// 
			this.inputVarCombo15.AllowMultiVarSelect = false;
			this.inputVarCombo15.EditEnabled = true;
			this.inputVarCombo15.InputWidth = 120;
			this.inputVarCombo15.LabelHidden = false;
			this.inputVarCombo15.Location = new System.Drawing.Point(3, 119);
			this.inputVarCombo15.Name = "inputVarCombo15";
			this.inputVarCombo15.Size = new System.Drawing.Size(275, 23);
			this.inputVarCombo15.StringValue = "";
			this.inputVarCombo15.TabIndex = 6;
			this.inputVarCombo15.TagVelnotro = "FORMAL";
			// 
			// inputVarCombo16
			// 
			this.inputVarCombo16.AllowMultiVarSelect = false;
			this.inputVarCombo16.EditEnabled = true;
			this.inputVarCombo16.InputWidth = 120;
			this.inputVarCombo16.LabelHidden = false;
			this.inputVarCombo16.Location = new System.Drawing.Point(3, 148);
			this.inputVarCombo16.Name = "inputVarCombo16";
			this.inputVarCombo16.Size = new System.Drawing.Size(275, 23);
			this.inputVarCombo16.StringValue = "";
			this.inputVarCombo16.TabIndex = 7;
			this.inputVarCombo16.TagVelnotro = "FTPT";
			// 
			// gbAccRes
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.gbAccRes, 2);
			this.gbAccRes.Controls.Add(this.Var_ACCRSRC);
			this.gbAccRes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbAccRes.Location = new System.Drawing.Point(3, 233);
			this.gbAccRes.Name = "gbAccRes";
			this.gbAccRes.Size = new System.Drawing.Size(580, 82);
			this.gbAccRes.TabIndex = 3;
			this.gbAccRes.TabStop = false;
			this.gbAccRes.Tag = "gbAccRes";
			this.gbAccRes.Text = "gbAccRes";
			// 
			// Var_ACCRSRC
			// 
			this.Var_ACCRSRC.AllowMultiVarSelect = false;
			this.Var_ACCRSRC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_ACCRSRC.EditEnabled = true;
			this.Var_ACCRSRC.InputWidth = 416;
			this.Var_ACCRSRC.LabelHidden = false;
			this.Var_ACCRSRC.Location = new System.Drawing.Point(3, 16);
			this.Var_ACCRSRC.Name = "Var_ACCRSRC";
			this.Var_ACCRSRC.Size = new System.Drawing.Size(574, 63);
			this.Var_ACCRSRC.StringValue = "";
			this.Var_ACCRSRC.TabIndex = 0;
			this.Var_ACCRSRC.TagVelnotro = "ACCRSRC";
			// 
			// GB_WORKCHAR
			// 
			this.GB_WORKCHAR.Controls.Add(this.tableLayoutPanel2);
			this.GB_WORKCHAR.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GB_WORKCHAR.Location = new System.Drawing.Point(296, 3);
			this.GB_WORKCHAR.Name = "GB_WORKCHAR";
			this.GB_WORKCHAR.Size = new System.Drawing.Size(287, 224);
			this.GB_WORKCHAR.TabIndex = 5;
			this.GB_WORKCHAR.TabStop = false;
			this.GB_WORKCHAR.Tag = "GB_WORKCHAR";
			this.GB_WORKCHAR.Text = "GB_WORKCHAR";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.inputVarCombo13, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.inputVarCombo18, 0, 6);
			this.tableLayoutPanel2.Controls.Add(this.inputVarCombo17, 0, 5);
			this.tableLayoutPanel2.Controls.Add(this.inputVarCombo14, 0, 4);
			this.tableLayoutPanel2.Controls.Add(this.Var_OCCUPATION, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.Var_BROAD_SCTR, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.Var_DETAIL_SCTR, 0, 3);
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
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(281, 205);
			this.tableLayoutPanel2.TabIndex = 4;
			// 
			// inputVarCombo13
			// 
			this.inputVarCombo13.AllowMultiVarSelect = false;
			this.inputVarCombo13.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputVarCombo13.EditEnabled = true;
			this.inputVarCombo13.InputWidth = 120;
			this.inputVarCombo13.LabelHidden = false;
			this.inputVarCombo13.Location = new System.Drawing.Point(3, 32);
			this.inputVarCombo13.Name = "inputVarCombo13";
			this.inputVarCombo13.Size = new System.Drawing.Size(275, 23);
			this.inputVarCombo13.StringValue = "";
			this.inputVarCombo13.TabIndex = 4;
			this.inputVarCombo13.TagVelnotro = "SECTOR";
			// 
			// inputVarCombo18
			// 
			this.inputVarCombo18.AllowMultiVarSelect = false;
			this.inputVarCombo18.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputVarCombo18.EditEnabled = true;
			this.inputVarCombo18.InputWidth = 120;
			this.inputVarCombo18.LabelHidden = false;
			this.inputVarCombo18.Location = new System.Drawing.Point(3, 177);
			this.inputVarCombo18.Name = "inputVarCombo18";
			this.inputVarCombo18.Size = new System.Drawing.Size(275, 23);
			this.inputVarCombo18.StringValue = "";
			this.inputVarCombo18.TabIndex = 9;
			this.inputVarCombo18.TagVelnotro = "HOURS";
			// 
			// inputVarCombo17
			// 
			this.inputVarCombo17.AllowMultiVarSelect = false;
			this.inputVarCombo17.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputVarCombo17.EditEnabled = true;
			this.inputVarCombo17.InputWidth = 120;
			this.inputVarCombo17.LabelHidden = false;
			this.inputVarCombo17.Location = new System.Drawing.Point(3, 148);
			this.inputVarCombo17.Name = "inputVarCombo17";
			this.inputVarCombo17.Size = new System.Drawing.Size(275, 23);
			this.inputVarCombo17.StringValue = "";
			this.inputVarCombo17.TabIndex = 8;
			this.inputVarCombo17.TagVelnotro = "EARNINGS";
			// 
			// inputVarCombo14
			// 
			this.inputVarCombo14.AllowMultiVarSelect = false;
			this.inputVarCombo14.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputVarCombo14.EditEnabled = true;
			this.inputVarCombo14.InputWidth = 120;
			this.inputVarCombo14.LabelHidden = false;
			this.inputVarCombo14.Location = new System.Drawing.Point(3, 119);
			this.inputVarCombo14.Name = "inputVarCombo14";
			this.inputVarCombo14.Size = new System.Drawing.Size(275, 23);
			this.inputVarCombo14.StringValue = "";
			this.inputVarCombo14.TabIndex = 5;
			this.inputVarCombo14.TagVelnotro = "AGRI";
			// 
			// Var_OCCUPATION
			// 
			this.Var_OCCUPATION.AllowMultiVarSelect = false;
			this.Var_OCCUPATION.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_OCCUPATION.EditEnabled = true;
			this.Var_OCCUPATION.InputWidth = 120;
			this.Var_OCCUPATION.LabelHidden = false;
			this.Var_OCCUPATION.Location = new System.Drawing.Point(3, 3);
			this.Var_OCCUPATION.Name = "Var_OCCUPATION";
			this.Var_OCCUPATION.Size = new System.Drawing.Size(275, 23);
			this.Var_OCCUPATION.StringValue = "";
			this.Var_OCCUPATION.TabIndex = 10;
			this.Var_OCCUPATION.TagVelnotro = "OCCUPATION";
			// 
			// tabAgency
			// 
			this.tabAgency.Controls.Add(this.cb_agencymobility);
			this.tabAgency.Controls.Add(this.cb_agencyviolence);
			this.tabAgency.Controls.Add(this.cb_agencyresources);
			this.tabAgency.Controls.Add(this.gbMarFert);
			this.tabAgency.Location = new System.Drawing.Point(4, 22);
			this.tabAgency.Name = "tabAgency";
			this.tabAgency.Padding = new System.Windows.Forms.Padding(3);
			this.tabAgency.Size = new System.Drawing.Size(592, 324);
			this.tabAgency.TabIndex = 5;
			this.tabAgency.Tag = "tabAgency";
			this.tabAgency.Text = "Agency";
			this.tabAgency.UseVisualStyleBackColor = true;
			// 
			// cb_agencyfamily
			// 
			this.cb_agencyfamily.AllowMultiVarSelect = false;
			this.cb_agencyfamily.EditEnabled = true;
			this.cb_agencyfamily.InputWidth = 400;
			this.cb_agencyfamily.LabelHidden = false;
			this.cb_agencyfamily.Location = new System.Drawing.Point(12, 180);
			this.cb_agencyfamily.Name = "cb_agencyfamily";
			this.cb_agencyfamily.Size = new System.Drawing.Size(568, 23);
			this.cb_agencyfamily.StringValue = "";
			this.cb_agencyfamily.TabIndex = 1;
			this.cb_agencyfamily.TagVelnotro = "AGENCYFAMILY";
			// 
			// cb_agencymobility
			// 
			this.cb_agencymobility.AllowMultiVarSelect = false;
			this.cb_agencymobility.EditEnabled = true;
			this.cb_agencymobility.InputWidth = 400;
			this.cb_agencymobility.LabelHidden = false;
			this.cb_agencymobility.Location = new System.Drawing.Point(12, 125);
			this.cb_agencymobility.Name = "cb_agencymobility";
			this.cb_agencymobility.Size = new System.Drawing.Size(568, 23);
			this.cb_agencymobility.StringValue = "";
			this.cb_agencymobility.TabIndex = 1;
			this.cb_agencymobility.TagVelnotro = "AGENCYMOBILITY";
			// 
			// cb_agencyviolence
			// 
			this.cb_agencyviolence.AllowMultiVarSelect = false;
			this.cb_agencyviolence.EditEnabled = true;
			this.cb_agencyviolence.InputWidth = 400;
			this.cb_agencyviolence.LabelHidden = false;
			this.cb_agencyviolence.Location = new System.Drawing.Point(12, 150);
			this.cb_agencyviolence.Name = "cb_agencyviolence";
			this.cb_agencyviolence.Size = new System.Drawing.Size(568, 23);
			this.cb_agencyviolence.StringValue = "";
			this.cb_agencyviolence.TabIndex = 1;
			this.cb_agencyviolence.TagVelnotro = "AGENCYVIOLENCE";
			// 
			// cb_agencyresources
			// 
			this.cb_agencyresources.AllowMultiVarSelect = false;
			this.cb_agencyresources.EditEnabled = true;
			this.cb_agencyresources.InputWidth = 400;
			this.cb_agencyresources.LabelHidden = false;
			this.cb_agencyresources.Location = new System.Drawing.Point(12, 175);
			this.cb_agencyresources.Name = "cb_agencyresources";
			this.cb_agencyresources.Size = new System.Drawing.Size(568, 23);
			this.cb_agencyresources.StringValue = "";
			this.cb_agencyresources.TabIndex = 1;
			this.cb_agencyresources.TagVelnotro = "AGENCYRESOURCES";
			// 
			// gbMarFert
			// 
			this.gbMarFert.Controls.Add(this.marfertLayoutPanel);
			this.gbMarFert.Location = new System.Drawing.Point(6, 6);
			this.gbMarFert.Name = "gbMarFert";
			this.gbMarFert.Size = new System.Drawing.Size(580, 110);
			this.gbMarFert.TabIndex = 0;
			this.gbMarFert.TabStop = false;
			this.gbMarFert.Tag = "gbMarFert";
			this.gbMarFert.Text = "gbMarFert";
			// 
			// marfertLayoutPanel
			// 
			this.marfertLayoutPanel.ColumnCount = 1;
			this.marfertLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.marfertLayoutPanel.Controls.Add(this.inputVarCombo4, 0, 0);
			this.marfertLayoutPanel.Controls.Add(this.inputVarCombo5, 0, 1);
			this.marfertLayoutPanel.Controls.Add(this.cb_agencyfamily, 0, 2);
			this.marfertLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.marfertLayoutPanel.Location = new System.Drawing.Point(3, 16);
			this.marfertLayoutPanel.Name = "marfertLayoutPanel";
			this.marfertLayoutPanel.RowCount = 3;
			this.marfertLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.marfertLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.marfertLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.marfertLayoutPanel.Size = new System.Drawing.Size(574, 100);
			this.marfertLayoutPanel.TabIndex = 0;
			// 
			// inputVarCombo4
			// 
			this.inputVarCombo4.AllowMultiVarSelect = false;
			this.inputVarCombo4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputVarCombo4.EditEnabled = true;
			this.inputVarCombo4.InputWidth = 120;
			this.inputVarCombo4.LabelHidden = false;
			this.inputVarCombo4.Location = new System.Drawing.Point(3, 3);
			this.inputVarCombo4.Name = "inputVarCombo4";
			this.inputVarCombo4.Size = new System.Drawing.Size(568, 23);
			this.inputVarCombo4.StringValue = "";
			this.inputVarCombo4.TabIndex = 0;
			this.inputVarCombo4.TagVelnotro = "AGE1MAR";
			// 
			// inputVarCombo5
			// 
			this.inputVarCombo5.AllowMultiVarSelect = false;
			this.inputVarCombo5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputVarCombo5.EditEnabled = true;
			this.inputVarCombo5.InputWidth = 120;
			this.inputVarCombo5.LabelHidden = false;
			this.inputVarCombo5.Location = new System.Drawing.Point(3, 32);
			this.inputVarCombo5.Name = "inputVarCombo5";
			this.inputVarCombo5.Size = new System.Drawing.Size(568, 23);
			this.inputVarCombo5.StringValue = "";
			this.inputVarCombo5.TabIndex = 1;
			this.inputVarCombo5.TagVelnotro = "AGE1BIRTH";
			// 
			// tabParams
			// 
			this.tabParams.Controls.Add(this.gbAgeBrackets);
			this.tabParams.Location = new System.Drawing.Point(4, 22);
			this.tabParams.Name = "tabParams";
			this.tabParams.Padding = new System.Windows.Forms.Padding(3);
			this.tabParams.Size = new System.Drawing.Size(592, 324);
			this.tabParams.TabIndex = 2;
			this.tabParams.Tag = "PAGE_PARAMETERS";
			this.tabParams.Text = "tabParams";
			this.tabParams.UseVisualStyleBackColor = true;
			// 
			// gbAgeBrackets
			// 
			this.gbAgeBrackets.Controls.Add(this.layoutPanelAgeBrackets);
			this.gbAgeBrackets.Location = new System.Drawing.Point(6, 6);
			this.gbAgeBrackets.Name = "gbAgeBrackets";
			this.gbAgeBrackets.Size = new System.Drawing.Size(280, 109);
			this.gbAgeBrackets.TabIndex = 2;
			this.gbAgeBrackets.TabStop = false;
			this.gbAgeBrackets.Tag = "GB_AGEBR";
			this.gbAgeBrackets.Text = "Age brackets";
			// 
			// layoutPanelAgeBrackets
			// 
			this.layoutPanelAgeBrackets.AutoSize = true;
			this.layoutPanelAgeBrackets.ColumnCount = 2;
			this.layoutPanelAgeBrackets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.layoutPanelAgeBrackets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
			this.layoutPanelAgeBrackets.Controls.Add(this.workAgeMin, 0, 2);
			this.layoutPanelAgeBrackets.Controls.Add(this.workAgeMax, 1, 2);
			this.layoutPanelAgeBrackets.Controls.Add(this.primarySchoolsMin, 0, 0);
			this.layoutPanelAgeBrackets.Controls.Add(this.primarySchoolsMax, 1, 0);
			this.layoutPanelAgeBrackets.Controls.Add(this.secondarySchoolsMin, 0, 1);
			this.layoutPanelAgeBrackets.Controls.Add(this.secondarySchoolsMax, 1, 1);
			this.layoutPanelAgeBrackets.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutPanelAgeBrackets.Location = new System.Drawing.Point(3, 16);
			this.layoutPanelAgeBrackets.Name = "layoutPanelAgeBrackets";
			this.layoutPanelAgeBrackets.Padding = new System.Windows.Forms.Padding(4);
			this.layoutPanelAgeBrackets.RowCount = 3;
			this.layoutPanelAgeBrackets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelAgeBrackets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelAgeBrackets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
			this.layoutPanelAgeBrackets.Size = new System.Drawing.Size(274, 90);
			this.layoutPanelAgeBrackets.TabIndex = 40;
			// 
			// workAgeMin
			// 
			this.workAgeMin.EditEnabled = true;
			this.workAgeMin.InputWidth = 80;
			this.workAgeMin.LabelHidden = false;
			this.workAgeMin.Location = new System.Drawing.Point(7, 65);
			this.workAgeMin.MaximumSize = new System.Drawing.Size(1000, 20);
			this.workAgeMin.MinimumSize = new System.Drawing.Size(100, 20);
			this.workAgeMin.Name = "workAgeMin";
			this.workAgeMin.Size = new System.Drawing.Size(192, 20);
			this.workAgeMin.StringValue = "15";
			this.workAgeMin.TabIndex = 4;
			this.workAgeMin.TagVelnotro = "WRKAGE";
			// 
			// workAgeMax
			// 
			this.workAgeMax.EditEnabled = true;
			this.workAgeMax.InputWidth = 68;
			this.workAgeMax.LabelHidden = true;
			this.workAgeMax.Location = new System.Drawing.Point(205, 65);
			this.workAgeMax.MaximumSize = new System.Drawing.Size(1000, 20);
			this.workAgeMax.MinimumSize = new System.Drawing.Size(68, 20);
			this.workAgeMax.Name = "workAgeMax";
			this.workAgeMax.Size = new System.Drawing.Size(68, 20);
			this.workAgeMax.StringValue = "0";
			this.workAgeMax.TabIndex = 5;
			this.workAgeMax.TagVelnotro = "WAMAX";
			// 
			// primarySchoolsMin
			// 
			this.primarySchoolsMin.EditEnabled = true;
			this.primarySchoolsMin.InputWidth = 80;
			this.primarySchoolsMin.LabelHidden = false;
			this.primarySchoolsMin.Location = new System.Drawing.Point(7, 7);
			this.primarySchoolsMin.MaximumSize = new System.Drawing.Size(1000, 20);
			this.primarySchoolsMin.MinimumSize = new System.Drawing.Size(100, 20);
			this.primarySchoolsMin.Name = "primarySchoolsMin";
			this.primarySchoolsMin.Size = new System.Drawing.Size(192, 20);
			this.primarySchoolsMin.StringValue = "0";
			this.primarySchoolsMin.TabIndex = 0;
			this.primarySchoolsMin.TagVelnotro = "PRIM1";
			// 
			// primarySchoolsMax
			// 
			this.primarySchoolsMax.EditEnabled = true;
			this.primarySchoolsMax.InputWidth = 68;
			this.primarySchoolsMax.LabelHidden = true;
			this.primarySchoolsMax.Location = new System.Drawing.Point(205, 7);
			this.primarySchoolsMax.MaximumSize = new System.Drawing.Size(1000, 20);
			this.primarySchoolsMax.MinimumSize = new System.Drawing.Size(68, 20);
			this.primarySchoolsMax.Name = "primarySchoolsMax";
			this.primarySchoolsMax.Size = new System.Drawing.Size(68, 20);
			this.primarySchoolsMax.StringValue = "0";
			this.primarySchoolsMax.TabIndex = 1;
			this.primarySchoolsMax.TagVelnotro = "PRIM2";
			// 
			// secondarySchoolsMin
			// 
			this.secondarySchoolsMin.EditEnabled = true;
			this.secondarySchoolsMin.InputWidth = 80;
			this.secondarySchoolsMin.LabelHidden = false;
			this.secondarySchoolsMin.Location = new System.Drawing.Point(7, 36);
			this.secondarySchoolsMin.MaximumSize = new System.Drawing.Size(1000, 20);
			this.secondarySchoolsMin.MinimumSize = new System.Drawing.Size(100, 20);
			this.secondarySchoolsMin.Name = "secondarySchoolsMin";
			this.secondarySchoolsMin.Size = new System.Drawing.Size(192, 20);
			this.secondarySchoolsMin.StringValue = "0";
			this.secondarySchoolsMin.TabIndex = 2;
			this.secondarySchoolsMin.TagVelnotro = "SECO1";
			// 
			// secondarySchoolsMax
			// 
			this.secondarySchoolsMax.EditEnabled = true;
			this.secondarySchoolsMax.InputWidth = 68;
			this.secondarySchoolsMax.LabelHidden = true;
			this.secondarySchoolsMax.Location = new System.Drawing.Point(205, 36);
			this.secondarySchoolsMax.MaximumSize = new System.Drawing.Size(1000, 20);
			this.secondarySchoolsMax.MinimumSize = new System.Drawing.Size(68, 20);
			this.secondarySchoolsMax.Name = "secondarySchoolsMax";
			this.secondarySchoolsMax.Size = new System.Drawing.Size(68, 20);
			this.secondarySchoolsMax.StringValue = "0";
			this.secondarySchoolsMax.TabIndex = 3;
			this.secondarySchoolsMax.TagVelnotro = "SECO2";
			// 
			// tableLayoutAgeBrackets
			// 
			this.tableLayoutAgeBrackets.AutoSize = true;
			this.tableLayoutAgeBrackets.ColumnCount = 2;
			this.tableLayoutAgeBrackets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutAgeBrackets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
			this.tableLayoutAgeBrackets.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutAgeBrackets.Name = "tableLayoutAgeBrackets";
			this.tableLayoutAgeBrackets.RowCount = 1;
			this.tableLayoutAgeBrackets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutAgeBrackets.Size = new System.Drawing.Size(200, 100);
			this.tableLayoutAgeBrackets.TabIndex = 0;
			// 
			// Var_PUBLIC_SCTR
			// 
			this.Var_PUBLIC_SCTR.AllowMultiVarSelect = false;
			this.Var_PUBLIC_SCTR.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_PUBLIC_SCTR.EditEnabled = true;
			this.Var_PUBLIC_SCTR.InputWidth = 120;
			this.Var_PUBLIC_SCTR.LabelHidden = false;
			this.Var_PUBLIC_SCTR.Location = new System.Drawing.Point(3, 90);
			this.Var_PUBLIC_SCTR.Name = "Var_PUBLIC_SCTR";
			this.Var_PUBLIC_SCTR.Size = new System.Drawing.Size(275, 23);
			this.Var_PUBLIC_SCTR.StringValue = "";
			this.Var_PUBLIC_SCTR.TabIndex = 8;
			this.Var_PUBLIC_SCTR.TagVelnotro = "PUBLIC_SCTR";
			// 
			// Var_BROAD_SCTR
			// 
			this.Var_BROAD_SCTR.AllowMultiVarSelect = false;
			this.Var_BROAD_SCTR.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_BROAD_SCTR.EditEnabled = true;
			this.Var_BROAD_SCTR.InputWidth = 120;
			this.Var_BROAD_SCTR.LabelHidden = false;
			this.Var_BROAD_SCTR.Location = new System.Drawing.Point(3, 61);
			this.Var_BROAD_SCTR.Name = "Var_BROAD_SCTR";
			this.Var_BROAD_SCTR.Size = new System.Drawing.Size(275, 23);
			this.Var_BROAD_SCTR.StringValue = "";
			this.Var_BROAD_SCTR.TabIndex = 11;
			this.Var_BROAD_SCTR.TagVelnotro = "BROAD_SCTR";
			// 
			// Var_DETAIL_SCTR
			// 
			this.Var_DETAIL_SCTR.AllowMultiVarSelect = false;
			this.Var_DETAIL_SCTR.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_DETAIL_SCTR.EditEnabled = true;
			this.Var_DETAIL_SCTR.InputWidth = 120;
			this.Var_DETAIL_SCTR.LabelHidden = false;
			this.Var_DETAIL_SCTR.Location = new System.Drawing.Point(3, 90);
			this.Var_DETAIL_SCTR.Name = "Var_DETAIL_SCTR";
			this.Var_DETAIL_SCTR.Size = new System.Drawing.Size(275, 23);
			this.Var_DETAIL_SCTR.StringValue = "";
			this.Var_DETAIL_SCTR.TabIndex = 12;
			this.Var_DETAIL_SCTR.TagVelnotro = "DETAIL_SCTR";
			// 
			// InputTabs
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.Name = "InputTabs";
			this.Size = new System.Drawing.Size(600, 350);
			this.tabControl1.ResumeLayout(false);
			this.tabMain.ResumeLayout(false);
			this.gbMainVars.ResumeLayout(false);
			this.gbMainVars.PerformLayout();
			this.layoutPanelIndLevelVars.ResumeLayout(false);
			this.tabHumanCapital.ResumeLayout(false);
			this.layoutPanelEducationAndEmployment.ResumeLayout(false);
			this.pnlDummy.ResumeLayout(false);
			this.gbCurrEduc.ResumeLayout(false);
			this.gbCurrEduc.PerformLayout();
			this.layoutPanelEducationVars.ResumeLayout(false);
			this.gbCompl.ResumeLayout(false);
			this.gbCompl.PerformLayout();
			this.layoutPanelEconimicStatus.ResumeLayout(false);
			this.tabEconOpport.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.GB_ECSTAT.ResumeLayout(false);
			this.GB_ECSTAT.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.gbAccRes.ResumeLayout(false);
			this.GB_WORKCHAR.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tabAgency.ResumeLayout(false);
			this.gbMarFert.ResumeLayout(false);
			this.marfertLayoutPanel.ResumeLayout(false);
			this.tabParams.ResumeLayout(false);
			this.gbAgeBrackets.ResumeLayout(false);
			this.gbAgeBrackets.PerformLayout();
			this.layoutPanelAgeBrackets.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
