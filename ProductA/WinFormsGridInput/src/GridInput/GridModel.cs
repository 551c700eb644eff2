/*
 * Keeps grid data in a DataTable and ties it to a tree of row, column and cell validators.
 * AddColumn and AddContent shape and fill the table, and per-column filters rewrite pasted values
 * before they are stored. The table's new-row, change and delete events drive the rest: the
 * handlers revalidate the validator tree and raise GridValuesChanged with the row index. A change
 * also drops external errors on that row and, unless KeepEmptyRows is set, removes the row if it
 * became empty. SetError attaches external errors as ExternalDummyValidator rules.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WinFormsGridInput;
using WinFormsGridInput.DataParcer;
using WinFormsGridInput.Localizers;
using WinFormsGridInput.Validators;
using WinFormsGridInput.Columns;
using WinFormsGridInput.Validators.Implementation;

namespace GridInput
{
	#region GridValueChangedArgs

	/// <summary>
	/// The model only ever builds these with a null column tag and IsCell false, so handlers learn
	/// just the row index, which can be -1.
	/// </summary>
	public class GridValueChangedArgs : EventArgs
	{
		#region Fields

		private readonly string _columnTag;
		private readonly bool _isCell;
		private readonly int _rowIndex;

		#endregion Fields

		public GridValueChangedArgs(string columnTag, int rowIndex, bool isCell)
		{
			_columnTag = columnTag;
			_rowIndex = rowIndex;
			_isCell = isCell;
		}

		#region Properties

		public string ColumnTag { get { return _columnTag; } }

		public int RowIndex { get { return _rowIndex; } }

		public bool IsCell { get { return _isCell; } }

		#endregion Properties
	}

	#endregion GridValueChangedArgs

	public class GridModel
	{
	    #region Delegates

		public delegate string ValueFillter(string value);

		#endregion Delegates

		#region Fields

		/// <summary>
		/// Filter lists keyed by column name; FilterValue looks values up by the target column's
		/// name.
		/// </summary>
		private readonly Dictionary<string, List<ValueFillter>> _valueFilters;
		private readonly DataTable _dataTable;

		#endregion Fields

		/// <summary>
		/// A null table is replaced by an empty one. The RowChanged handler subscribed here calls
		/// Validator.Get outside any try, so Validator must be set before rows change.
		/// </summary>
		public GridModel(ILocalizer localizer, DataTable dataTable, IElementValidator validator)
		{
			_valueFilters = new Dictionary<string, List<ValueFillter>>();
			Localizer = localizer;
			_dataTable = dataTable ?? new DataTable();
			_dataTable.RowChanged += dataTable_RowChanged;
			_dataTable.RowDeleted += dataTable_RowDeleted;
			_dataTable.TableNewRow += dataTable_TableNewRow;
			Validator = validator;
		}

		#region Public Methods

		public void BindToGrid(IDataGridViewEx grid)
		{
			var bindingSource = new BindingSource {DataSource = _dataTable};
			grid.DataSource = bindingSource;
		}

		public void Clear()
		{
			_dataTable.Clear();
		}

        #endregion Public Methods
#region Event Methods

		/// <summary>
		/// TableNewRow fires inside NewRow, before the row is added, so IndexOf gives -1 here;
		/// AddContent thus raises a -1 change and a full revalidation for each pasted line before
		/// the row is added.
		/// </summary>
		private void dataTable_TableNewRow(object sender, DataTableNewRowEventArgs e)
		{
			OnGridValueChanged(_dataTable.Rows.IndexOf(e.Row));
			Validate();
		}

		private void dataTable_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			OnGridValueChanged(_dataTable.Rows.IndexOf(e.Row));
			Validate();
		}

		private void dataTable_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			// A change that leaves every cell empty removes the row, so blank rows never persist;
			// while KeepEmptyRows is set, DeleteEmptyRows removes it later.
			if (!KeepEmptyRows)
				DeleteRowIfEmpty(e.Row);
			// A row removed just above is Detached, so validators and the change event are skipped
			// for it.
			if (e.Row.RowState == DataRowState.Detached || e.Row.RowState == DataRowState.Deleted)
				return;
			// Errors attached with SetError, on the row and on each of its cells, are dropped on
			// any change to that row, before revalidation.
			IElementValidator rowValidator = Validator.Get(e.Row);
			if( rowValidator != null )
			{
                RemoveExternalErrors(rowValidator);
                for (int i = 0; i < e.Row.ItemArray.Length; ++i)
                    RemoveExternalErrors(rowValidator.Get(i));
			}
			// Edits and additions trigger revalidation here, once the row holds its values.
			if (e.Action == DataRowAction.Change || e.Action == DataRowAction.Add)
			{
				Validate();
			}
			OnGridValueChanged(_dataTable.Rows.IndexOf(e.Row));
		}

		#endregion Event Methods

		#region Helper Methods

		/// <summary>
		/// Removes one ExternalDummyValidator per pass and restarts the scan by recursing, so the
		/// rule collection is never enumerated after it changes; recursion stops on the first pass
		/// that finds none.
		/// </summary>
		protected void RemoveExternalErrors(IElementValidator validator)
		{
		    if (validator == null)
		        return;
            bool res = false;
            foreach(IValidationRule rule in validator.Rules)
            {
                if( rule is ExternalDummyValidator )
                {
                    validator.Rules.Remove(rule);
                    res = true;
                    break;
                }
            }
            if( res )
                RemoveExternalErrors(validator);
		}

		/// <summary>
		/// A value counts as empty when it is null or its text is empty; DBNull and the empty
		/// default string both give empty text, while a single space does not.
		/// </summary>
		protected void DeleteRowIfEmpty(DataRow row)
		{
			bool isEmpty = true;
			for (int i = 0; i < row.ItemArray.Length; ++i)
			{
				object item = row.ItemArray[i];
				if (item != null && !string.IsNullOrEmpty(item.ToString()))
				{
					isEmpty = false;
				}
			}
			if (isEmpty)
			{
				_dataTable.Rows.Remove(row);
			}
		}

		/// <summary>
		/// Removes the rows emptied while KeepEmptyRows was set.
		/// </summary>
		public void DeleteEmptyRows()
		{
			// Walks from the end, so removing a row does not shift the rows still to be checked.
			for (int i = _dataTable.Rows.Count - 1; i >= 0; --i)
				DeleteRowIfEmpty(_dataTable.Rows[i]);
		}

		private void OnGridValueChanged(int rowIndex)
		{
			EventHandler<GridValueChangedArgs> handler = GridValuesChanged;
			if (handler != null)
				handler(this, new GridValueChangedArgs(null, rowIndex, false));
		}

		#endregion Helper Methods

		#region Events

		public event EventHandler<GridValueChangedArgs> GridValuesChanged;

		#endregion Events

		#region Properties

		public IColumnBuilder ColumnBuilder { get; set; }

		/// <summary>
		/// While set, a row emptied by an edit stays until DeleteEmptyRows.
		/// </summary>
		public bool KeepEmptyRows { get; set; }
		public ILocalizer Localizer { get; private set; }

		/// <summary>
		/// True when no live row holds a non-null value in the column. An empty string is not null,
		/// so a column counts as used once any live row keeps its empty default instead of DBNull.
		/// </summary>
		private bool IsEmptyOrErColumn(string name)
		{
			DataColumn column = _dataTable.Columns[name];
			for (int i = 0; i < _dataTable.Rows.Count; ++i)
			{
				if (_dataTable.Rows[i].RowState != DataRowState.Detached &&
				    _dataTable.Rows[i].RowState != DataRowState.Deleted &&
				    !_dataTable.Rows[i].IsNull(column))
				{
					return false;
				}
			}
			return true;
		}

		public IList<string> GetColumnList()
		{
			var list = new List<string>();
			foreach (DataColumn column in _dataTable.Columns)
			{
				if (!IsEmptyOrErColumn(column.ColumnName))
				{
					list.Add(column.ColumnName);
				}
			}

			return list;
		}

		public int GetErrorFreeRowsCount()
		{
			int count = 0;
			for (int i = 0; i < _dataTable.Rows.Count; ++i)
			{
				if (string.IsNullOrEmpty(_dataTable.Rows[i].RowError))
				{
					++count;
				}
			}
			return count;
		}

		/// <summary>
		/// The column defaults to an empty string. A column validator is created and added to the
		/// tree, with RequiredValidator when isRequired and DuplicateValidator when duplicates are
		/// barred. A name already in the table makes Columns.Add throw before any validator is
		/// made.
		/// </summary>
		public void AddColumn(string columnName, bool isRequired, bool allowDuplicates)
		{
			var newColumn = new DataColumn(columnName);
			newColumn.AllowDBNull = !isRequired;
			newColumn.DefaultValue = string.Empty;
			_dataTable.Columns.Add(newColumn);

			var cValidator = new ColumnValidator(_dataTable.Columns[columnName], Localizer);
			Validator.Add(cValidator);

			if (!newColumn.AllowDBNull)
			{
				cValidator.AddRule(new RequiredValidator());
			}

			if (!allowDuplicates)
			{
				cValidator.AddRule(new DuplicateValidator());
			}
		}

		public string SaveData(IParser parser)
		{
			if (parser == null)
			{
				throw new InvalidOperationException("Data parcer is absent for current model");
			}
			return parser.SaveToString(_dataTable);
		}

		public Dictionary<string, List<ValueFillter>> ValueFilters
		{
			get { return _valueFilters; }
		}

		internal bool IsRequiredColumn(string tag)
		{
			DataColumn column = _dataTable.Columns[tag];
			return column != null && column.AllowDBNull == false;
		}

		/// <summary>
		/// Each line of pasted text becomes a new row. Fields past the last column are dropped,
		/// empty fields become DBNull (a required column keeps its empty default), and the others
		/// pass through the column's filter first.
		/// </summary>
		public void AddContent(IParser parser, string content)
		{
			if (string.IsNullOrEmpty(content))
				return;
			string[] rows = parser.SplitRows(content.Trim());
			for (int i = 0; i < rows.Length; ++i)
			{
				DataRow newRow = _dataTable.NewRow();
				string[] rowParts = parser.ParseRow(rows[i]);
				for (int j = 0; j < rowParts.Length; ++j)
				{
					DataColumn dataColumn = null;
					try
					{
						// The int indexer throws IndexOutOfRangeException past the last column;
						// catching it leaves dataColumn null so the loop stops. With 3 columns, a
						// 5-field line keeps fields 0 to 2, and fields missing at the end keep the
						// empty default.
						dataColumn = _dataTable.Columns[j];
					}catch(IndexOutOfRangeException)
					{
					}
					if (dataColumn == null)
					{
						break;
					}

					if (!string.IsNullOrEmpty(rowParts[j]))
					{
						newRow[j] = FilterValue(rowParts[j], dataColumn.ColumnName);
					}
					else if (dataColumn.AllowDBNull)
						newRow[j] = DBNull.Value;
				}
				// Adding raises RowChanged with Add, which validates the table and, unless
				// KeepEmptyRows is set, removes a line whose fields were all empty.
				_dataTable.Rows.Add(newRow);
			}
		}

		/// <summary>
		/// Moves a row by copying its values into a new row, removing the source and inserting the
		/// copy. The target index applies after removal: with rows A B C D, moving 0 to 2 gives B C
		/// A D. The insert raises RowChanged, so an all-empty moved row is removed unless
		/// KeepEmptyRows is set.
		/// </summary>
		public void ChangeRow(int dragDropSourceIndex, int dragDropTargetIndex)
		{
			DataRow rowNew = _dataTable.NewRow();
			for (int i = 0; i < rowNew.ItemArray.Length; ++i)
			{
				rowNew[i] = _dataTable.Rows[dragDropSourceIndex][i];
			}
			_dataTable.Rows.RemoveAt(dragDropSourceIndex);
			_dataTable.Rows.InsertAt(rowNew, dragDropTargetIndex);
		}

		#endregion Properties

		#region Validation

		protected IElementValidator Validator
		{
			get; set;
		}

		/// <summary>
		/// Results are reset before the tree is rerun; any exception from either call is caught and
		/// not passed on.
		/// </summary>
		public void Validate()
		{
			try
			{
				Validator.Clear();
				Validator.Validate();
			}
			catch { }
		}

	    /// <summary>
	    /// rowIndex is one-based: SetError(1, 0, tag) targets table row 0. Missing row and cell
	    /// validators are created on demand, the cell validator taking the cell's value at this
	    /// moment as its target. The next change to that row drops the rule again.
	    /// </summary>
	    public void SetError(int rowIndex, int columnIndex, string errorTag)
	    {
	        IElementValidator rowValidator = Validator.Get(_dataTable.Rows[rowIndex-1]);
	        if( rowValidator == null )
	        {
	            rowValidator = new RowValidator(_dataTable.Rows[rowIndex-1], Localizer);
                Validator.Add(rowValidator);
	        }
            IElementValidator cellValidator = rowValidator.Get(columnIndex);
	        if (cellValidator == null)
	        {
                // A missing cell validator is added to the row validator.
                cellValidator = new CellValidator(_dataTable.Rows[rowIndex-1][columnIndex], columnIndex, Localizer);
                rowValidator.Add(cellValidator);
	        }
	        cellValidator.AddRule(new ExternalDummyValidator(errorTag));
	    }

	    public void SetError(int rowIndex, string errorTag)
	    {
	        IElementValidator rowValidator = Validator.Get(_dataTable.Rows[rowIndex-1]);
	        if (rowValidator == null)
	        {
	            rowValidator = new RowValidator(_dataTable.Rows[rowIndex-1], Localizer);
	            Validator.Add(rowValidator);
	        }
            rowValidator.AddRule(new ExternalDummyValidator(errorTag));
	    }

		public void ClearErrors()
		{
            Validator.Clear();
		}

		public bool IsValid
		{
			get
			{
				return Validator.IsValid;
			}
		}

		public int RowCount
		{
			get { return _dataTable.Rows.Count; }
		}

		public int ColumnCount
		{
			get { return _dataTable.Columns.Count; }
		}

		/// <summary>
		/// Reuses the column's validator from the tree, creating one when there is none, so rules
		/// from AddColumn and from here collect on one validator.
		/// </summary>
		public void AddValidationRule(string columnName, IValidationRule rule)
		{
			var cValidator = Validator.Get(_dataTable.Columns[columnName]);
			if (cValidator == null)
			{
				cValidator = new ColumnValidator(_dataTable.Columns[columnName], Localizer);
				Validator.Add(cValidator);
			}
			cValidator.AddRule(rule);
		}

		public void AddValueFilter(string tag, ValueFillter filterDelegate)
		{
			if (_valueFilters.ContainsKey(tag))
			{
				_valueFilters[tag].Add(filterDelegate);
				return;
			}
			_valueFilters.Add(tag, new List<ValueFillter>());
			_valueFilters[tag].Add(filterDelegate);
		}

		/// <summary>
		/// Empty values pass unchanged. Only the first non-null filter in the tag's list decides
		/// the result; later filters in that list do not run.
		/// </summary>
		public string FilterValue(string value, string columnTag)
		{
			if( string.IsNullOrEmpty(value))
				return value;
			if (ValueFilters.ContainsKey(columnTag))
			{
				List<ValueFillter> filters = ValueFilters[columnTag];
				foreach (ValueFillter filter in filters)
				{
					if (filter != null)
						return filter(value);
				}
			}
			return value;
		}

		#endregion  Validation
	}
}
