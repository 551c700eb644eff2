/*
 * A WinForms user control lists the variables of one dataset from a DatasetsContainer in a
 * two-column grid of name and label, narrowed by a filter text box. ConnectToDatasetsContainer
 * hooks the container's count and code-page events, and LoadVarsIntoVarGrid picks the dataset
 * index. PopulateVariables clears and refills the rows whenever the filter, the count or the
 * dataset changes, then refreshes the search label. Mouse-down on a common variable raises
 * VariableDoubleClicked, selects it on right click, or starts a drag of its name. Status-bar hints
 * go through a static dispatcher shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Lib.Data;


namespace VelnoTro.Lib.FileControls
{
	public class FileVariablesGrid : UserControl
	{
		private const string IniSection = "FILELIST_COMPONENT";
		/// <summary>
		/// Shared by all instances and set through RegisterModulesDispatcher; SetStatusBarText
		/// reads it on every hover and cell enter.
		/// </summary>
		protected static IModulesDispatcher ModulesDispatcher;

		DateTime _lastClickTime;
		/// <summary>
		/// Starts at Int32.MinValue so the first click can never match a real cell and pass for a
		/// double click.
		/// </summary>
		Point _lastClickedCell = new Point(Int32.MinValue, Int32.MinValue);
		protected DatasetsContainer _dc;
		/// <summary>
		/// Index of the shown dataset, -1 until LoadVarsIntoVarGrid; passed to _dc.CoreData and the
		/// _dc indexer.
		/// </summary>
		private int _lastIndex = -1;
		readonly Color _gridBackColor = Color.MintCream;

		private IContainer components;
		protected DataGridView VariablesGridA;
		private Label SearchLabel;
		private TextBox FilterTextBox;
		protected ContextMenuStrip popupEncoding;
		private TableLayoutPanel tableLayoutPanel2;
		protected ToolStripMenuItem encodingToolStripMenuItem;

		/// <summary>
		/// Raised only by the double-click check in VariablesGridCellMouseDown, so only for common
		/// variables.
		/// </summary>
		public event DataGridViewCellEventHandler VariableDoubleClicked;
		public static void RegisterModulesDispatcher(IModulesDispatcher dispatcher)
		{
			ModulesDispatcher = dispatcher;
		}

		public FileVariablesGrid()
		{
			InitializeComponent();

			SetupVariablesGrid(VariablesGridA);

			// Each encoding item's Tag holds a code page that PopupEncodingClick and
			// UpdateEncodingsMenu convert with Convert.ToInt32.
			EncodingDispatcher.PopulateContextMenu(encodingToolStripMenuItem, PopupEncodingClick);

			Config.Configuration.VelnotroFontChanged += ConfigurationVelnotroFontChanged;

			VariablesGridA.Leave += VariablesGridALeave;
			VariablesGridA.KeyDown += VariablesGridAKeyDown;
		}

		void VariablesGridAKeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		/// <summary>
		/// A letter or digit typed in the grid replaces any filter text with that character and
		/// focuses the box; TextChanged then repopulates the grid.
		/// </summary>
		void VariablesGridAKeyPress(object sender, KeyPressEventArgs e)
		{
			if (FilterTextBox.Focused)
				return;
			
			if (!Char.IsLetterOrDigit(e.KeyChar))
				return;
			
			FilterTextBox.Focus();
			FilterTextBox.Text = e.KeyChar.ToString();
			// The caret goes after the typed character, so further keys append to the filter.
			FilterTextBox.SelectionStart = 1;
			FilterTextBox.SelectionLength = 0;
			e.Handled = true;
		}

		void VariablesGridALeave(object sender, EventArgs e)
		{
			VariablesGridA.ClearSelection();
		}

		void ConfigurationVelnotroFontChanged(object sender, EventArgs e)
		{
			VariablesGridA.Font = Config.Configuration.GetVelnotroFont("Variables");
		}

		public void ConnectToDatasetsContainer(DatasetsContainer d)
		{
			this._dc = d;
			_dc.CodePageChanged += DCCodePageChanged;
			_dc.CountChanged += DCCountChanged;
		}

		void DCCountChanged(object sender, EventArgs e)
		{
			PopulateVariables("DCCountChanged");
		}

		public virtual void Localize()
		{
			LocalizeVarsGridHeader(VariablesGridA);
			SetSearchLabelText();
		}

		/// <summary>
		/// Shows counts only when the filter hides rows: 12 of 40 variables shown gives the label
		/// text followed by " 12/40".
		/// </summary>
		private void SetSearchLabelText()
		{
			string txt = TEXT.GetInterface(IniSection, "SearchLabel");

			if (_dc.Count > 0) {
				var vw = _varsInGrid;
				var vt = _dc[_lastIndex].Nvars;
				if (vw != vt) {
					txt = txt + " " + vw + "/" + vt;
				}
			}
			SearchLabel.Text = txt;
		}

		public void ResetFilter()
		{
			FilterTextBox.Text = String.Empty;
		}


		public Font GridFont
		{
			get { return VariablesGridA.Font; }
			set { VariablesGridA.Font = value; }
		}

		public string GetVarNameFromRow(int row)
		{
			var varname = VariablesGridA[0, row].Value.ToString();
			return varname;
		}
		
		/// <summary>
		/// Null unless exactly one cell is selected; the designer turns MultiSelect off.
		/// </summary>
		public string SelectedVar
		{
			get {
				if (VariablesGridA.SelectedCells.Count == 1) {
					var cell = VariablesGridA.SelectedCells[0];
					return GetVarNameFromRow(cell.RowIndex);
				}
				return null;
			}
		}

		public void LoadVarsIntoVarGrid(int datasetIndex)
		{
			LocalizeVarsGridHeader(VariablesGridA);

			SetupVariablesGrid(VariablesGridA);
			SwitchToDataset(datasetIndex);
		}

		void SwitchToDataset(int datasetIndex)
		{
			this._lastIndex = datasetIndex;
			PopulateVariables("SwitchToDataset");
		}

		static void LocalizeVarsGridHeader(DataGridView g)
		{
			g.Columns[0].HeaderText = TEXT.GetInterface(IniSection, "const_varname");
			g.Columns[1].HeaderText = TEXT.GetInterface(IniSection, "const_varlabel");
		}

		/// <summary>
		/// Column 0 is only ever widened to 160, never narrowed, and column 1 fills the rest.
		/// </summary>
		static void SetupVariablesGrid(DataGridView g)
		{
			g.Font = Config.Configuration.GetVelnotroFont("Variables");

			g.ColumnCount = 2;
			g.RowHeadersVisible = false;
			g.ScrollBars = ScrollBars.Vertical;
			
			var col0 = g.Columns[0];
			if (col0.Width < 160)
				col0.Width = 160;
			g.Columns[0].MinimumWidth = 60;
			g.Columns[1].MinimumWidth = 60;

			g.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		}

		/// <summary>
		/// Rows added since the last ClearGrid, compared with Nvars in SetSearchLabelText.
		/// </summary>
		int _varsInGrid = 0;

		void AddVariableToGrid(DataGridView g, IVariable v)
		{
			int r = g.Rows.Add(1);
			_varsInGrid++;
			DataGridViewCell nameCell = g[0, r];
			DataGridViewCell lablCell = g[1, r];

			nameCell.Value = v.VarName;
			lablCell.Value = v.VarLabel;
			nameCell.Style.BackColor = _gridBackColor;
			lablCell.Style.BackColor = _gridBackColor;
			nameCell.Style.ForeColor = g.ForeColor;
			lablCell.Style.ForeColor = g.ForeColor;
			// Common variables keep the grid's fore colour; every other variable is greyed.
			if (_dc.IsCommonVar(v.VarName))
				return;

			nameCell.Style.ForeColor = SystemColors.GrayText;
			lablCell.Style.ForeColor = SystemColors.GrayText;
		}

		/// <summary>
		/// Case-insensitive substring match on the label or the name; an empty filter accepts all,
		/// and a null label falls through to the name test.
		/// </summary>
		bool WantVariableInGrid(IVariable v)
		{
			var pattern = FilterTextBox.Text.ToLower();
			if (pattern == string.Empty)
				return true;
			
			if (v.VarLabel != null && v.VarLabel.ToLower().Contains(pattern))
				return true;
			
			return v.VarName.ToLower().Contains(pattern);
		}

		/// <summary>
		/// Builds the status text as type, a localized word, the name, then ": label" when the
		/// label is not empty.
		/// </summary>
		string VarDescr(string varname)
		{
			var ds = _dc.CoreData(this._lastIndex);
			int varnum = ds.GetVarIndexByName(varname);
			IVariable v = ds.GetVariable(varnum);
			
			string vv = GetVariableTypeName(v.VarType);
			vv = string.Format("{0} {1} {2}", vv, TEXT.GetInterface(IniSection, "const_smallvariable"), varname);
			var label = v.VarLabel;
			if (label != string.Empty)
				vv = string.Format("{0}: {1}", vv, label);
			return vv;
		}

		/// <summary>
		/// Thresholds on the type byte: 100 gives string, 248 gives unknown, 253 gives numeric.
		/// </summary>
		static string GetVariableTypeName(Byte vartype)
		{
			if (vartype < 245)
				return TEXT.GetInterface(IniSection, "const_stringtype");
			if (vartype < 251)
				return TEXT.GetInterface(IniSection, "const_unknowntype");
			return TEXT.GetInterface(IniSection, "const_numerictype");
		}

		/// <summary>
		/// The reason only feeds the trace line.
		/// </summary>
		void PopulateVariables(string reason)
		{
			Trace.WriteLine(DateTime.Now.Ticks + " Populating " + reason);
			// Clearing comes before the null checks, so the grid is empty when there is no
			// container or dataset.
			ClearGrid();
			if (_dc == null)
				return;
			var ds = _dc.CoreData(this._lastIndex);
			FilterTextBox.BackColor = SystemColors.Window;
			
			if (ds == null)
				return;

			var vars = ds.GetAllVariables();
			foreach (var v in vars) {
				if (WantVariableInGrid(v))
					AddVariableToGrid(VariablesGridA, v);
			}
			SetSearchLabelText();
		}

		void ClearGrid()
		{
			this._varsInGrid = 0;
			VariablesGridA.Rows.Clear();
		}

		void UpdateEncodingsMenu()
		{
			var labelCP = VelnoTro.Config.Configuration.LabelCodePage;
			foreach (ToolStripMenuItem mi in encodingToolStripMenuItem.DropDownItems) {
				int miCP = Convert.ToInt32(mi.Tag);
				// Exactly the items whose Tag equals the configured label code page are checked.
				mi.Checked = (labelCP == miCP);
			}
		}

		static void SetStatusBarText(string message)
		{
			var CurrentModule = ModulesDispatcher.CurrentModuleP;
			if (CurrentModule != null)
				CurrentModule.SetStatusText(message);
		}

		void FilterTextBoxTextChanged(object sender, EventArgs e)
		{
			PopulateVariables("FilterTextBoxTextChanged");
		}

		/// <summary>
		/// Skips the header row (index below 0) and empty name cells before showing the variable's
		/// description.
		/// </summary>
		void VariablesGridCellEnter(object sender, DataGridViewCellEventArgs e)
		{
			var r = e.RowIndex;
			if (r < 0) return;
			object varcell = VariablesGridA[0, r].Value;
			if (varcell == null) return;
			var varname = varcell.ToString();
			SetStatusBarText(VarDescr(varname));
		}

		void VariablesGridCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex < 0)
				return;

			string varname = Convert.ToString(VariablesGridA[0, e.RowIndex].Value);
			// Non-common variables get no selection, drag or double-click.
			if (!_dc.IsCommonVar(varname))
				return;

			// A double click is a left press on the same cell within the system double-click time
			// of the last plain click.
			if ((DateTime.Now - _lastClickTime).TotalMilliseconds < SystemInformation.DoubleClickTime
				&& _lastClickedCell.X == e.ColumnIndex && _lastClickedCell.Y == e.RowIndex && e.Button == MouseButtons.Left) {
				// Double click
				_lastClickTime = DateTime.MinValue;
				DataGridViewCellEventHandler dcce = VariableDoubleClicked;
				if (dcce != null)
					dcce(VariablesGridA, new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex));

			} else if (e.Button == MouseButtons.Right) {
				// Right click, select
				VariablesGridA[0, e.RowIndex].Selected = true;
			} else {
				// Normal left click or a slow double click, initiate DragDrop
				_lastClickTime = DateTime.Now;
				_lastClickedCell.X = e.ColumnIndex;
				_lastClickedCell.Y = e.RowIndex;
				VariablesGridA[0, e.RowIndex].Selected = true;
				// The drag carries the name cell's value.
				VariablesGridA.DoDragDrop(VariablesGridA[0, e.RowIndex].Value, DragDropEffects.All);
			}
		}

		void GenericMouseEnter(object sender, EventArgs e)
		{
			string ch = string.Empty;
			// Only the filter box and search label give a hint; other senders clear the status
			// text.
			if (sender == FilterTextBox | sender == SearchLabel )
				ch = "HINT_FilterTextBox";

			var text = string.Empty;
			if (ch != string.Empty)
				text = TEXT.GetInterface(IniSection, ch);

			SetStatusBarText(text);
		}

		void GenericMouseLeave(object sender, EventArgs e)
		{
			SetStatusBarText(string.Empty);
		}

		/// <summary>
		/// The container raises CodePageChanged after SetCodePageTo, and DCCodePageChanged then
		/// moves the menu check marks.
		/// </summary>
		void PopupEncodingClick(object sender, EventArgs e)
		{
			var mi = (ToolStripMenuItem)sender;
			object codepage = mi.Tag;
			int cp = Convert.ToInt32(codepage);
			_dc.SetCodePageTo(cp);
		}

		void DCCodePageChanged(object sender, EventArgs e)
		{
			UpdateEncodingsMenu();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Grid spans all three columns of the top row; the label and filter share the 22-pixel
		/// bottom row, the filter spanning two columns.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.VariablesGridA = new DataGridView();
			this.popupEncoding = new ContextMenuStrip(this.components);
			this.encodingToolStripMenuItem = new ToolStripMenuItem();
			this.SearchLabel = new Label();
			this.FilterTextBox = new TextBox();
			this.tableLayoutPanel2.SuspendLayout();
			((ISupportInitialize)(this.VariablesGridA)).BeginInit();
			this.popupEncoding.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.VariablesGridA, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.SearchLabel, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.FilterTextBox, 1, 1);
			this.tableLayoutPanel2.Dock = DockStyle.Fill;
			this.tableLayoutPanel2.Location = new Point(0, 0);
			this.tableLayoutPanel2.Margin = new Padding(0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
			this.tableLayoutPanel2.Size = new Size(508, 357);
			this.tableLayoutPanel2.TabIndex = 5;
			// 
			// VariablesGridA
			// 
			this.VariablesGridA.AllowUserToAddRows = false;
			this.VariablesGridA.AllowUserToDeleteRows = false;
			this.VariablesGridA.AllowUserToResizeRows = false;
			this.VariablesGridA.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.VariablesGridA.BackgroundColor = Color.MintCream;
			this.VariablesGridA.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			this.VariablesGridA.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.tableLayoutPanel2.SetColumnSpan(this.VariablesGridA, 3);
			this.VariablesGridA.ContextMenuStrip = this.popupEncoding;
			this.VariablesGridA.Location = new Point(0, 0);
			this.VariablesGridA.Margin = new Padding(0, 0, 0, 6);
			this.VariablesGridA.MultiSelect = false;
			this.VariablesGridA.Name = "VariablesGridA";
			this.VariablesGridA.ReadOnly = true;
			this.VariablesGridA.RowHeadersVisible = false;
			this.VariablesGridA.Size = new Size(508, 329);
			this.VariablesGridA.TabIndex = 0;
			this.VariablesGridA.CellEnter += new DataGridViewCellEventHandler(this.VariablesGridCellEnter);
			this.VariablesGridA.CellMouseDown += new DataGridViewCellMouseEventHandler(this.VariablesGridCellMouseDown);
			this.VariablesGridA.KeyPress += new KeyPressEventHandler(this.VariablesGridAKeyPress);
			// 
			// popupEncoding
			// 
			this.popupEncoding.Items.AddRange(new ToolStripItem[] {
				this.encodingToolStripMenuItem});
			this.popupEncoding.Name = "contextMenuStrip1";
			this.popupEncoding.Size = new Size(231, 182);
			// 
			// encodingToolStripMenuItem
			// 
			this.encodingToolStripMenuItem.Name = "encodingToolStripMenuItem";
			this.encodingToolStripMenuItem.Size = new Size(230, 30);
			this.encodingToolStripMenuItem.Text = "Select encoding";
			// 
			// SearchLabel
			// 
			this.SearchLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.SearchLabel.AutoSize = true;
			this.SearchLabel.Location = new Point(0, 341);
			this.SearchLabel.Margin = new Padding(0, 6, 0, 3);
			this.SearchLabel.Name = "SearchLabel";
			this.SearchLabel.Size = new Size(44, 13);
			this.SearchLabel.TabIndex = 2;
			this.SearchLabel.Text = "Search:";
			this.SearchLabel.MouseEnter += new EventHandler(this.GenericMouseEnter);
			this.SearchLabel.MouseLeave += new EventHandler(this.GenericMouseLeave);
			// 
			// FilterTextBox
			// 
			this.tableLayoutPanel2.SetColumnSpan(this.FilterTextBox, 2);
			this.FilterTextBox.Dock = DockStyle.Fill;
			this.FilterTextBox.Location = new Point(44, 335);
			this.FilterTextBox.Margin = new Padding(0);
			this.FilterTextBox.Name = "FilterTextBox";
			this.FilterTextBox.Size = new Size(464, 20);
			this.FilterTextBox.TabIndex = 1;
			this.FilterTextBox.TextChanged += new EventHandler(this.FilterTextBoxTextChanged);
			this.FilterTextBox.MouseEnter += new EventHandler(this.GenericMouseEnter);
			this.FilterTextBox.MouseLeave += new EventHandler(this.GenericMouseLeave);
			// 
			// FileVariablesGrid
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel2);
			this.Name = "FileVariablesGrid";
			this.Size = new Size(508, 357);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			((ISupportInitialize)(this.VariablesGridA)).EndInit();
			this.popupEncoding.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
