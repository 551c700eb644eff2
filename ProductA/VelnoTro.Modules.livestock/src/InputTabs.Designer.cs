using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using VelnoTro.Library;
using VelnoTro.Local;
using VelnoTro.Controls;

namespace VelnoTro.Modules.Livestock
{
	/// <summary>
	/// Module input tabs - user input for variable names, etc.
	/// </summary>
	
	public class InputTabs : BaseInputTabs, IInputTabs
	{
		// "livestock" - identifier for module-specific localisation phrases
		private const string ModuleTag = "livestock";
		
		public InputTabs()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		#region IInputTabs Members
		
		/// <summary>
		/// Contains tabs in which user input variables, etc. is defined.
		/// </summary>
		public TabControl InputPages
		{
			get
			{
				return tabControl1;
			}
		}
		#endregion
		
		#region Localisation method
		/// <summary>
		/// Localises module input tabs
		/// </summary>
		public void Localize()
		{
			// Get local phrases and assign to controls in variables tab
			TEXT.LocalizeControls(ModuleTag, new Control[] { tabVariables, GB_HHVARS });
			
			// Get local phrases and assign to controls in Livestock tab
			TEXT.LocalizeControls(ModuleTag, new Control[] { tabLivestock });
			
			// Get local phrases and assign to controls in ProdConsum tab
			TEXT.LocalizeControls(ModuleTag, new Control[] { tabProdConsum, GB_PROD });
		}
		#endregion
		
		#region Private methods
		
		void TB_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = (e.Data.GetDataPresent(DataFormats.Text)) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		void TB_DragDrop(object sender, DragEventArgs e)
		{
			((System.Windows.Forms.TextBox)sender).Text = ((System.Windows.Forms.TextBox)sender).Text + " " + e.Data.GetData(DataFormats.Text).ToString();
		}
		
		/// <summary>
		/// Copies a reference to the model's parent module object.
		/// </summary>
		/// <param name="value">parent object</param>
		public override void SetParentModule(VelnoTro.Core.Interfaces.IModuleExt value)
		{
			Trace.WriteLine("Called SetParentModule()");
			base.SetParentModule(value);
		}

		#endregion

		#region Designer

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer support method.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabProdConsum = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.GB_PROD = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
			this.Var_HHIDPROD = new VelnoTro.Library.InputVarCombo();
			this.Var_PRODCODE = new VelnoTro.Library.InputVarCombo();
			this.Var_PRODVALUE = new VelnoTro.Library.InputVarCombo();
			this.Var_PRODVOLUME = new VelnoTro.Library.InputVarCombo();
			this.Var_PRODSOLDVALUE = new VelnoTro.Library.InputVarCombo();
			this.tabLivestock = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.Var_HHID2 = new VelnoTro.Library.InputVarCombo();
			this.Var_LVSTKID = new VelnoTro.Library.InputVarCombo();
			this.Var_TLUCODE = new VelnoTro.Library.InputVarCombo();
			this.Var_TLUCOEFF = new VelnoTro.Library.InputVarCombo();
			this.Var_LVSTKVACC = new VelnoTro.Library.InputVarCombo();
			this.Var_LVSTKSLTR = new VelnoTro.Library.InputVarCombo();
			this.Var_LVSTKGIVEN = new VelnoTro.Library.InputVarCombo();
			this.Var_LVSTKLOST = new VelnoTro.Library.InputVarCombo();
			this.Var_LVSTKBORN = new VelnoTro.Library.InputVarCombo();
			this.Var_LVSTKSOLD = new VelnoTro.Library.InputVarCombo();
			this.Var_LVSTKINIT = new VelnoTro.Library.InputVarCombo();
			this.Var_LVSTKCURR = new VelnoTro.Library.InputVarCombo();
			this.Var_LVSTKVALSOLD = new VelnoTro.Library.InputVarCombo();
			this.tabVariables = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
			this.GB_HHVARS = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.Var_HHID = new VelnoTro.Library.InputVarCombo();
			this.Var_WA = new VelnoTro.Library.InputVarCombo();
			this.Var_PLINE = new VelnoTro.Library.InputVarCombo();
			this.Var_HHWEIGHT = new VelnoTro.Library.InputVarCombo();
			this.Var_SLAND = new VelnoTro.Library.InputVarCombo();
			this.Var_REGION = new VelnoTro.Library.InputVarCombo();
			this.Var_URBAN = new VelnoTro.Library.InputVarCombo();
			this.Var_TOTINCOME = new VelnoTro.Library.InputVarCombo();
			this.Var_LVSTKINCOME = new VelnoTro.Library.InputVarCombo();
			this.Var_HEADGENDER = new VelnoTro.Library.InputVarCombo();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabProdConsum.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.GB_PROD.SuspendLayout();
			this.tableLayoutPanel10.SuspendLayout();
			this.tabLivestock.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tabVariables.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			this.GB_HHVARS.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabProdConsum
			// 
			this.tabProdConsum.Controls.Add(this.tableLayoutPanel5);
			this.tabProdConsum.Location = new System.Drawing.Point(4, 22);
			this.tabProdConsum.Name = "tabProdConsum";
			this.tabProdConsum.Padding = new System.Windows.Forms.Padding(3);
			this.tabProdConsum.Size = new System.Drawing.Size(592, 324);
			this.tabProdConsum.TabIndex = 4;
			this.tabProdConsum.Tag = "PAGE_PRODCONSUM";
			this.tabProdConsum.Text = "tabPage1";
			this.tabProdConsum.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel5
			// 
			this.tableLayoutPanel5.ColumnCount = 2;
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel5.Controls.Add(this.GB_PROD, 0, 0);
			this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 1;
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel5.Size = new System.Drawing.Size(586, 318);
			this.tableLayoutPanel5.TabIndex = 0;
			// 
			// GB_PROD
			// 
			this.GB_PROD.Controls.Add(this.tableLayoutPanel10);
			this.GB_PROD.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GB_PROD.Location = new System.Drawing.Point(3, 3);
			this.GB_PROD.Name = "GB_PROD";
			this.GB_PROD.Size = new System.Drawing.Size(287, 312);
			this.GB_PROD.TabIndex = 1;
			this.GB_PROD.TabStop = false;
			this.GB_PROD.Tag = "GB_PROD";
			this.GB_PROD.Text = "groupBox3";
			// 
			// tableLayoutPanel10
			// 
			this.tableLayoutPanel10.ColumnCount = 1;
			this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel10.Controls.Add(this.Var_HHIDPROD, 0, 0);
			this.tableLayoutPanel10.Controls.Add(this.Var_PRODCODE, 0, 1);
			this.tableLayoutPanel10.Controls.Add(this.Var_PRODVALUE, 0, 2);
			this.tableLayoutPanel10.Controls.Add(this.Var_PRODVOLUME, 0, 3);
			this.tableLayoutPanel10.Controls.Add(this.Var_PRODSOLDVALUE, 0, 4);
			this.tableLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel10.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel10.Name = "tableLayoutPanel10";
			this.tableLayoutPanel10.RowCount = 10;
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel10.Size = new System.Drawing.Size(281, 293);
			this.tableLayoutPanel10.TabIndex = 0;
			// 
			// Var_HHIDPROD
			// 
			this.Var_HHIDPROD.AllowMultiVarSelect = false;
			this.Var_HHIDPROD.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_HHIDPROD.EditEnabled = true;
			this.Var_HHIDPROD.InputWidth = 120;
			this.Var_HHIDPROD.LabelHidden = false;
			this.Var_HHIDPROD.Location = new System.Drawing.Point(3, 3);
			this.Var_HHIDPROD.Name = "Var_HHIDPROD";
			this.Var_HHIDPROD.Size = new System.Drawing.Size(275, 21);
			this.Var_HHIDPROD.StringValue = "";
			this.Var_HHIDPROD.TabIndex = 0;
			this.Var_HHIDPROD.TagVelnotro = "HHIDPROD";
			// 
			// Var_PRODCODE
			// 
			this.Var_PRODCODE.AllowMultiVarSelect = false;
			this.Var_PRODCODE.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_PRODCODE.EditEnabled = true;
			this.Var_PRODCODE.InputWidth = 120;
			this.Var_PRODCODE.LabelHidden = false;
			this.Var_PRODCODE.Location = new System.Drawing.Point(3, 30);
			this.Var_PRODCODE.Name = "Var_PRODCODE";
			this.Var_PRODCODE.Size = new System.Drawing.Size(275, 21);
			this.Var_PRODCODE.StringValue = "";
			this.Var_PRODCODE.TabIndex = 1;
			this.Var_PRODCODE.TagVelnotro = "PRODCODE";
			// 
			// Var_PRODVALUE
			// 
			this.Var_PRODVALUE.AllowMultiVarSelect = false;
			this.Var_PRODVALUE.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_PRODVALUE.EditEnabled = true;
			this.Var_PRODVALUE.InputWidth = 120;
			this.Var_PRODVALUE.LabelHidden = false;
			this.Var_PRODVALUE.Location = new System.Drawing.Point(3, 57);
			this.Var_PRODVALUE.Name = "Var_PRODVALUE";
			this.Var_PRODVALUE.Size = new System.Drawing.Size(275, 21);
			this.Var_PRODVALUE.StringValue = "";
			this.Var_PRODVALUE.TabIndex = 2;
			this.Var_PRODVALUE.TagVelnotro = "PRODVALUE";
			// 
			// Var_PRODVOLUME
			// 
			this.Var_PRODVOLUME.AllowMultiVarSelect = false;
			this.Var_PRODVOLUME.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_PRODVOLUME.EditEnabled = true;
			this.Var_PRODVOLUME.InputWidth = 120;
			this.Var_PRODVOLUME.LabelHidden = false;
			this.Var_PRODVOLUME.Location = new System.Drawing.Point(3, 84);
			this.Var_PRODVOLUME.Name = "Var_PRODVOLUME";
			this.Var_PRODVOLUME.Size = new System.Drawing.Size(275, 21);
			this.Var_PRODVOLUME.StringValue = "";
			this.Var_PRODVOLUME.TabIndex = 3;
			this.Var_PRODVOLUME.TagVelnotro = "PRODVOLUME";
			// 
			// Var_PRODSOLDVALUE
			// 
			this.Var_PRODSOLDVALUE.AllowMultiVarSelect = false;
			this.Var_PRODSOLDVALUE.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_PRODSOLDVALUE.EditEnabled = true;
			this.Var_PRODSOLDVALUE.InputWidth = 120;
			this.Var_PRODSOLDVALUE.LabelHidden = false;
			this.Var_PRODSOLDVALUE.Location = new System.Drawing.Point(3, 111);
			this.Var_PRODSOLDVALUE.Name = "Var_PRODSOLDVALUE";
			this.Var_PRODSOLDVALUE.Size = new System.Drawing.Size(275, 21);
			this.Var_PRODSOLDVALUE.StringValue = "";
			this.Var_PRODSOLDVALUE.TabIndex = 4;
			this.Var_PRODSOLDVALUE.TagVelnotro = "PRODSOLDVALUE";
			// 
			// tabLivestock
			// 
			this.tabLivestock.Controls.Add(this.tableLayoutPanel3);
			this.tabLivestock.Location = new System.Drawing.Point(4, 22);
			this.tabLivestock.Name = "tabLivestock";
			this.tabLivestock.Padding = new System.Windows.Forms.Padding(3);
			this.tabLivestock.Size = new System.Drawing.Size(592, 324);
			this.tabLivestock.TabIndex = 3;
			this.tabLivestock.Text = "Livestock";
			this.tabLivestock.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel3.Controls.Add(this.Var_HHID2, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.Var_LVSTKID, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.Var_TLUCODE, 1, 7);
			this.tableLayoutPanel3.Controls.Add(this.Var_TLUCOEFF, 1, 8);
			this.tableLayoutPanel3.Controls.Add(this.Var_LVSTKVACC, 0, 9);
			this.tableLayoutPanel3.Controls.Add(this.Var_LVSTKSLTR, 0, 8);
			this.tableLayoutPanel3.Controls.Add(this.Var_LVSTKGIVEN, 0, 7);
			this.tableLayoutPanel3.Controls.Add(this.Var_LVSTKLOST, 0, 6);
			this.tableLayoutPanel3.Controls.Add(this.Var_LVSTKBORN, 0, 5);
			this.tableLayoutPanel3.Controls.Add(this.Var_LVSTKSOLD, 0, 4);
			this.tableLayoutPanel3.Controls.Add(this.Var_LVSTKINIT, 0, 3);
			this.tableLayoutPanel3.Controls.Add(this.Var_LVSTKCURR, 0, 2);
			this.tableLayoutPanel3.Controls.Add(this.Var_LVSTKVALSOLD, 1, 4);
			this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 6);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 12;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(583, 312);
			this.tableLayoutPanel3.TabIndex = 0;
			// 
			// Var_HHID2
			// 
			this.Var_HHID2.AllowMultiVarSelect = false;
			this.Var_HHID2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_HHID2.EditEnabled = true;
			this.Var_HHID2.InputWidth = 120;
			this.Var_HHID2.LabelHidden = false;
			this.Var_HHID2.Location = new System.Drawing.Point(3, 3);
			this.Var_HHID2.Name = "Var_HHID2";
			this.Var_HHID2.Size = new System.Drawing.Size(285, 21);
			this.Var_HHID2.StringValue = "";
			this.Var_HHID2.TabIndex = 0;
			this.Var_HHID2.TagVelnotro = "HHID_LVSTK";
			// 
			// Var_LVSTKID
			// 
			this.Var_LVSTKID.AllowMultiVarSelect = false;
			this.Var_LVSTKID.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_LVSTKID.EditEnabled = true;
			this.Var_LVSTKID.InputWidth = 120;
			this.Var_LVSTKID.LabelHidden = false;
			this.Var_LVSTKID.Location = new System.Drawing.Point(3, 30);
			this.Var_LVSTKID.Name = "Var_LVSTKID";
			this.Var_LVSTKID.Size = new System.Drawing.Size(285, 21);
			this.Var_LVSTKID.StringValue = "";
			this.Var_LVSTKID.TabIndex = 1;
			this.Var_LVSTKID.TagVelnotro = "LVSTKID";
			// 
			// Var_TLUCODE
			// 
			this.Var_TLUCODE.AllowMultiVarSelect = false;
			this.Var_TLUCODE.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_TLUCODE.EditEnabled = true;
			this.Var_TLUCODE.InputWidth = 120;
			this.Var_TLUCODE.LabelHidden = false;
			this.Var_TLUCODE.Location = new System.Drawing.Point(294, 192);
			this.Var_TLUCODE.Name = "Var_TLUCODE";
			this.Var_TLUCODE.Size = new System.Drawing.Size(286, 21);
			this.Var_TLUCODE.StringValue = "";
			this.Var_TLUCODE.TabIndex = 9;
			this.Var_TLUCODE.TagVelnotro = "TLUCODE";
			// 
			// Var_TLUCOEFF
			// 
			this.Var_TLUCOEFF.AllowMultiVarSelect = false;
			this.Var_TLUCOEFF.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_TLUCOEFF.EditEnabled = true;
			this.Var_TLUCOEFF.InputWidth = 120;
			this.Var_TLUCOEFF.LabelHidden = false;
			this.Var_TLUCOEFF.Location = new System.Drawing.Point(294, 219);
			this.Var_TLUCOEFF.Name = "Var_TLUCOEFF";
			this.Var_TLUCOEFF.Size = new System.Drawing.Size(286, 21);
			this.Var_TLUCOEFF.StringValue = "";
			this.Var_TLUCOEFF.TabIndex = 10;
			this.Var_TLUCOEFF.TagVelnotro = "TLUCOEFF";
			// 
			// Var_LVSTKVACC
			// 
			this.Var_LVSTKVACC.AllowMultiVarSelect = false;
			this.Var_LVSTKVACC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_LVSTKVACC.EditEnabled = true;
			this.Var_LVSTKVACC.InputWidth = 120;
			this.Var_LVSTKVACC.LabelHidden = false;
			this.Var_LVSTKVACC.Location = new System.Drawing.Point(3, 246);
			this.Var_LVSTKVACC.Name = "Var_LVSTKVACC";
			this.Var_LVSTKVACC.Size = new System.Drawing.Size(285, 21);
			this.Var_LVSTKVACC.StringValue = "";
			this.Var_LVSTKVACC.TabIndex = 8;
			this.Var_LVSTKVACC.TagVelnotro = "LVSTKVACC";
			// 
			// Var_LVSTKSLTR
			// 
			this.Var_LVSTKSLTR.AllowMultiVarSelect = false;
			this.Var_LVSTKSLTR.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_LVSTKSLTR.EditEnabled = true;
			this.Var_LVSTKSLTR.InputWidth = 120;
			this.Var_LVSTKSLTR.LabelHidden = false;
			this.Var_LVSTKSLTR.Location = new System.Drawing.Point(3, 219);
			this.Var_LVSTKSLTR.Name = "Var_LVSTKSLTR";
			this.Var_LVSTKSLTR.Size = new System.Drawing.Size(285, 21);
			this.Var_LVSTKSLTR.StringValue = "";
			this.Var_LVSTKSLTR.TabIndex = 7;
			this.Var_LVSTKSLTR.TagVelnotro = "LVSTKSLTR";
			// 
			// Var_LVSTKGIVEN
			// 
			this.Var_LVSTKGIVEN.AllowMultiVarSelect = false;
			this.Var_LVSTKGIVEN.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_LVSTKGIVEN.EditEnabled = true;
			this.Var_LVSTKGIVEN.InputWidth = 120;
			this.Var_LVSTKGIVEN.LabelHidden = false;
			this.Var_LVSTKGIVEN.Location = new System.Drawing.Point(3, 192);
			this.Var_LVSTKGIVEN.Name = "Var_LVSTKGIVEN";
			this.Var_LVSTKGIVEN.Size = new System.Drawing.Size(285, 21);
			this.Var_LVSTKGIVEN.StringValue = "";
			this.Var_LVSTKGIVEN.TabIndex = 6;
			this.Var_LVSTKGIVEN.TagVelnotro = "LVSTKGIVEN";
			// 
			// Var_LVSTKLOST
			// 
			this.Var_LVSTKLOST.AllowMultiVarSelect = false;
			this.Var_LVSTKLOST.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_LVSTKLOST.EditEnabled = true;
			this.Var_LVSTKLOST.InputWidth = 120;
			this.Var_LVSTKLOST.LabelHidden = false;
			this.Var_LVSTKLOST.Location = new System.Drawing.Point(3, 165);
			this.Var_LVSTKLOST.Name = "Var_LVSTKLOST";
			this.Var_LVSTKLOST.Size = new System.Drawing.Size(285, 21);
			this.Var_LVSTKLOST.StringValue = "";
			this.Var_LVSTKLOST.TabIndex = 5;
			this.Var_LVSTKLOST.TagVelnotro = "LVSTKLOST";
			// 
			// Var_LVSTKBORN
			// 
			this.Var_LVSTKBORN.AllowMultiVarSelect = false;
			this.Var_LVSTKBORN.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_LVSTKBORN.EditEnabled = true;
			this.Var_LVSTKBORN.InputWidth = 120;
			this.Var_LVSTKBORN.LabelHidden = false;
			this.Var_LVSTKBORN.Location = new System.Drawing.Point(3, 138);
			this.Var_LVSTKBORN.Name = "Var_LVSTKBORN";
			this.Var_LVSTKBORN.Size = new System.Drawing.Size(285, 21);
			this.Var_LVSTKBORN.StringValue = "";
			this.Var_LVSTKBORN.TabIndex = 4;
			this.Var_LVSTKBORN.TagVelnotro = "LVSTKBORN";
			// 
			// Var_LVSTKSOLD
			// 
			this.Var_LVSTKSOLD.AllowMultiVarSelect = false;
			this.Var_LVSTKSOLD.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_LVSTKSOLD.EditEnabled = true;
			this.Var_LVSTKSOLD.InputWidth = 120;
			this.Var_LVSTKSOLD.LabelHidden = false;
			this.Var_LVSTKSOLD.Location = new System.Drawing.Point(3, 111);
			this.Var_LVSTKSOLD.Name = "Var_LVSTKSOLD";
			this.Var_LVSTKSOLD.Size = new System.Drawing.Size(285, 21);
			this.Var_LVSTKSOLD.StringValue = "";
			this.Var_LVSTKSOLD.TabIndex = 3;
			this.Var_LVSTKSOLD.TagVelnotro = "LVSTKSOLD";
			// 
			// Var_LVSTKINIT
			// 
			this.Var_LVSTKINIT.AllowMultiVarSelect = false;
			this.Var_LVSTKINIT.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_LVSTKINIT.EditEnabled = true;
			this.Var_LVSTKINIT.InputWidth = 120;
			this.Var_LVSTKINIT.LabelHidden = false;
			this.Var_LVSTKINIT.Location = new System.Drawing.Point(3, 84);
			this.Var_LVSTKINIT.Name = "Var_LVSTKINIT";
			this.Var_LVSTKINIT.Size = new System.Drawing.Size(285, 21);
			this.Var_LVSTKINIT.StringValue = "";
			this.Var_LVSTKINIT.TabIndex = 2;
			this.Var_LVSTKINIT.TagVelnotro = "LVSTKINIT";
			// 
			// Var_LVSTKCURR
			// 
			this.Var_LVSTKCURR.AllowMultiVarSelect = false;
			this.Var_LVSTKCURR.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_LVSTKCURR.EditEnabled = true;
			this.Var_LVSTKCURR.InputWidth = 120;
			this.Var_LVSTKCURR.LabelHidden = false;
			this.Var_LVSTKCURR.Location = new System.Drawing.Point(3, 57);
			this.Var_LVSTKCURR.Name = "Var_LVSTKCURR";
			this.Var_LVSTKCURR.Size = new System.Drawing.Size(285, 21);
			this.Var_LVSTKCURR.StringValue = "";
			this.Var_LVSTKCURR.TabIndex = 11;
			this.Var_LVSTKCURR.TagVelnotro = "LVSTKCURR";
			// 
			// Var_LVSTKVALSOLD
			// 
			this.Var_LVSTKVALSOLD.AllowMultiVarSelect = false;
			this.Var_LVSTKVALSOLD.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_LVSTKVALSOLD.EditEnabled = true;
			this.Var_LVSTKVALSOLD.InputWidth = 120;
			this.Var_LVSTKVALSOLD.LabelHidden = false;
			this.Var_LVSTKVALSOLD.Location = new System.Drawing.Point(294, 111);
			this.Var_LVSTKVALSOLD.Name = "Var_LVSTKVALSOLD";
			this.Var_LVSTKVALSOLD.Size = new System.Drawing.Size(286, 21);
			this.Var_LVSTKVALSOLD.StringValue = "";
			this.Var_LVSTKVALSOLD.TabIndex = 12;
			this.Var_LVSTKVALSOLD.TagVelnotro = "LVSTKVALSOLD";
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
			this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			this.tableLayoutPanel6.RowCount = 3;
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 275F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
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
			this.GB_HHVARS.Size = new System.Drawing.Size(580, 269);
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
			this.tableLayoutPanel1.Controls.Add(this.Var_HHID, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.Var_WA, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.Var_PLINE, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.Var_HHWEIGHT, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.Var_SLAND, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.Var_URBAN, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.Var_TOTINCOME, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.Var_LVSTKINCOME, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.Var_HEADGENDER, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.Var_REGION, 1, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 7;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(574, 250);
			this.tableLayoutPanel1.TabIndex = 39;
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
			this.Var_HHID.Size = new System.Drawing.Size(281, 21);
			this.Var_HHID.StringValue = "";
			this.Var_HHID.TabIndex = 0;
			this.Var_HHID.TagVelnotro = "HHID";
			// 
			// Var_WA
			// 
			this.Var_WA.AllowMultiVarSelect = false;
			this.Var_WA.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_WA.EditEnabled = true;
			this.Var_WA.InputWidth = 120;
			this.Var_WA.LabelHidden = false;
			this.Var_WA.Location = new System.Drawing.Point(3, 111);
			this.Var_WA.Name = "Var_WA";
			this.Var_WA.Size = new System.Drawing.Size(281, 21);
			this.Var_WA.StringValue = "";
			this.Var_WA.TabIndex = 4;
			this.Var_WA.TagVelnotro = "WA";
			// 
			// Var_PLINE
			// 
			this.Var_PLINE.AllowMultiVarSelect = true;
			this.Var_PLINE.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_PLINE.EditEnabled = true;
			this.Var_PLINE.InputWidth = 120;
			this.Var_PLINE.LabelHidden = false;
			this.Var_PLINE.Location = new System.Drawing.Point(3, 138);
			this.Var_PLINE.Name = "Var_PLINE";
			this.Var_PLINE.Size = new System.Drawing.Size(281, 21);
			this.Var_PLINE.StringValue = "";
			this.Var_PLINE.TabIndex = 6;
			this.Var_PLINE.TagVelnotro = "PLINE";
			// 
			// Var_HHWEIGHT
			// 
			this.Var_HHWEIGHT.AllowMultiVarSelect = false;
			this.Var_HHWEIGHT.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_HHWEIGHT.EditEnabled = true;
			this.Var_HHWEIGHT.InputWidth = 120;
			this.Var_HHWEIGHT.LabelHidden = false;
			this.Var_HHWEIGHT.Location = new System.Drawing.Point(3, 165);
			this.Var_HHWEIGHT.Name = "Var_HHWEIGHT";
			this.Var_HHWEIGHT.Size = new System.Drawing.Size(281, 82);
			this.Var_HHWEIGHT.StringValue = "";
			this.Var_HHWEIGHT.TabIndex = 10;
			this.Var_HHWEIGHT.TagVelnotro = "HHWEIGHT";
			// 
			// Var_SLAND
			// 
			this.Var_SLAND.AllowMultiVarSelect = false;
			this.Var_SLAND.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_SLAND.EditEnabled = true;
			this.Var_SLAND.InputWidth = 120;
			this.Var_SLAND.LabelHidden = false;
			this.Var_SLAND.Location = new System.Drawing.Point(290, 111);
			this.Var_SLAND.Name = "Var_SLAND";
			this.Var_SLAND.Size = new System.Drawing.Size(281, 21);
			this.Var_SLAND.StringValue = "";
			this.Var_SLAND.TabIndex = 3;
			this.Var_SLAND.TagVelnotro = "SLAND";
			// 
			// Var_REGION
			// 
			this.Var_REGION.AllowMultiVarSelect = false;
			this.Var_REGION.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_REGION.EditEnabled = true;
			this.Var_REGION.InputWidth = 120;
			this.Var_REGION.LabelHidden = false;
			this.Var_REGION.Location = new System.Drawing.Point(290, 30);
			this.Var_REGION.Name = "Var_REGION";
			this.Var_REGION.Size = new System.Drawing.Size(281, 21);
			this.Var_REGION.StringValue = "";
			this.Var_REGION.TabIndex = 1;
			this.Var_REGION.TagVelnotro = "REGION";
			// 
			// Var_URBAN
			// 
			this.Var_URBAN.AllowMultiVarSelect = false;
			this.Var_URBAN.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_URBAN.EditEnabled = true;
			this.Var_URBAN.InputWidth = 120;
			this.Var_URBAN.LabelHidden = false;
			this.Var_URBAN.Location = new System.Drawing.Point(290, 3);
			this.Var_URBAN.Name = "Var_URBAN";
			this.Var_URBAN.Size = new System.Drawing.Size(281, 21);
			this.Var_URBAN.StringValue = "";
			this.Var_URBAN.TabIndex = 2;
			this.Var_URBAN.TagVelnotro = "URBAN";
			// 
			// Var_TOTINCOME
			// 
			this.Var_TOTINCOME.AllowMultiVarSelect = false;
			this.Var_TOTINCOME.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_TOTINCOME.EditEnabled = true;
			this.Var_TOTINCOME.InputWidth = 120;
			this.Var_TOTINCOME.LabelHidden = false;
			this.Var_TOTINCOME.Location = new System.Drawing.Point(3, 57);
			this.Var_TOTINCOME.Name = "Var_TOTINCOME";
			this.Var_TOTINCOME.Size = new System.Drawing.Size(281, 21);
			this.Var_TOTINCOME.StringValue = "";
			this.Var_TOTINCOME.TabIndex = 12;
			this.Var_TOTINCOME.TagVelnotro = "TOTINCOME";
			// 
			// Var_LVSTKINCOME
			// 
			this.Var_LVSTKINCOME.AllowMultiVarSelect = false;
			this.Var_LVSTKINCOME.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_LVSTKINCOME.EditEnabled = true;
			this.Var_LVSTKINCOME.InputWidth = 120;
			this.Var_LVSTKINCOME.LabelHidden = false;
			this.Var_LVSTKINCOME.Location = new System.Drawing.Point(3, 84);
			this.Var_LVSTKINCOME.Name = "Var_LVSTKINCOME";
			this.Var_LVSTKINCOME.Size = new System.Drawing.Size(281, 21);
			this.Var_LVSTKINCOME.StringValue = "";
			this.Var_LVSTKINCOME.TabIndex = 13;
			this.Var_LVSTKINCOME.TagVelnotro = "LVSTKINCOME";
			// 
			// Var_HEADGENDER
			// 
			this.Var_HEADGENDER.AllowMultiVarSelect = false;
			this.Var_HEADGENDER.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Var_HEADGENDER.EditEnabled = true;
			this.Var_HEADGENDER.InputWidth = 120;
			this.Var_HEADGENDER.LabelHidden = false;
			this.Var_HEADGENDER.Location = new System.Drawing.Point(3, 30);
			this.Var_HEADGENDER.Name = "Var_HEADGENDER";
			this.Var_HEADGENDER.Size = new System.Drawing.Size(281, 21);
			this.Var_HEADGENDER.StringValue = "";
			this.Var_HEADGENDER.TabIndex = 14;
			this.Var_HEADGENDER.TagVelnotro = "HEADGENDER";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabVariables);
			this.tabControl1.Controls.Add(this.tabLivestock);
			this.tabControl1.Controls.Add(this.tabProdConsum);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(600, 350);
			this.tabControl1.TabIndex = 3;
			this.tabControl1.Tag = "REQ_FILES";
			// 
			// InputTabs
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.Name = "InputTabs";
			this.Size = new System.Drawing.Size(600, 350);
			this.tabProdConsum.ResumeLayout(false);
			this.tableLayoutPanel5.ResumeLayout(false);
			this.GB_PROD.ResumeLayout(false);
			this.tableLayoutPanel10.ResumeLayout(false);
			this.tabLivestock.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tabVariables.ResumeLayout(false);
			this.tableLayoutPanel6.ResumeLayout(false);
			this.tableLayoutPanel6.PerformLayout();
			this.GB_HHVARS.ResumeLayout(false);
			this.GB_HHVARS.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.TabPage tabProdConsum;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private System.Windows.Forms.GroupBox GB_PROD;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
		private VelnoTro.Library.InputVarCombo Var_HHIDPROD;
		private VelnoTro.Library.InputVarCombo Var_PRODCODE;
		private VelnoTro.Library.InputVarCombo Var_PRODVALUE;
		private VelnoTro.Library.InputVarCombo Var_PRODVOLUME;
		private VelnoTro.Library.InputVarCombo Var_PRODSOLDVALUE;
		private System.Windows.Forms.TabPage tabLivestock;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private VelnoTro.Library.InputVarCombo Var_HHID2;
		private VelnoTro.Library.InputVarCombo Var_LVSTKID;
		private VelnoTro.Library.InputVarCombo Var_TLUCODE;
		private VelnoTro.Library.InputVarCombo Var_TLUCOEFF;
		private VelnoTro.Library.InputVarCombo Var_LVSTKVACC;
		private VelnoTro.Library.InputVarCombo Var_LVSTKSLTR;
		private VelnoTro.Library.InputVarCombo Var_LVSTKGIVEN;
		private VelnoTro.Library.InputVarCombo Var_LVSTKLOST;
		private VelnoTro.Library.InputVarCombo Var_LVSTKBORN;
		private VelnoTro.Library.InputVarCombo Var_LVSTKSOLD;
		private VelnoTro.Library.InputVarCombo Var_LVSTKINIT;
		private VelnoTro.Library.InputVarCombo Var_LVSTKCURR;
		private VelnoTro.Library.InputVarCombo Var_LVSTKVALSOLD;
		private System.Windows.Forms.TabPage tabVariables;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
		private System.Windows.Forms.GroupBox GB_HHVARS;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private VelnoTro.Library.InputVarCombo Var_HHID;
		private VelnoTro.Library.InputVarCombo Var_WA;
		private VelnoTro.Library.InputVarCombo Var_PLINE;
		private VelnoTro.Library.InputVarCombo Var_HHWEIGHT;
		private VelnoTro.Library.InputVarCombo Var_SLAND;
		private VelnoTro.Library.InputVarCombo Var_REGION;
		private VelnoTro.Library.InputVarCombo Var_URBAN;
		private VelnoTro.Library.InputVarCombo Var_TOTINCOME;
		private VelnoTro.Library.InputVarCombo Var_LVSTKINCOME;
		private VelnoTro.Library.InputVarCombo Var_HEADGENDER;
		private System.Windows.Forms.TabControl tabControl1;

		#endregion
	}
}
