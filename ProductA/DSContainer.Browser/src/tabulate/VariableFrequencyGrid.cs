/*
 * Shows one or more frequency tables side by side in a read-only grid: a value column, a label
 * column, then a frequency and a percentage column per table, one row per distinct value across
 * all tables, and a shaded total row. Until data is shown, or when any table has too many items, a
 * grey centred label over the grid stands in for the rows and the control is disabled. A context
 * menu copies the whole grid with headers, and Shift with the mouse wheel scales the font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace tabulate
{
	class VariableFrequencyGrid : UserControl
	{
		private const int MinColWidth = 80;
		private const int MinColWidthBig = 300;
		private readonly DataGridView _grid;
		private readonly Label _gridCue;
		private readonly ContextMenuStrip _menu;
		private readonly ToolStripItem _mi;
		private readonly DataGridViewTextBoxColumn _valueColumn;
		private readonly DataGridViewTextBoxColumn _labelColumn;
		private readonly DataGridViewTextBoxColumn _frequencyColumn;
		private readonly DataGridViewTextBoxColumn _percentColumn;
		public VariableFrequencyGrid()
		{
			_grid = new DataGridView();
			_gridCue = new Label();
			// The columns must exist before SetupGrid runs, because it sets their sort modes.
			_valueColumn = new DataGridViewTextBoxColumn();
			_labelColumn = new DataGridViewTextBoxColumn();
			_frequencyColumn= new DataGridViewTextBoxColumn();
			_percentColumn= new DataGridViewTextBoxColumn();
			SetupGrid();
			SetupGridColumns();
			SetupHint();
			var copyText = GetTextItem("MenuItemCopy");
			_menu = new ContextMenuStrip();
			_mi = _menu.Items.Add(copyText);
			_mi.Click += MenuCopyClick;
			_grid.ContextMenuStrip = _menu;
		}
		private void MenuCopyClick(object sender, EventArgs e)
		{
			// Selecting all cells makes the copy cover the whole grid, not just the user's
			// selection; passing true keeps the data on the clipboard after the application exits.
			_grid.SelectAll();
			_grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
			var dataObj = _grid.GetClipboardContent();
			if (dataObj != null)
			{
				Clipboard.SetDataObject(dataObj, true);
			}
		}
		public int GridHeight
		{
			get
			{
				var result = _grid.ColumnHeadersHeight;
				if (_grid.RowCount > 0)
				{
					// Every row is assumed to be as tall as the first, plus one pixel of gridline,
					// with one extra row allowed: header 23 and 3 rows of 22 give 23 + 4 × 23 =
					// 115.
					result += (_grid.RowCount + 1) * (_grid.Rows[0].Height + 1);
				}
				return result;
			}
		}
		public bool LabelsPresent
		{
			// Follows the first table passed to the last DisplayFrequenciesTable call.
			get { return _labelColumn.Visible; }
		}
		private void SetupHint()
		{
			_gridCue.Visible = true;
			// Parenting the label to the grid lets it float over the empty grid area.
			_gridCue.Parent = _grid;
			_gridCue.Font = new Font("Arial", 20);
			_gridCue.ForeColor = SystemColors.GrayText;
			_gridCue.BackColor = Color.Transparent;
			_gridCue.AutoSize = true;
			_gridCue.Text = GetTextItem("NoDataset");
			_gridCue.BringToFront();
			_gridCue.TextAlign = ContentAlignment.MiddleCenter;
			CenterControlInParent(_gridCue);
		}
		private void SetupGridColumns()
		{
			_grid.Columns.AddRange(new[] { _valueColumn,_labelColumn, _frequencyColumn ,_percentColumn });
			_valueColumn.Name = "ValueColumn";
			_labelColumn.Name = "LabelColumn";
			_frequencyColumn.Name = "FrequencyColumn";
			_percentColumn.Name = "PercentColumn" ;
			_valueColumn.HeaderText = GetTextItem("ValueCT");
			_labelColumn.HeaderText = GetTextItem("LabelCT");
			_frequencyColumn.HeaderText = GetTextItem("FreqCT");
			_percentColumn.HeaderText = GetTextItem("PropCT");
		}
		private void SetupGrid()
		{
			_grid.Parent = this;
			_grid.Dock = DockStyle.Fill;
			_grid.RowHeadersVisible = false;
			_grid.BackgroundColor = SystemColors.Window;
			_grid.AllowUserToResizeRows = false;
			_grid.AllowUserToOrderColumns = false;
			_grid.AllowUserToAddRows = false;
			_grid.AllowUserToDeleteRows = false;
			_grid.ReadOnly = true;
			_grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			_grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			_labelColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			_valueColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			_frequencyColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			_percentColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			SizeChanged += GridSizeChanged;
			MouseWheel += MouseWheelZoom;
		}
	   
		private void GridSizeChanged(object sender, EventArgs e)
		{
			CenterControlInParent(_gridCue);
		}
		private static void CenterControlInParent(Control c)
		{
			if (c==null) return;
			if (c.Parent==null) return;
			c.ForeColor = SystemColors.GrayText;
			// Integer halving of the free space: parent 400 wide and label 100 gives Left 150. A
			// control with no parent is left where it is.
			c.Left = Convert.ToInt32((c.Parent.Width - c.Width - 0) / 2);
			c.Top = Convert.ToInt32((c.Parent.Height-c.Height-0) / 2);
		}
		private string GetTextItem(string query)
		{
			// Looks up localized text by key in the TABU_FORM section.
			return VelnoTro.Local.TEXT.GetInterface("TABU_FORM", query);
		}
		/// <summary>
		/// Expects at least one table, since t[0] is read without a check. The grid is rebuilt from
		/// scratch, so only the value and label columns from the constructor are reused.
		/// </summary>
		public void DisplayFrequenciesTable(FreqTable[] t)
		{
			var dt = _grid;
			dt.Rows.Clear();
			dt.Columns.Clear();
			var ha = DataGridViewContentAlignment.MiddleRight;
			if (RightToLeft == RightToLeft.Yes)
			{
				// Right-to-left layout switches the number cells to MiddleLeft.
				ha = DataGridViewContentAlignment.MiddleLeft;
			}
			ForeColor = SystemColors.WindowText;
			dt.Columns.Add(_valueColumn);
			dt.Columns.Add(_labelColumn);
			_valueColumn.MinimumWidth = MinColWidth;
			_labelColumn.MinimumWidth = MinColWidth;
		
	
		

			_labelColumn.Visible = t[0].HasLabels;
			var fcore = new DataGridViewTextBoxColumn[t.Length];
			var perc = new DataGridViewTextBoxColumn[t.Length];
			// Frequency columns are the only Automatic ones, so this handler gives them numeric
			// sorting.
			dt.SortCompare += DataGridViewSortCompare;
			for (var j = 0; j < t.Length ; j++)
			{
				var trailer = t.Length>0?" " + t[j].FileLabel:string.Empty ;
				var colf = new DataGridViewTextBoxColumn();
				colf.CellTemplate.Style.Alignment = ha;
				// Each header is the localized caption, a space, then the table's FileLabel, so
				// columns from different tables can be told apart.
				colf.HeaderCell.Value = GetTextItem("FreqCT") + trailer;
				colf.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
				colf.SortMode = DataGridViewColumnSortMode.Automatic;
				fcore[j] = colf;
				dt.Columns.Add(fcore[j]);
				var colp = new DataGridViewTextBoxColumn();
				colp.CellTemplate.Style.Alignment = ha;
				colp.HeaderCell.Value = GetTextItem("PropCT") + trailer;
				colp.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
				colp.SortMode = DataGridViewColumnSortMode.NotSortable;
				perc[j] = colp;
				dt.Columns.Add(perc[j]);
			}
			// The label column, or the value column when there are no labels, fills the remaining
			// width with at least 300 pixels; every other column sizes to its cells.
			var expandCol = t[0].HasLabels ? _labelColumn : _valueColumn;
			foreach (DataGridViewColumn col in dt.Columns)
			{
				col.Width = 80;
				col.MinimumWidth = 80;
				col.AutoSizeMode = col == expandCol ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
			}
			expandCol.MinimumWidth = 300;
			dt.RowHeadersVisible = false;
			var subs = "";
			var hasSubs = false;
			foreach (var tt in t)
			{
				if (tt.TooManyItems)
				{
					hasSubs = true;
					subs = subs + " " + tt.FileLabel;
				}
			}
			subs = subs.Trim();
			if (hasSubs)
			{
				// One table gets the plain message; several get the formatted message with a line
				// break and the space-separated labels of the offending tables. The early return
				// leaves columns but no rows.
				_gridCue.Text = t.Length <= 1 ? GetTextItem("TooManyCategories") : string.Format(GetTextItem("TooManyCategoriesIn"), "\r\n" + subs); 
		   
				_gridCue.Visible = true;
				CenterControlInParent(_gridCue);
				Enabled = false;
				ForeColor = SystemColors.GrayText;
				return;
			}
			_gridCue.Visible = false;
			Enabled = true;
			ForeColor = SystemColors.WindowText;
			// The rows are the union of all tables' values, deduplicated by CompareTo and ordered
			// by ValueEntry's own sort order.
			var fullEntries = new List<ValueEntry>();
			foreach (var ft in t)
			{
				AppendListUnique(fullEntries, ft);
			}
			fullEntries.Sort();
			var nfi = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			// Zero decimals makes "N" print grouped whole numbers: 12345.7 is floored to 12345 and
			// shows as "12,345" in an English culture.
			nfi.NumberDecimalDigits = 0;
			for (var i = 0; i < fullEntries.Count; i++)
			{
				var rowindex = dt.Rows.Add();
				var entry = fullEntries[i];
				dt[_valueColumn.Index, rowindex].Value = entry.ToString();
				dt[_labelColumn.Index, rowindex].Value = entry.NumericValueLabel;
				for (var j = 0; j < t.Length; j++)
				{
					var freqcur = fcore[j].Index;
					var percur = perc[j].Index ;
					object findObject;
					if (entry.IsString)
					{
						findObject = entry.StringValue;
					} else
					{
						findObject = entry.NumericValue;
					}
					// Tables are keyed by the raw string or numeric value; a value that a table
					// lacks shows "-" in both of its columns.
					var cf = t[j].HT[findObject] as FreqEntry;
					if (cf != null)
					{
						var f = Math.Floor(cf.Freq);
						var s = f.ToString("N", nfi);
						dt[freqcur, rowindex].Value = s;
						// "P" scales by 100 under the current culture, so 0.25 shows as 25 percent
						// with two decimals.
						dt[percur, rowindex].Value = cf.Prop.ToString("P");
					}
					else
					{
						dt[freqcur, rowindex].Value = "-";
						dt[percur, rowindex].Value = "-";

					}
				}
			}
			var rowindext = dt.Rows.Add();
			var totalText = GetTextItem("Total");
			dt[_valueColumn.Index, rowindext].Value = totalText;
			dt[_labelColumn.Index, rowindext].Value = totalText;
			DecorateTotalCell(dt[_valueColumn.Index, rowindext]);
			DecorateTotalCell(dt[_labelColumn.Index, rowindext]);
			for (var j = 0; j < t.Length; j++)
			{
				var ft = t[j];
				var s = Math.Floor(ft.N).ToString("N", nfi);
				var freqcur = fcore[j].Index;
				var percur = perc[j].Index;
				// Every present variable totals 100%; a table whose variable is missing shows "-"
				// instead of its N.
				if (!ft.VariableMissing)
				{
					dt[freqcur, rowindext].Value = s;
					dt[percur, rowindext].Value = 1.0.ToString("P");
				}
				else
				{
					dt[freqcur, rowindext].Value = "-";
					dt[percur, rowindext].Value = "-";
				}
				DecorateTotalCell(dt[freqcur, rowindext]);
				DecorateTotalCell(dt[percur, rowindext]);
			}
		}
		private static void DataGridViewSortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
			// Columns that are not Automatic keep the grid's default comparison.
			if (e.Column.SortMode != DataGridViewColumnSortMode.Automatic) return;
			double v1, v2;
			// The default parsing accepts group separators, so "12,345" written above parses back;
			// "-" fails to parse and compares as equal to anything.
			var f1 = double.TryParse(e.CellValue1.ToString(), out v1);
			var f2 = double.TryParse(e.CellValue2.ToString(), out v2);
			if (!f1 || !f2)
			{
				e.SortResult = 0;
			}
			else if (v1 == v2)
			{
				e.SortResult = 0;
			}
			else
			{
				e.SortResult = v1 < v2 ? -1 : 1;
			}
			e.Handled = true;
		}
		private void DecorateTotalCell(DataGridViewCell cell)
		{
			var faceColor = SystemColors.ButtonFace;
			cell.Style.BackColor = faceColor;
		}
		private void AppendListUnique(ICollection<ValueEntry> list, FreqTable table)
		{
		  
			// A linear scan per entry: when equal values appear in several tables, the first one
			// seen is kept, so its label is the one displayed.
			foreach (var entry in table.Items)
			{
				var vE = entry.Entry;
				var found = false;
				foreach (var vE2 in list)
				{
					var cf = vE2.CompareTo(vE);
					if (cf == 0)
					{
						found = true;
						break;
					}
				}
	
				if (found == false)
				{
					list.Add(vE);
				}
			}
		}
	   private void MouseWheelZoom(object sender, MouseEventArgs e)
		{
		 
					// Only Shift with the wheel zooms; the sender is this control, and children
					// without their own font follow it.
					if (ModifierKeys != Keys.Shift) return;
					var c = sender as Control;
					if (c == null) return;
					if (e.Delta > 0)
					{
			// Each step multiplies or divides by 1.25, kept between 5 and 32 points: 10 becomes
			// 12.5, then 15.625.
			if (c.Font.Size*1.25 < 32)
			{
				c.Font = new Font(c.Font.FontFamily, (float) (c.Font.Size *1.25));
			}
		}
		else
		{
			if ((c.Font.Size /1.25) > 5)
			{
				c.Font = new Font(c.Font.FontFamily, (float)( c.Font.Size /1.25));
			}
		}
		}
	}
	}
