using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;
using WinFormsGridInput.Columns;
using WinFormsGridInput.DataParcer;
using WinFormsGridInput.Localizers;
using WinFormsGridInput.Validators;
using WinFormsGridInput.Validators.Implementation;

namespace GridInput
{
	/// <summary>
	/// Grid input: a DataGridViewEx bound to a GridModel. The columns come from a column builder,
	/// the stored value is the model saved through CSVParser, and rows pasted from the clipboard
	/// go in through ClipboardParser.
	/// </summary>
	public class GridInputControl : UserControl, ITaggedInput
	{
		#region Fields

		private readonly DataGridViewEx _grid;
		private readonly Label _title;
		private readonly IParser _valueParser = new CSVParser();
		private readonly IParser _clipboardParser = new ClipboardParser();
		private IDictionary<string, ColumnOptions> _columns = new Dictionary<string, ColumnOptions>();
		private DataTable _dataTable;
		private GridModel _model;
		private int _maxRowCount;
		private bool _allowDuplicates = true;
		private int _dragSourceIndex = -1;
		private bool _rowAdded;

		#endregion Fields

		public GridInputControl()
		{
			_title = new Label { Dock = DockStyle.Top, Height = 18, TextAlign = ContentAlignment.MiddleLeft };
			_grid = new DataGridViewEx
				{
					Dock = DockStyle.Fill,
					AutoGenerateColumns = false,
					AllowUserToResizeRows = false,
					SelectionMode = DataGridViewSelectionMode.CellSelect
				};
			Controls.Add(_grid);
			Controls.Add(_title);

			_grid.CellValueChanged += Grid_CellValueChanged;
			_grid.CellBeginEdit += (s, e) => _model.KeepEmptyRows = true;
			_grid.CellEndEdit += Grid_CellEndEdit;
			_grid.CurrentCellChanged += Grid_CurrentCellChanged;
			_grid.CellFormatting += Grid_CellFormatting;
			_grid.KeyDown += Grid_KeyDown;
			_grid.MouseDown += Grid_MouseDown;
			_grid.DragOver += Grid_DragOver;
			_grid.DragDrop += Grid_DragDrop;
			_grid.Enter += (s, e) => _grid.Invalidate();
			_grid.Leave += (s, e) => _grid.Invalidate();

			ActiveCellColor = CurrentActiveCellColor = SystemColors.Highlight;
			ActiveCellTextColor = CurrentActiveCellTextColor = SystemColors.HighlightText;
			ActiveLineColor = SystemColors.GradientActiveCaption;
			CurrentActiveLineColor = SystemColors.Window;
			ActiveLineTextColor = CurrentActiveLineTextColor = SystemColors.ControlText;

			InitializeGrid(null, null);
		}

		#region Public Methods

		/// <summary>
		/// Builds the model and the grid columns anew: the builder pushes its columns and rules
		/// into the model, and each column gets a template editor of its EditorType (a text cell
		/// without one). Without a localizer the texts come from the "GRID_" + tag section.
		/// </summary>
		public void InitializeGrid(IColumnBuilder columnBuilder, ILocalizer localizer)
		{
			if (localizer == null)
				localizer = new GridLocalizer(this);
			_dataTable = new DataTable();
			_model = new GridModel(localizer, _dataTable, new GridValidator(_dataTable, localizer));
			_model.ColumnBuilder = columnBuilder;
			_model.GridValuesChanged += Model_GridValuesChanged;
			_dataTable.ColumnChanged += DataTable_ColumnChanged;

			_grid.DataSource = null;
			_grid.Columns.Clear();
			_columns = new Dictionary<string, ColumnOptions>();
			if (columnBuilder != null)
			{
				columnBuilder.BuildColumns();
				columnBuilder.PushColumns(_model);
				_columns = columnBuilder.Columns;
			}

			foreach (var column in _columns)
			{
				DataGridViewColumn gridColumn = column.Value.EditorType != null
					? new TemplateColumn(column.Value.EditorType, column.Value.ColumnDetails, column.Value.ValueConverter)
					: new TextBoxColumnEx { CellTemplate = new TextBoxCellEx() };
				gridColumn.Name = column.Key;
				gridColumn.DataPropertyName = column.Key;
				gridColumn.Tag = column.Key;
				gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
				string header = localizer.GetProperString(column.Key);
				gridColumn.HeaderText = localizer.IsValidTranslation(header) ? header : column.Key;
				_grid.Columns.Add(gridColumn);

				if (!_allowDuplicates && column.Value.AllowDuplicates)
					_model.AddValidationRule(column.Key, new DuplicateValidator());
			}
			_model.BindToGrid(_grid);
			UpdateRowLimit();
		}

		/// <summary>
		/// The value the input stores: every row, cells Base64-coded (CSVParser).
		/// </summary>
		public string StringValue
		{
			get { return _model.SaveData(_valueParser); }
		}

		public void SetStringValue(string value)
		{
			RebindGrid();
			_model.Clear();
			AddContent(_valueParser, value);
		}

		/// <summary>
		/// Adds the rows of tab-separated text on the clipboard below the existing ones.
		/// </summary>
		public void PasteFromClipboard()
		{
			if (!Clipboard.ContainsText())
				return;
			_grid.EndEdit();
			AddContent(_clipboardParser, Clipboard.GetText());
		}

		/// <summary>
		/// Rows of the model are read from the model's table; the row the user is adding (the
		/// index past them) from the grid.
		/// </summary>
		public object GetValueAt(int rowIndex, string columnTag)
		{
			if (rowIndex < _dataTable.Rows.Count)
				return _dataTable.Rows[rowIndex][columnTag];
			return _grid.Rows[rowIndex].Cells[columnTag].Value;
		}

		public void SetValueAt(int rowIndex, string columnTag, object value)
		{
			if (rowIndex < _dataTable.Rows.Count)
				_dataTable.Rows[rowIndex][columnTag] = value;
			else
				_grid.Rows[rowIndex].Cells[columnTag].Value = value;
		}

		/// <summary>
		/// rowIndex is 1-based, as in GridModel.SetError.
		/// </summary>
		public void SetError(int rowIndex, string columnTag, string errorTag)
		{
			_model.SetError(rowIndex, _dataTable.Columns[columnTag].Ordinal, errorTag);
		}

		#endregion Public Methods

		#region Properties

		public string TagVelnotro { get; set; }

		/// <summary>
		/// Validates the rows; a required grid also needs at least one row.
		/// </summary>
		public bool IsValid
		{
			get
			{
				_model.Validate();
				return _model.IsValid && (!IsRequired || RowCount > 0);
			}
		}

		public int RowCount
		{
			get { return _model.RowCount; }
		}

		public bool IsRequired { get; set; }

		/// <summary>
		/// When false, every column that allows duplicates by its own options gets a
		/// DuplicateValidator too (applies from the next InitializeGrid).
		/// </summary>
		public bool AllowDuplicates
		{
			get { return _allowDuplicates; }
			set { _allowDuplicates = value; }
		}

		/// <summary>
		/// Rows are moved by dragging their row header.
		/// </summary>
		public bool AllowRowsReordering { get; set; }

		/// <summary>
		/// 0 means no limit. At the limit the grid offers no new row and pasted rows past it
		/// are dropped.
		/// </summary>
		public int MaxRowCount
		{
			get { return _maxRowCount; }
			set
			{
				_maxRowCount = value;
				UpdateRowLimit();
			}
		}

		public int InputWidth
		{
			get { return Width; }
			set { Width = value; }
		}

		/// <summary>
		/// The title line above the grid shows the control's Text.
		/// </summary>
		public bool GridTitleVisible
		{
			get { return _title.Visible; }
			set { _title.Visible = value; }
		}

		public override bool AllowDrop
		{
			get { return base.AllowDrop; }
			set
			{
				base.AllowDrop = value;
				_grid.AllowDrop = value;
			}
		}

		public Color BackgroundColor
		{
			get { return _grid.BackgroundColor; }
			set { _grid.BackgroundColor = value; }
		}

		public Color CurrentBackgroundColor
		{
			get { return _grid.DefaultCellStyle.BackColor; }
			set { _grid.DefaultCellStyle.BackColor = value; }
		}

		/// <summary>
		/// Colours of the current cell and of the rest of its row while the grid has the focus.
		/// </summary>
		public Color ActiveCellColor { get; set; }
		public Color ActiveCellTextColor { get; set; }
		public Color ActiveLineColor { get; set; }
		public Color ActiveLineTextColor { get; set; }

		/// <summary>
		/// Colours of the current cell and row while the focus is elsewhere.
		/// </summary>
		public Color CurrentActiveCellColor { get; set; }
		public Color CurrentActiveCellTextColor { get; set; }
		public Color CurrentActiveLineColor { get; set; }
		public Color CurrentActiveLineTextColor { get; set; }

		#endregion Properties

		#region Events

		/// <summary>
		/// Raised for each row added, changed or deleted (IsCell false) and for each cell value
		/// changed (IsCell true, with its column tag).
		/// </summary>
		public event EventHandler<GridValueChangedArgs> GridValuesChanged;

		#endregion Events

		#region Helper Methods

		/// <summary>
		/// The rows go in with the grid unbound and it is bound again after them: Mono's grid,
		/// bound to an empty list, moves into its new row as the first row comes and loses that row.
		/// </summary>
		private void AddContent(IParser parser, string content)
		{
			_grid.DataSource = null;
			_model.AddContent(parser, content);
			while (_maxRowCount > 0 && _dataTable.Rows.Count > _maxRowCount)
				_dataTable.Rows.RemoveAt(_dataTable.Rows.Count - 1);
			_model.BindToGrid(_grid);
		}

		private void UpdateRowLimit()
		{
			_grid.AllowUserToAddRows = _maxRowCount <= 0 || _model.RowCount < _maxRowCount;
		}

		/// <summary>
		/// Mono's grid goes on adding a typed row after it joined the value (Grid_CellEndEdit),
		/// or a new row it was left in, and then offers no new row that takes a value. The grid is
		/// bound again with its current cell on its last row, put there while it offers no new
		/// row: binding ends that add. The cell is set twice, as the first move can send the grid
		/// to the last row of the value instead.
		/// </summary>
		private void RebindGrid()
		{
			if (_grid.CurrentCell == null)
				return;
			_grid.AllowUserToAddRows = false;
			for (int i = 0; i < 2 && _grid.Rows.Count > 0; i++)
				_grid.CurrentCell = _grid[0, _grid.Rows.Count - 1];
			UpdateRowLimit();
			_grid.BindingContext = new BindingContext();
		}

		private void OnGridValuesChanged(GridValueChangedArgs e)
		{
			EventHandler<GridValueChangedArgs> handler = GridValuesChanged;
			if (handler != null)
				handler(this, e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			_title.Text = Text;
			base.OnTextChanged(e);
		}

		#endregion Helper Methods

		#region Event Methods

		private void Model_GridValuesChanged(object sender, GridValueChangedArgs e)
		{
			UpdateRowLimit();
			OnGridValuesChanged(e);
		}

		private void DataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			int rowIndex = _dataTable.Rows.IndexOf(e.Row);
			if (rowIndex >= 0)
				OnGridValuesChanged(new GridValueChangedArgs(e.Column.ColumnName, rowIndex, true));
		}

		/// <summary>
		/// Cells of the row being added are not in the model's table yet.
		/// </summary>
		private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < _dataTable.Rows.Count || e.ColumnIndex < 0)
				return;
			OnGridValuesChanged(new GridValueChangedArgs(_grid.Columns[e.ColumnIndex].Name, e.RowIndex, true));
		}

		/// <summary>
		/// A row the user adds joins the model's table with its first edited cell; Mono's grid
		/// would leave it pending. The grid is not told, as it already shows the row and would
		/// add an empty one below it. The rest waits until the grid has ended its edit.
		/// </summary>
		private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			var source = _grid.DataSource as BindingSource;
			if (source != null)
			{
				int rowCount = _dataTable.Rows.Count;
				source.RaiseListChangedEvents = false;
				source.EndEdit();
				source.RaiseListChangedEvents = true;
				_rowAdded |= _dataTable.Rows.Count > rowCount;
				BeginInvoke((MethodInvoker)SettleRows);
			}
		}

		/// <summary>
		/// A new row Mono's grid began and the user left unedited stays in the grid with no row
		/// of the value behind it, and a click on it edits another row.
		/// </summary>
		private void Grid_CurrentCellChanged(object sender, EventArgs e)
		{
			if (IsHandleCreated)
				BeginInvoke((MethodInvoker)SettleRows);
		}

		/// <summary>
		/// Once the grid has ended its edit, the rows the edit emptied go; when a row went or came,
		/// or the grid shows rows the value does not hold, the grid (which loses its current row as
		/// a row goes) is bound again and its current cell put back.
		/// </summary>
		private void SettleRows()
		{
			if (_grid.IsCurrentCellInEditMode)
				return;
			Point cell = _grid.CurrentCellAddress;
			int rowCount = _dataTable.Rows.Count;
			_model.KeepEmptyRows = false;
			_model.DeleteEmptyRows();
			var source = _grid.DataSource as BindingSource;
			if (!_rowAdded && _dataTable.Rows.Count == rowCount && (source == null || _grid.Rows.Count <= source.Count + 1))
				return;
			_rowAdded = false;
			// The only row went with the current cell: Mono's grid keeps the add it had begun and
			// ends it only from its new row, so the cell goes there before the grid is bound again.
			if (_grid.CurrentCell == null && cell.X >= 0)
				_grid.CurrentCell = _grid[cell.X, _grid.Rows.Count - 1];
			RebindGrid();
			if (cell.X >= 0)
				_grid.CurrentCell = _grid[cell.X, Math.Min(cell.Y, _grid.Rows.Count - 1)];
		}

		private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (_grid.CurrentCell == null || e.RowIndex != _grid.CurrentCell.RowIndex)
				return;
			bool active = _grid.ContainsFocus;
			e.CellStyle.BackColor = active ? ActiveLineColor : CurrentActiveLineColor;
			e.CellStyle.ForeColor = active ? ActiveLineTextColor : CurrentActiveLineTextColor;
			e.CellStyle.SelectionBackColor = active ? ActiveCellColor : CurrentActiveCellColor;
			// Without the focus the grid paints no selection, so the current cell's text takes the
			// line's colour.
			e.CellStyle.SelectionForeColor = active ? ActiveCellTextColor : CurrentActiveLineTextColor;
		}

		private void Grid_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.V && !_grid.IsCurrentCellInEditMode)
			{
				PasteFromClipboard();
				e.Handled = true;
			}
		}

		private void Grid_MouseDown(object sender, MouseEventArgs e)
		{
			DataGridView.HitTestInfo hit = _grid.HitTest(e.X, e.Y);
			_dragSourceIndex = -1;
			if (!AllowRowsReordering || hit.Type != DataGridViewHitTestType.RowHeader ||
			    hit.RowIndex < 0 || hit.RowIndex >= _model.RowCount)
				return;
			_dragSourceIndex = hit.RowIndex;
			_grid.DoDragDrop(_grid.Rows[hit.RowIndex], DragDropEffects.Move);
		}

		private void Grid_DragOver(object sender, DragEventArgs e)
		{
			if (_dragSourceIndex >= 0 && e.Data.GetDataPresent(typeof(DataGridViewRow)))
				e.Effect = DragDropEffects.Move;
			else
				e.Effect = DropColumnAt(e.X, e.Y) != null && e.Data.GetDataPresent(DataFormats.Text)
					? DragDropEffects.Copy : DragDropEffects.None;
		}

		/// <summary>
		/// A dragged row moves to the row under the mouse (the last row below them); dropped text
		/// goes into the cell under the mouse when its column allows drops.
		/// </summary>
		private void Grid_DragDrop(object sender, DragEventArgs e)
		{
			Point point = _grid.PointToClient(new Point(e.X, e.Y));
			DataGridView.HitTestInfo hit = _grid.HitTest(point.X, point.Y);
			if (_dragSourceIndex >= 0 && e.Data.GetDataPresent(typeof(DataGridViewRow)))
			{
				int target = hit.RowIndex < 0 || hit.RowIndex >= _model.RowCount ? _model.RowCount - 1 : hit.RowIndex;
				if (target != _dragSourceIndex)
					_model.ChangeRow(_dragSourceIndex, target);
				_dragSourceIndex = -1;
				return;
			}
			string columnTag = DropColumnAt(e.X, e.Y);
			if (columnTag != null && hit.RowIndex >= 0 && e.Data.GetDataPresent(DataFormats.Text))
				SetValueAt(hit.RowIndex, columnTag, e.Data.GetData(DataFormats.Text).ToString());
		}

		private string DropColumnAt(int screenX, int screenY)
		{
			Point point = _grid.PointToClient(new Point(screenX, screenY));
			DataGridView.HitTestInfo hit = _grid.HitTest(point.X, point.Y);
			if (hit.ColumnIndex < 0)
				return null;
			string tag = _grid.Columns[hit.ColumnIndex].Name;
			return _columns.ContainsKey(tag) && _columns[tag].AllowDrop ? tag : null;
		}

		#endregion Event Methods
	}
}
