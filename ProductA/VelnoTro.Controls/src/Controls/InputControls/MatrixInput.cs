/*
 * Edits a table of doubles in a virtual-mode DataGridView whose cells read from and write to the
 * _dataHolder array, indexed [column, row]. InitializeInput must run first, because every other
 * member uses _grid. Values come in through SetStringValue or a clipboard paste, and go out
 * through GetStringValue or a clipboard copy, both built by ComposeStringValue. SetDimensions and
 * the count properties reshape the grid and keep the values where old and new sizes overlap.
 * Column headers are localized per column, and row headers show value ranges once UseInterval is
 * called; cell edits notify InputsDispatcher.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Globalization;

using VelnoTro;
using VelnoTro.Local;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Library;
using VelnoTro.ComputingEngines;

namespace VelnoTro.Controls.InputControls
{
	public class MatrixInput : InputContainer
	{
		#region Default values handling
		public const double DEFAULT_VALUE = 0;
		/// <summary>
		/// Upper bound for DecimalPlaces; it is also the fallback when the tag gives no usable
		/// DecimalPlaces parameter.
		/// </summary>
		private const int MAX_DECIMAL_PLACES = 9;
		#endregion
		
		#region Events Handling
		
		[field:NonSerialized]
		public event System.EventHandler StringValueChanged;
		#endregion

		#region internal fields
		/// <summary>
		/// Backing store for the virtual grid, indexed [column, row], the reverse of the grid's own
		/// (row, column) order; it is replaced whole on every resize or SetStringValue.
		/// </summary>
		double[,] _dataHolder;
		bool _useInterval;
		int _start;
		int _end;
		int _interval;
		/// <summary>
		/// True only while the grid holds at least one row and one column with loaded content;
		/// ComposeStringValue returns an empty string while it is false.
		/// </summary>
		bool _isInReset;
		
		DataGridView _grid;
		
		/// <summary>
		/// Format to draw header row cells
		/// </summary>
		string _headerFormat = "";
		
		/// <summary>
		/// Flag to indicate is it in drawing routine to process property changing
		/// </summary>
		bool _isDrawing = false;
		
		
		/// <summary>
		/// Number of decimal places
		/// </summary>
		int _decimalPlaces;
		
		#region Clipboard
		/// <summary>
		/// Used two ways: as a split set when pasting, so "\r\n", "\n" and "\r" all end a row, and
		/// joined into "\r\n" as the row separator when copying.
		/// </summary>
		readonly char[] CLIPBOARD_ROW_SPLITTERS = { '\r', '\n'};
		readonly char CLIPBOARD_COLUMN_SPLITTER = '\t';
		#endregion
		
		private IContainer components = null;
		
		#endregion


		#region Implementaion of InputControl interface		
		public override void InitializeInput()
		{
			MaximumSize = new Size(0, 0);
			
			_grid = new DataGridView();;
			_grid.AllowUserToAddRows = false;
			_grid.AllowUserToDeleteRows = false;
			_grid.AllowUserToOrderColumns = false;
			_grid.AllowUserToResizeRows = false;
			_grid.AllowUserToResizeColumns = false;
			_grid.ColumnHeadersVisible = false;
			_grid.RowHeadersVisible = false;
			
			_grid.BackgroundColor = SystemColors.Window;
			_grid.ColumnHeadersVisible = true;
			
			// In virtual mode the grid stores no values; CellValueNeeded and CellValuePushed move
			// every value between the cells and _dataHolder.
			_grid.VirtualMode = true;
			_grid.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			// Runs after _grid exists, because the setter writes the grid's cell format;
			// _decimalPlaces starts at 0, so this always applies "F9".
			DecimalPlaces = MAX_DECIMAL_PLACES;
			
			_grid.CellValueNeeded += _grid_CellValueNeeded;
			_grid.CellValuePushed += _grid_CellValuePushed;
			_grid.CellValueChanged += _grid_CellValueChanged;
			_grid.CellValidating += _grid_CellValidating;
			_grid.ColumnAdded += _grid_ColumnAdded;
			TagChanged += MatrixInput_TagChanged;
			
			// An empty array keeps the value handlers and ResizeMatrix working with a 0x0 grid
			// before any value is set.
			_dataHolder = new double[0,0];
			
			ActiveInput = _grid;
		}

		
		void MatrixInput_TagChanged(object sender, string OldTag, string NewTag)
		{
			// If the parameter text is not an integer, nine places are used; a parsed value goes
			// through the DecimalPlaces setter, which clamps it to 0..9.
			string decimalPlaces = TEXT.GetParameter(TagVelnotro, "DecimalPlaces", ParentModuleTagAtCreation).Trim();
			int decimals = 0;
			if (!int.TryParse(decimalPlaces, out decimals))
				decimals = MAX_DECIMAL_PLACES;
			
			DecimalPlaces = decimals;
		}
		#endregion
		
		#region Event Handling
		void _grid_ColumnAdded (object sender, DataGridViewColumnEventArgs e)
		{
			e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
		}
		
		void _grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			double dResult;
			// Parses with the current culture, while SetStringValue and paste parse with the
			// invariant culture. Cancelling keeps the cell in edit mode, and the row shows the
			// error until a valid number is entered.
			if (!double.TryParse(e.FormattedValue.ToString(), out dResult)) {
				e.Cancel = true;
				_grid.Rows[e.RowIndex].ErrorText = "The value must be double";
			}
			else
				_grid.Rows[e.RowIndex].ErrorText = "";
			
		}	
		
		void _grid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			// Runs only after CellValidating has accepted the text as a double, so the conversion
			// has already been checked.
			_dataHolder[e.ColumnIndex, e.RowIndex] = Convert.ToDouble(e.Value);
		}
		
		void _grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			e.Value = _dataHolder[e.ColumnIndex, e.RowIndex];
		}
		#endregion	

		#region Internal Methods
		protected override void SetupActiveInputControl()
		{
			DataGridView grid = ActiveInput as DataGridView;
			grid.Top = 0;
			grid.Left = 0;
			grid.Height = Height;
			grid.Width = Width;
			grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid.Parent = this;
		}
		
		public void UseInterval(int start, int end, int interval)
		{
			_useInterval = true;
			_start = start;
			_interval = interval;
			_end = end;
			_grid.RowHeadersVisible = true;
			_grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
			DrawInterval();
		}
		
		void DrawInterval()
		{
			_isDrawing = true;
			for (int row = 0; row < RowCount; ++row)
			{
				// Each row covers one step. For example, with start 0, interval 10, end 25 and
				// three rows, the headers get (0,10), (10,20) and (20,25), because the last upper
				// bound is clamped to end.
				int from = row * _interval + _start;
				int to = (row + 1) * _interval + _start;
				if (to > _end)
					to = _end;
				
				// _headerFormat receives the lower bound as {0} and the upper bound as {1}; it
				// stays empty until AssignProperTexts has loaded it.
				_grid.Rows[row].HeaderCell.Value = string.Format(_headerFormat, from, to);
			}
			_isDrawing = false;
		}
		
		public override string DefaultStringValue()
		{
			return "";
		}
		#endregion
		
		#region Language Support	
		/// <summary>
		/// It is responsible for customizing texts under current Language.
		/// </summary>
		public override void AssignProperTexts() {
			// DrawInterval also runs when UseInterval was never called; the row header text is
			// then written but stays hidden, because UseInterval is what makes row headers
			// visible.
			_headerFormat = TEXT.GetInterface("Matrix_Interval","format");
			DrawHeader();
			DrawInterval();
		}
		
		void DrawHeader()
		{
			for (int column = 0; column < ColumnCount; ++column)
				_grid.Columns[column].HeaderCell.Value = GetLocalizedString(TagVelnotro,
				                                                string.Format("c{0}", column));
			
		}
		#endregion
		
		#region Properties
		public int ColumnCount
		{
			get { return _grid.ColumnCount; }
			// Resizing here keeps the overlapping data but does not redraw the headers;
			// SetDimensions also redraws them.
			set {
				if (_grid.ColumnCount != value) 
					ResizeMatrix(value, _grid.RowCount);
			}
		}
		public int RowCount
		{
			get { return _grid.RowCount; }
			set {
				if (_grid.RowCount != value) 
					ResizeMatrix(_grid.ColumnCount, value);
			}
		}
		
		/// <summary>
		/// Get current item data
		/// </summary>
		public double this[int columnIndex, int rowIndex]
		{
			get { return _dataHolder[columnIndex, rowIndex]; }
		}
		
		public bool IsIntervalUsed
		{
			get { return _useInterval; }
		}
		
		public int Interval
		{
			get { return _interval; }
		}
		
		public bool IsInReset 
		{
			get { return _isInReset == true; }
			set {
				_isInReset = value;
			}
		}
		public int DecimalPlaces
		{
			get { return _decimalPlaces; }
			set {
				// Clamps the value into 0..MAX_DECIMAL_PLACES, so 12 becomes 9 and -3 becomes 0;
				// the cell format string is then "F" plus the count, for example "F4".
				int newValue = value>MAX_DECIMAL_PLACES? MAX_DECIMAL_PLACES: value;
				if (newValue < 0)
					newValue = 0;
				
				if (_decimalPlaces != newValue) {
					_decimalPlaces = newValue;
					_grid.DefaultCellStyle.Format = "F" + _decimalPlaces.ToString();
				}
			}
		}
		#endregion

		#region Interface for the container

		public override void SetStringValue(string v)
		{
			if (null == v)
				return;
			
			// 1 2 3 \ 1 1 1 \ 5 6 2
			StringMatrix matrix = new StringMatrix(v);
			// Sets the grid size directly rather than through ResizeMatrix, because the array is
			// rebuilt from the parsed text right after.
			_grid.RowCount = matrix.RowCount;
			_grid.ColumnCount = matrix.ColCount;
			_dataHolder = new double[matrix.ColCount, matrix.RowCount];
			
			for (int rowIndex = 0; rowIndex < matrix.RowCount; ++rowIndex)
				for (int colIndex = 0; colIndex < matrix.ColCount; ++colIndex) {
				
					double dResult;
					// Cells that don't parse in the invariant culture become 0; note that the
					// parsed matrix is indexed [row, column], while _dataHolder is indexed
					// [column, row].
					if (!double.TryParse(matrix[rowIndex, colIndex], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dResult))
						dResult = 0;
				
					_dataHolder[colIndex, rowIndex] = dResult;
				}
			
			OnStringValueChanged();
			// Marks the control as holding content only when both dimensions are non-zero, which
			// enables GetStringValue and CopyToClipboard.
			_isInReset =  _grid.RowCount> 0 && _grid.ColumnCount > 0;
		}
		
		private void OnStringValueChanged()
		{
			if (null != StringValueChanged)
				StringValueChanged(this, null);
		}
		
		public override string GetStringValue()
		{
			// For a 2x2 table holding 1, 2 in the first row and 3.5, 4 in the second, this gives
			// "1,2\3.5,4" (rows joined by a backslash, values by a comma, invariant-culture
			// numbers).
			return ComposeStringValue("\\", ',');
		}
		
		private string ComposeStringValue(string rowSeparator, char valueSeparator)
		{
			if (!IsInReset)
				return string.Empty;
			
			StringBuilder result = new StringBuilder();
			
			// Rows are written in order and separators go only between items, so the result has no
			// leading or trailing separator.
			for (int rowIndex = 0; rowIndex < _grid.RowCount; ++rowIndex) {
				if (0 != rowIndex)
					result.Append(rowSeparator);
				
				for (int colIndex = 0; colIndex < _grid.ColumnCount; ++colIndex) {
					if (0 != colIndex)
					result.Append(valueSeparator);
					
					result.Append(Convert.ToString(_dataHolder[colIndex, rowIndex], CultureInfo.InvariantCulture).Trim());
				}
			}
			return result.ToString();
		}
		
		#endregion
		
		private void _grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (_isDrawing || e.RowIndex == -1 || e.ColumnIndex == -1)
				return;
			
			InputsDispatcher.InputsChanged(this);
		}
		
		public override string ProduceTags
		{
			// The tag is reported only when every grid cell has non-blank text; a grid with no
			// cells counts as complete.
			get { return IsTagPresent()? Convert.ToString(TagVelnotro) : ""; }
		}
		
		private bool IsTagPresent()
		{
			for(int colIndex = 0; colIndex < _grid.ColumnCount; ++colIndex)
				for (int rowIndex = 0; rowIndex < _grid.RowCount; ++rowIndex)
					if (string.Empty == Convert.ToString(_grid.Rows[rowIndex].Cells[colIndex].Value).Trim())
						return false;
			
			return true;
		}

		/// <summary>
		/// Set matrix dimensions
		/// </summary>
		/// <param name="newColumnCount">Number of columns</param>
		/// <param name="newRowCount">Number of rows</param>
		public void SetDimensions(int newColumnCount, int newRowCount)
		{
			ResizeMatrix(newColumnCount, newRowCount);
			DrawHeader();
			if (_useInterval)
				DrawInterval();
		}


		private void ResizeMatrix(int newColumnCount, int newRowCount)
		{
			
			int currentColumnCount = _grid.ColumnCount;
			int currentRowCount = _grid.RowCount;
			
			// The grid counts are set first, and the new array is sized from what the grid then
			// reports.
			_grid.ColumnCount = newColumnCount;
			_grid.RowCount = newRowCount;
			
			double[,] newResults = new double[_grid.ColumnCount, _grid.RowCount];

			// Only the block both sizes share is copied. For example, going from 3 columns x 2
			// rows to 2 columns x 4 rows keeps columns 0-1 of rows 0-1, and every other cell reads
			// 0.
			int iMaxCol = Math.Min(newColumnCount, currentColumnCount);
			int iMaxRow = Math.Min(newRowCount, currentRowCount);
			int iCol = 0;
			int iRow;
			for (; iCol < iMaxCol; ++iCol) {
				iRow = 0;
				for (; iRow < iMaxRow; ++iRow)
					newResults[iCol, iRow] = _dataHolder[iCol, iRow];
			}
			
			iCol = iMaxCol;
			for (; iCol < _grid.ColumnCount; ++iCol) {
				iRow = iMaxRow;
				for (; iRow < _grid.RowCount; ++iRow)
					newResults[iCol, iRow] = 0;
			}
			
			_dataHolder = newResults;
		}
		
		
		
		#region Clipboard handling
		/// <summary>
		/// Copy control content to clipboard
		/// </summary>
		public void CopyToClipboard()
		{
			string text = ComposeStringValue(
				                                 new string(CLIPBOARD_ROW_SPLITTERS), 
				                                 CLIPBOARD_COLUMN_SPLITTER
				                              );
			// Nothing is put on the clipboard when ComposeStringValue returns empty, which happens
			// while IsInReset is false or the grid has no rows.
			if (text.Length > 0)
				Clipboard.SetText(text);
		}
		
		public void PasteFromClipboard()
		{
			IDataObject data = Clipboard.GetDataObject()	;
			
			string inputData = (string)data.GetData(DataFormats.Text);
			if (null == inputData)
				return;
			
			string[] rowsData = inputData.Split(CLIPBOARD_ROW_SPLITTERS, StringSplitOptions.RemoveEmptyEntries);
			// A paste never resizes the matrix; it fills only the overlap between the current grid
			// and the clipboard text, starting at the top-left cell.
			int iMaxRow = Math.Min(RowCount, rowsData.Length);
			if(iMaxRow == 0)
				return;
			string[] colsData;
			int currentColCount = ColumnCount;
			string firstRow = rowsData[0];
			// The number of columns to paste comes from the first row. Later rows with fewer
			// tab-separated fields are skipped whole, and extra fields are ignored.
			int iMaxCol = Math.Min(currentColCount, firstRow.Split(CLIPBOARD_COLUMN_SPLITTER).Length);
			for (int iRow = 0; iRow < iMaxRow; ++iRow) {
				string curRow = rowsData[iRow];
				colsData = curRow.Split(CLIPBOARD_COLUMN_SPLITTER);
				if (colsData.Length < iMaxCol)
					continue;
				
				for (int iCol = 0; iCol < iMaxCol; ++iCol) {
					double result;
					if (!double.TryParse(colsData[iCol], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
						result = 0;
					_dataHolder[iCol, iRow] = result;
					
				}
			}
			// The values were written straight into _dataHolder, so the grid has to repaint to
			// request them again through CellValueNeeded.
			_grid.Invalidate();
		}
		#endregion
		
		#region misc methods
		public void Clear()
		{
			// Empties the grid and the backing array through the same path as any resize,
			// including the header redraw.
			SetDimensions(0, 0);
		}
		
		public void CancelEdit()
		{
			// CancelEdit throws away the text being typed before EndEdit leaves edit mode, so an
			// invalid entry isn't pushed; the loop then removes any error marks left by
			// CellValidating.
			_grid.CancelEdit();
			_grid.EndEdit();
			foreach(DataGridViewRow row in _grid.Rows) 
				row.ErrorText = "";
			
		}

		#endregion
		#region Clean up and resource management
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

	}
}
