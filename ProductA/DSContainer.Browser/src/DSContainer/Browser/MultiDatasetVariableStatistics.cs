/*
 * Shows one window per variable name, with a grid that compares that variable's statistics across
 * several datasets: seven fixed rows and one column per DatasetVarStatInfo. ShowStatistics either
 * reuses the window stored under the name in the static OpenedWindows map and refreshes it through
 * UpdateStats, or builds a new one, registers it in WindowList and OpenedWindows, and shows it.
 * The constructor and UpdateStats fill columns through ConfigureColumn and PopulateColumn.
 * AdjustFormSize then fits the client area to the grid and pulls the form back inside the screen's
 * working area. Closing a window unregisters it and passes the last remaining window in WindowList
 * to DisplayWindow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DSContainer.Core.Variables;
using DSContainer.Formats;

namespace DSContainer.Browser
{
	public partial class MultiDatasetVariableStatistics : VarStatsWindowBase
	{
		/// <summary>
		/// Lower bound for the row header width; SetRowHeaderWidths falls back to it when the
		/// widest measured label is narrower.
		/// </summary>
		private const int MIN_ROW_HEADERS_WIDTH = 220;

		/// <summary>
		/// Row positions shared by PopulateRowHeaders and PopulateColumn; they must stay within the
		/// RowCount of 7 set in PopulateGrid.
		/// </summary>
		private const int UNIQUES_INDEX = 0;
		private const int MISSINGS_INDEX = 1;
		private const int NON_MISSINGS_INDEX = 2;
		private const int MINIMUM_INDEX = 3;
		private const int MAXIMUM_INDEX = 4;
		private const int MEAN_INDEX = 5;
		private const int SD_INDEX = 6;

		/// <summary>
		/// One entry per grid column, in column order; the header double-click handler indexes this
		/// array directly by column index.
		/// </summary>
		private DatasetVarStatInfo[] Stats { get; set; }

		/// <summary>
		/// Returns a new list of the keys, so later opens or closes do not change a list a caller
		/// already holds.
		/// </summary>
		public static List<string> OpenedVars
		{
			get { return new List<string>(OpenedWindows.Keys); }
		}

		/// <summary>
		/// Holds the type from the last stat whose StatInfo is non-null, or the enum default if all
		/// are null; it drives the Min/Max header wording for the whole window.
		/// </summary>
		private readonly VariableType VarType;
		/// <summary>
		/// Created lazily through OpenedWindows and keyed by variable name, so each name maps to at
		/// most one window.
		/// </summary>
		private static Dictionary<string, MultiDatasetVariableStatistics> _openedWindows;

		public static void ShowStatistics(Form parent, string varName, DatasetVarStatInfo[] stats, string filter)
		{
			// When a window for varName exists, it is refreshed in place; parent is not used on
			// that path, so owner, position and layout direction stay as they were.
			MultiDatasetVariableStatistics window = TryActivateExistingWindow(varName);
			if (window != null) {
				window.UpdateStats(stats, filter);
				return;
			}

			window = new MultiDatasetVariableStatistics(varName, stats, filter);

			// A little hack to ensure RightToLeftLayout != default(Bool)
			// This avoids initialization glitches in AdjustFormSize whereby some
			// controls are recognized as being on the wrong side of the datagrid.
			window.RightToLeft = parent.RightToLeft;
			window.RightToLeftLayout = parent.RightToLeft == RightToLeft.Yes;

			// Owner must be set before the first AdjustFormSize, which runs from Shown and reads
			// the working area of Owner on its first pass.
			window.Owner = parent;
			window.PositionWindow(parent);
			window.HelpRequested += MultiDatasetVariableStatistics_HelpRequested;
			// The window is added to both registries here because FormClosed removes it from both.
			WindowList.Add(window);
			OpenedWindows[varName] = window;
			window.Show();
		}

		public MultiDatasetVariableStatistics(string varName, DatasetVarStatInfo[] stats, string filter)
			: base(varName)
		{
			InitializeComponent();
			Filter = filter;
			Stats = stats;

			foreach (var stat in stats) {
				if (stat.StatInfo != null) {
					VarType = stat.StatInfo.VarType;
				}
			}

			PopulateGrid();
		}

		protected override ToolStripItem FilterLabel
		{
			get { return filterLabel; }
		}

		private void PopulateGrid()
		{
			gridStatistics.RowCount = 7; // Uniques, Missings, NonMissings, Min, Max, Mean, SD

			PopulateRowHeaders();
			SetRowHeaderWidths();

			// Calling SetRowHeaderWidths() above can change the width of the headers
			// Therefore, this needs to be done here (even though it does not affect the actual header cells
			gridStatistics.RowHeadersDefaultCellStyle.Padding = new Padding(gridStatistics.RowHeadersWidth);

			// One column per dataset, in Stats order.
			gridStatistics.ColumnCount = Stats.Length;

			for (int i = 0; i < Stats.Length; i++) {
				ConfigureColumn(gridStatistics.Columns[i], Stats[i].Label);
				PopulateColumn(i, Stats[i].StatInfo);
			}
		}

		/// <summary>
		/// Takes the widest header label measured in the grid font, adds 8 pixels and floors the
		/// result at 220. For example, a widest label of 150 px gives 158, so 220 is used; a label
		/// of 240 px gives 248.
		/// </summary>
		private void SetRowHeaderWidths()
		{
			int colWidth = 0;

			for (int i = 0; i < gridStatistics.Rows.Count; i++) {
				string rowHeader = Convert.ToString(gridStatistics.Rows[i].HeaderCell.Value);
				int width = TextRenderer.MeasureText(rowHeader, gridStatistics.Font).Width;
				if (width > colWidth) {
					colWidth = width;
				}
			}

			// Add some padding
			colWidth += 8;

			gridStatistics.RowHeadersWidth = colWidth > MIN_ROW_HEADERS_WIDTH
				? colWidth
				: MIN_ROW_HEADERS_WIDTH;
		}

		private void PopulateColumn(int columnIndex, VarStatInfo statInfo)
		{
			// Clears the column first so a column reused by UpdateStats keeps no old values; with
			// a null statInfo the column stays empty.
			foreach (DataGridViewRow row in gridStatistics.Rows) {
				row.Cells[columnIndex].Value = null;
			}
			if (statInfo == null) {
				return;
			}

			DataGridViewRowCollection rows = gridStatistics.Rows;

			rows[UNIQUES_INDEX].Cells[columnIndex].Value = statInfo.NumberOfUniques;
			rows[MISSINGS_INDEX].Cells[columnIndex].Value = statInfo.NumberOfMissings;
			rows[NON_MISSINGS_INDEX].Cells[columnIndex].Value = statInfo.NumberOfNonMissings;

			// One display format is shared by Min, Max, Mean and SD.
			FormatInfo formatInfo = FormatTranslator.ParseStataFormat("%9.0g");
			rows[MINIMUM_INDEX].Cells[columnIndex].Value = formatInfo.Format(statInfo.Min);
			rows[MAXIMUM_INDEX].Cells[columnIndex].Value = formatInfo.Format(statInfo.Max);

			// For string variables the Mean and SD cells stay null from the clearing loop above.
			if (VariableType.String != statInfo.VarType) {
				rows[MEAN_INDEX].Cells[columnIndex].Value = formatInfo.Format(statInfo.Mean);
				rows[SD_INDEX].Cells[columnIndex].Value = formatInfo.Format(statInfo.StandardDeviation);
			}
		}

		private void PopulateRowHeaders()
		{
			gridStatistics.Rows[UNIQUES_INDEX].HeaderCell.Value = GetLabel("Uniques");
			gridStatistics.Rows[MISSINGS_INDEX].HeaderCell.Value = GetLabel("Missings");
			gridStatistics.Rows[NON_MISSINGS_INDEX].HeaderCell.Value = GetLabel("NonMissings");
			// The wording follows the window-wide VarType, not each column's own type.
			gridStatistics.Rows[MINIMUM_INDEX].HeaderCell.Value = GetLabel(VariableType.String == VarType ? "MinLength" : "Min");
			gridStatistics.Rows[MAXIMUM_INDEX].HeaderCell.Value = GetLabel(VariableType.String == VarType ? "MaxLength" : "Max");
			gridStatistics.Rows[MEAN_INDEX].HeaderCell.Value = GetLabel("Mean");
			gridStatistics.Rows[SD_INDEX].HeaderCell.Value = GetLabel("StandardDeviation");
		}

		protected override void LocalizeControls()
		{
			// Title
			SetTitle();

			// Row headers
			PopulateRowHeaders();
			SetRowHeaderWidths();

			// Filter status label
			Filter = Filter;

			// Form dimensions
			AdjustFormSize();
		}

		private void ConfigureColumn(DataGridViewColumn column, string headerText)
		{
			// Each column autosizes to its widest cell or header, so the grid's total width
			// depends on the data.
			column.FillWeight = 1;
			column.HeaderText = headerText;

			Padding padding = new Padding(4, 0, 4, 0);
			column.DefaultCellStyle.Padding = padding;
			column.HeaderCell.Style.Padding = padding;

			column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			column.SortMode = DataGridViewColumnSortMode.NotSortable;
			column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
		}

		private void MultiDatasetVariableStatistics_Resize(object sender, EventArgs e)
		{
			SetTitle();
		}

		/// <summary>
		/// Fits the variable name into the localized title format, truncated to the length
		/// GetMaxSpringInTitleLength returns plus 6; Resize calls this so the truncation follows
		/// the form width.
		/// </summary>
		private void SetTitle()
		{
			string labelFormat = GetLabel("TitleFormat");
			int fmtLen = BrowserUtils.GetMaxSpringInTitleLength(this, labelFormat);
			fmtLen += 6; // An additional buffer

			Text = String.Format(
				labelFormat,
				BrowserUtils.TruncateLabel(VarName, fmtLen)
			);
		}

		private static string GetLabel(string key)
		{
			// Localized strings hold line breaks as a literal backslash-n pair, which is turned
			// into a real newline here.
			return VelnoTro.Local.TEXT.GetValue("Interface", "MultiDatasetVariableStatistics", key).Replace(@"\n", "\n");
		}

		private static Dictionary<string, MultiDatasetVariableStatistics> OpenedWindows
		{
			get { return _openedWindows ?? (_openedWindows = new Dictionary<string, MultiDatasetVariableStatistics>()); }
		}

		/// <summary>
		/// Brings the already opened window for the given variable to the front, if there is one.
		/// </summary>
		/// <param name="varName">Name of the variable whose window is looked up.</param>
		/// <returns>null if no such window; otherwise, the matching MultiDatasetVariableStatistics</returns>
		private static MultiDatasetVariableStatistics TryActivateExistingWindow(string varName)
		{
			MultiDatasetVariableStatistics window;
			if (OpenedWindows.TryGetValue(varName, out window)) {
				DisplayWindow(window);
				return window;
			}
			return null;
		}

		private void MultiDatasetVariableStatistics_KeyDown(object sender, KeyEventArgs e)
		{
			if (Keys.Escape == e.KeyCode) {
				Close();
			}
		}

		/// <summary>
		/// Order matters: the window leaves WindowList before the last remaining entry is chosen,
		/// and leaves OpenedWindows so the next ShowStatistics for this name builds a new window.
		/// </summary>
		private void MultiDatasetVariableStatistics_FormClosed(object sender, FormClosedEventArgs e)
		{
			foreach (var stat in Stats) {
				VariableStatistics.CloseContainerWindows(stat.OriginalFileName);
			}
			WindowList.Remove(this);
			if (0 < WindowList.Count) {
				DisplayWindow(WindowList[WindowList.Count - 1]);
			}
			OpenedWindows.Remove(VarName);
		}

		public static void CloseStatWindows()
		{
			// ToArray takes a copy because each Close raises FormClosed, which removes the window
			// from WindowList during the loop.
			foreach (Form window in WindowList.ToArray()) {
				window.Close();
			}
		}

		public static void ChangeRightToLeft(RightToLeft rightToLeft)
		{
			foreach (Form window in OpenedWindows.Values) {
				window.RightToLeft = rightToLeft;
				window.RightToLeftLayout = RightToLeft.Yes == rightToLeft;
			}
		}

		public static void ChangeLocalization()
		{
			foreach (var window in OpenedWindows.Values) {
				window.LocalizeControls();
			}
		}

		private void gridStatistics_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Opens the single-dataset statistics for this column's file; nothing happens when
			// that dataset has no statistics.
			DatasetVarStatInfo stat = Stats[e.ColumnIndex];
			if (stat.StatInfo != null) {
				VariableStatistics.ShowStatistics(this, stat.OriginalFileName, stat.StatInfo, Filter);
			}
		}

		private void MultiDatasetVariableStatistics_Shown(object sender, EventArgs e)
		{
			AdjustFormSize();
		}

		private bool _isFirstTimeAdjusting = true;

		/// <summary>
		/// Width is the sum of column widths plus the row header width; height is the sum of row
		/// heights plus the column header and status strip heights; each gets 2 extra pixels. The
		/// right edge is clamped before the left and the bottom before the top, so a form larger
		/// than the working area ends up aligned to its left or top edge.
		/// </summary>
		private void AdjustFormSize()
		{
			int formWidth = 0;
			foreach (DataGridViewColumn col in gridStatistics.Columns) {
				formWidth += col.Width;
			}
			formWidth += gridStatistics.RowHeadersWidth;

			int formHeight = 0;
			foreach (DataGridViewRow row in gridStatistics.Rows) {
				formHeight += row.Height;
			}
			formHeight += gridStatistics.ColumnHeadersHeight;
			formHeight += status.Height;

			// A system tray icon appears to consume 1 pixel of width and 1 pixel of height
			// from the client area, surrounding the client area with a custom border.
			formWidth += 2;
			formHeight += 2;

			ClientSize = new Size(formWidth, formHeight);

			// The first call uses the owner's screen, because the new form has no settled position
			// yet; later calls use this form's own screen.
			Rectangle workingArea = Screen.GetWorkingArea(_isFirstTimeAdjusting ? Owner : this);
			
			// Example: working area X=0, Width=1920; a form 400 wide whose Right is 2000 gets Left
			// = 1920 - 400 + 0 = 1520.
			if (Right > workingArea.Width + workingArea.X ) {
				Left = workingArea.Width - Width + workingArea.X ;
			}
			
			if (Left < workingArea.X ) {
				Left = workingArea.X ;
			}

			if (Bottom > workingArea.Height + workingArea.Y ) {
				Top = workingArea.Height - Height + workingArea.Y ;
			}

			if (Top < workingArea.Y ) {
				Top = workingArea.Y ;
			}

			_isFirstTimeAdjusting = false;
		}

		private void gridStatistics_SelectionChanged(object sender, EventArgs e)
		{
			// Read only; we don't have a need for selecting cells in this window
			gridStatistics.ClearSelection();
		}

		/// <summary>
		/// Row headers, their widths and VarType are not recomputed here; only the columns, the
		/// filter and the form size are.
		/// </summary>
		private void UpdateStats(DatasetVarStatInfo[] stats, string filter)
		{
			Filter = filter;
			Stats = stats;

			gridStatistics.ColumnCount = Stats.Length;
			for (int i = 0; i < Stats.Length; i++) {
				ConfigureColumn(gridStatistics.Columns[i], Stats[i].Label);
				PopulateColumn(i, Stats[i].StatInfo);
			}
			AdjustFormSize();
		}

		/// <summary>
		/// Draws each row's header text itself, 4 px below the row top. In right-to-left layout the
		/// text starts 4 px inside the header on the right side; otherwise the measured text ends 4
		/// px before the header's right edge.
		/// </summary>
		private void gridStatistics_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			object cellValue = gridStatistics.Rows[e.RowIndex].HeaderCell.Value;
			string strValue = (cellValue != null ? cellValue.ToString() : string.Empty);

			int xLocation;
			if (RightToLeft.Yes == RightToLeft) {
				Rectangle bounds = e.RowBounds;
				xLocation = bounds.Width - gridStatistics.RowHeadersWidth + 4;
			} else {
				int xSize = TextRenderer.MeasureText(e.Graphics, strValue, gridStatistics.Font).Width;
				xLocation = gridStatistics.RowHeadersWidth - xSize - 4;
			}

			TextRenderer.DrawText(
				e.Graphics,
				strValue,
				gridStatistics.Font,
				new Point(xLocation, e.RowBounds.Top + 4),
				gridStatistics.RowHeadersDefaultCellStyle.ForeColor
			);
		}

		private static void MultiDatasetVariableStatistics_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			VelnoTro.Config.HelpHelper.ShowHelpFile(null, "721");
		}
	}
}
