/*
 * Builds the labor module's input pages in code. Each page holds a group box whose two-column
 * table holds single-variable pickers and, on the poverty page, one checkbox input. Each input's
 * tag names the variable or option it edits. The constructor lays out the controls first and
 * assigns tab icons second, and Localize later retranslates each page and its group box under the
 * "labor" key.
 */
#region --- Using Directives ---

using System.Windows.Forms;
using VelnoTro.Controls;
using VelnoTro.Library;
using VelnoTro.Local;
#endregion

namespace VelnoTro.Modules.Labor
{
	/// <summary>
	/// Input tabs of the labor module: one input per variable or option that LaborValidator reads,
	/// on three pages: the household and person, employment and earnings, and poverty.
	/// </summary>
	public class LaborInputTabs : BaseInputTabs, IInputTabs
	{
		private TabControl tabControl1;
		private TabPage tabHousehold;
		private TabPage tabEmployment;
		private TabPage tabPoverty;
		private GroupBox gbHousehold;
		private GroupBox gbEmployment;
		private GroupBox gbPoverty;
		private InputVarCombo var_HHID;
		private InputVarCombo var_HEAD;
		private InputVarCombo var_URBAN;
		private InputVarCombo var_WEIGHTS;
		private InputVarCombo var_AGE;
		private InputVarCombo var_EDUCAT;
		private InputVarCombo var_EMPLOYED;
		private InputVarCombo var_UNEMPLOYED;
		private InputVarCombo var_UNEMPMONTS;
		private InputVarCombo var_DISCOURAGED;
		private InputVarCombo var_WORKCAT;
		private InputVarCombo var_SECTOR;
		private InputVarCombo var_AGRI;
		private InputVarCombo var_EARNINGS;
		private InputVarCombo var_HOURS;
		private InputVarCombo var_WA;
		private InputVarCombo var_PLINE;
		private BinaryInput chk_DEFPOOR;
		private InputVarCombo var_POORSTATUS;
		/// <summary>
		/// Tab pages refer to these images by the index at which SetIcons adds them.
		/// </summary>
		private readonly ImageList _icons = new ImageList();

		public LaborInputTabs()
		{
			// This must run before SetIcons, because the tab control and its pages are only
			// created here.
			InitializeComponent();

			SetIcons();
		}

		/// <summary>
		/// Sets the images for the InputTabs: IconHome is 0, IconWork 1 and IconParameters 2.
		/// </summary>
		private void SetIcons()
		{
			_icons.Images.Add(Properties.Resources.IconHome);
			_icons.Images.Add(Properties.Resources.IconWork);
			_icons.Images.Add(Properties.Resources.IconParameters);
			// The list is given to the tab control before the pages pick their indexes.
			tabControl1.ImageList = _icons;

			tabHousehold.ImageIndex = 0;
			tabEmployment.ImageIndex = 1;
			tabPoverty.ImageIndex = 2;
		}

		#region --- IInputTabs implementation ---

		/// <summary>
		/// Specifies the user control that will hold the InputTab pages.
		/// </summary>
		public TabControl InputPages
		{
			get
			{
				return tabControl1;
			}
		}

		/// <summary>
		/// Localize labels in tabs.
		/// </summary>
		public void Localize()
		{
			// Each call covers one page together with its group box.
			TEXT.LocalizeControls("labor", tabHousehold, gbHousehold);
			TEXT.LocalizeControls("labor", tabEmployment, gbEmployment);
			TEXT.LocalizeControls("labor", tabPoverty, gbPoverty);
		}
		#endregion

		#region Labor form

		/// <summary>
		/// Each variable field is assigned inside the NewPage argument list, so the fields are set
		/// as their pages are built. chk_DEFPOOR is a BinaryInput rather than a picker and is set
		/// up before its page for that reason. Pages are added in household, employment and poverty
		/// order, matching icon indexes 0, 1 and 2.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabHousehold = NewPage("tabHousehold", "Household", out this.gbHousehold,
				this.var_HHID = NewVar("HHID"),
				this.var_HEAD = NewVar("HEAD"),
				this.var_URBAN = NewVar("URBAN"),
				this.var_WEIGHTS = NewVar("WEIGHTS"),
				this.var_AGE = NewVar("AGE"),
				this.var_EDUCAT = NewVar("EDUCAT"));
			this.tabEmployment = NewPage("tabEmployment", "Employment", out this.gbEmployment,
				this.var_EMPLOYED = NewVar("EMPLOYED"),
				this.var_UNEMPLOYED = NewVar("UNEMPLOYED"),
				this.var_UNEMPMONTS = NewVar("UNEMPMONTS"),
				this.var_DISCOURAGED = NewVar("DISCOURAGED"),
				this.var_WORKCAT = NewVar("WORKCAT"),
				this.var_SECTOR = NewVar("SECTOR"),
				this.var_AGRI = NewVar("AGRI"),
				this.var_EARNINGS = NewVar("EARNINGS"),
				this.var_HOURS = NewVar("HOURS"));
			this.chk_DEFPOOR = new VelnoTro.Controls.BinaryInput();
			this.chk_DEFPOOR.EditEnabled = true;
			this.chk_DEFPOOR.InputWidth = 15;
			this.chk_DEFPOOR.LabelHidden = false;
			this.chk_DEFPOOR.Name = "chk_DEFPOOR";
			this.chk_DEFPOOR.StringValue = "0";
			this.chk_DEFPOOR.TagVelnotro = "DEFPOOR";
			this.tabPoverty = NewPage("tabPoverty", "Poverty", out this.gbPoverty,
				this.var_WA = NewVar("WA"),
				this.var_PLINE = NewVar("PLINE"),
				this.chk_DEFPOOR,
				this.var_POORSTATUS = NewVar("POORSTATUS"));
			//
			// tabControl1
			//
			this.tabControl1.Controls.Add(this.tabHousehold);
			this.tabControl1.Controls.Add(this.tabEmployment);
			this.tabControl1.Controls.Add(this.tabPoverty);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(600, 350);
			//
			// LaborInputTabs
			//
			this.Controls.Add(this.tabControl1);
			this.Name = "LaborInputTabs";
			this.Size = new System.Drawing.Size(600, 350);
		}

		/// <summary>
		/// Every picker takes a single variable, starts empty and is named "var_" plus its tag, so
		/// AGE gives var_AGE.
		/// </summary>
		private static InputVarCombo NewVar(string tag)
		{
			InputVarCombo combo = new VelnoTro.Library.InputVarCombo();
			combo.AllowMultiVarSelect = false;
			combo.Dock = System.Windows.Forms.DockStyle.Fill;
			combo.EditEnabled = true;
			combo.InputWidth = 120;
			combo.LabelHidden = false;
			combo.Name = "var_" + tag;
			combo.StringValue = "";
			combo.TagVelnotro = tag;
			return combo;
		}

		/// <summary>
		/// A page of the tab control's size with one group box whose table holds the inputs in two
		/// columns; in a narrower inputs column it keeps that size and scrolls.
		/// </summary>
		private static TabPage NewPage(string name, string text, out GroupBox box, params Control[] inputs)
		{
			// Inputs fill the table row by row, left column first: input i goes to column i % 2
			// and row i / 2, and TabIndex follows the same order. The nine employment inputs give
			// (9 + 1) / 2 = 5 rows, the last with only its left cell used. The name's first three
			// characters are replaced, so "tabPoverty" gives layoutPanelPoverty and gbPoverty.
			TableLayoutPanel layout = new System.Windows.Forms.TableLayoutPanel();
			layout.ColumnCount = 2;
			layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			layout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			layout.Dock = System.Windows.Forms.DockStyle.Fill;
			layout.Name = "layoutPanel" + name.Substring(3);
			layout.RowCount = (inputs.Length + 1) / 2;
			for (int i = 0; i < inputs.Length; i++)
			{
				inputs[i].TabIndex = i;
				layout.Controls.Add(inputs[i], i % 2, i / 2);
			}

			box = new System.Windows.Forms.GroupBox();
			box.Controls.Add(layout);
			box.Dock = System.Windows.Forms.DockStyle.Fill;
			box.Name = "gb" + name.Substring(3);
			box.Text = text;

			TabPage page = new System.Windows.Forms.TabPage();
			page.Controls.Add(box);
			page.Name = name;
			page.Padding = new System.Windows.Forms.Padding(3);
			page.Size = new System.Drawing.Size(592, 324);
			page.Text = text;
			page.UseVisualStyleBackColor = true;
			return page;
		}

		#endregion
	}
}
