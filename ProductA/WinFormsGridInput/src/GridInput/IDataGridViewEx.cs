/*
 * Describes, as one interface, the public surface of a WinForms DataGridView along with the
 * Control, Component and MarshalByRefObject members it inherits, so callers can work with a grid
 * through this type. The members keep the names and signatures of those framework members, so an
 * implementing class derived from DataGridView can meet them largely through what it already
 * inherits. Grid methods come first, then grid properties, general control properties, the two
 * indexers and grid events, and finally the inherited control methods and events. The interface
 * holds no state or behavior of its own; the implementing object supplies both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

namespace GridInput
{
	/// <summary>
	/// Extends no other interface, so a variable of this type cannot be passed where Control,
	/// IComponent or IDisposable is expected without a cast, even though matching members exist.
	/// </summary>
	public interface IDataGridViewEx
	{
		//
		// Methods
		//
		DataGridViewAdvancedBorderStyle AdjustColumnHeaderBorderStyle(DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStyleInput, DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStylePlaceholder, bool isFirstDisplayedColumn, bool isLastVisibleColumn);
		/// <summary>
		/// Returns true only if every cell is selected; with includeInvisibleCells false, cells in
		/// hidden rows or columns are ignored.
		/// </summary>
		bool AreAllCellsSelected(bool includeInvisibleCells);
		/// <summary>
		/// The overloads without a mode measure all cells, header included; the overloads with a
		/// mode limit what is measured, so DisplayedCells looks only at rows on screen.
		/// </summary>
		void AutoResizeColumn(int columnIndex);
		void AutoResizeColumn(int columnIndex, DataGridViewAutoSizeColumnMode autoSizeColumnMode);
		/// <summary>
		/// With a columnIndex argument, only that column's header cell is measured instead of every
		/// header.
		/// </summary>
		void AutoResizeColumnHeadersHeight();
		void AutoResizeColumnHeadersHeight(int columnIndex);
		void AutoResizeColumns();
		void AutoResizeColumns(DataGridViewAutoSizeColumnsMode autoSizeColumnsMode);
		/// <summary>
		/// rowIndex must lie within Rows, otherwise the grid throws ArgumentOutOfRangeException.
		/// </summary>
		void AutoResizeRow(int rowIndex);
		void AutoResizeRow(int rowIndex, DataGridViewAutoSizeRowMode autoSizeRowMode);
		/// <summary>
		/// Only the AutoSize modes are valid here; passing EnableResizing or DisableResizing throws
		/// ArgumentException.
		/// </summary>
		void AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode rowHeadersWidthSizeMode);
		void AutoResizeRowHeadersWidth(int rowIndex, DataGridViewRowHeadersWidthSizeMode rowHeadersWidthSizeMode);
		void AutoResizeRows();
		void AutoResizeRows(DataGridViewAutoSizeRowsMode autoSizeRowsMode);
		/// <summary>
		/// Returns false when the current cell cannot enter edit mode, for example when there is no
		/// current cell or it is read-only; selectAll chooses whether the editor's text starts
		/// selected.
		/// </summary>
		bool BeginEdit(bool selectAll);
		/// <summary>
		/// Discards the pending edit and restores the cell's previous value.
		/// </summary>
		bool CancelEdit();
		void ClearSelection();
		/// <summary>
		/// Pushes the edited value into the cell while staying in edit mode; context is passed to
		/// DataError if the value cannot be parsed.
		/// </summary>
		bool CommitEdit(DataGridViewDataErrorContexts context);
		/// <summary>
		/// With three whole columns and a fourth half visible, true returns 4 and false returns 3;
		/// DisplayedRowCount counts rows the same way.
		/// </summary>
		int DisplayedColumnCount(bool includePartialColumns);
		int DisplayedRowCount(bool includePartialRow);
		/// <summary>
		/// Commits and leaves edit mode; returns false when the commit fails, for example when a
		/// CellValidating handler cancels.
		/// </summary>
		bool EndEdit();
		bool EndEdit(DataGridViewDataErrorContexts context);
		/// <summary>
		/// Counts cells whose state includes the filter, so passing
		/// DataGridViewElementStates.Selected gives the number of selected cells.
		/// </summary>
		int GetCellCount(DataGridViewElementStates includeFilter);
		/// <summary>
		/// cutOverflow true returns only the visible part of the cell, false its full bounds; a
		/// cell scrolled out of view gives Rectangle.Empty.
		/// </summary>
		Rectangle GetCellDisplayRectangle(int columnIndex, int rowIndex, bool cutOverflow);
		/// <summary>
		/// Builds text and HTML formats from the selection according to ClipboardCopyMode; returns
		/// null when there is nothing to copy.
		/// </summary>
		DataObject GetClipboardContent();
		Rectangle GetColumnDisplayRectangle(int columnIndex, bool cutOverflow);
		Rectangle GetRowDisplayRectangle(int rowIndex, bool cutOverflow);
		/// <summary>
		/// x and y are client coordinates; RowIndex and ColumnIndex in the result are -1 for the
		/// header row, the header column or empty space.
		/// </summary>
		DataGridView.HitTestInfo HitTest(int x, int y);
		/// <summary>
		/// Only repaints; it does not re-read the value, which is what UpdateCellValue is for.
		/// </summary>
		void InvalidateCell(DataGridViewCell dataGridViewCell);
		void InvalidateCell(int columnIndex, int rowIndex);
		void InvalidateColumn(int columnIndex);
		void InvalidateRow(int rowIndex);
		/// <summary>
		/// A custom editing control calls this with true on its first change so the grid knows a
		/// commit is pending; raises CurrentCellDirtyStateChanged.
		/// </summary>
		void NotifyCurrentCellDirty(bool dirty);
		/// <summary>
		/// Reloads the cell's value into the editing control, dropping what the user typed.
		/// </summary>
		bool RefreshEdit();
		void ResetText();
		void SelectAll();
		/// <summary>
		/// The column must belong to this grid.
		/// </summary>
		void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction);
		/// <summary>
		/// Works only on unbound rows; the comparer receives DataGridViewRow objects, not cell
		/// values.
		/// </summary>
		void Sort(IComparer comparer);
		/// <summary>
		/// Makes the grid ask again for the cell's error text, raising CellErrorTextNeeded when
		/// DataSource is set or VirtualMode is on.
		/// </summary>
		void UpdateCellErrorText(int columnIndex, int rowIndex);
		/// <summary>
		/// Re-reads the cell's value and repaints it; in virtual mode this raises CellValueNeeded.
		/// </summary>
		void UpdateCellValue(int columnIndex, int rowIndex);
		void UpdateRowErrorText(int rowIndex);
		/// <summary>
		/// Both ends are included, so start 2 and end 4 refresh three rows; end below start throws.
		/// </summary>
		void UpdateRowErrorText(int rowIndexStart, int rowIndexEnd);
		/// <summary>
		/// With updateToEnd true, every row after rowIndex is refreshed too; row heights come from
		/// RowHeightInfoNeeded.
		/// </summary>
		void UpdateRowHeightInfo(int rowIndex, bool updateToEnd);
        /// <summary>
        /// The border style properties are get-only, but the returned objects are mutable, so sides
        /// such as Left or Top can still be set through them.
        /// </summary>
        DataGridViewAdvancedBorderStyle AdjustedTopLeftHeaderBorderStyle { get; }
		DataGridViewAdvancedBorderStyle AdvancedCellBorderStyle { get; }
		DataGridViewAdvancedBorderStyle AdvancedColumnHeadersBorderStyle { get; }
		DataGridViewAdvancedBorderStyle AdvancedRowHeadersBorderStyle { get; }
		/// <summary>
		/// When true, a placeholder new row sits at the end and is counted by RowCount and
		/// addressed by NewRowIndex.
		/// </summary>
		bool AllowUserToAddRows { get; set; }
		bool AllowUserToDeleteRows { get; set; }
		bool AllowUserToOrderColumns { get; set; }
		bool AllowUserToResizeColumns { get; set; }
		bool AllowUserToResizeRows { get; set; }
		/// <summary>
		/// Applied on top of RowsDefaultCellStyle to rows with odd indexes, that is 1, 3, 5 and so
		/// on.
		/// </summary>
		DataGridViewCellStyle AlternatingRowsDefaultCellStyle { get; set; }
		/// <summary>
		/// When true, setting DataSource creates one column for each bindable property of the
		/// source.
		/// </summary>
		bool AutoGenerateColumns { get; set; }
		bool AutoSize { get; set; }
		DataGridViewAutoSizeColumnsMode AutoSizeColumnsMode { get; set; }
		DataGridViewAutoSizeRowsMode AutoSizeRowsMode { get; set; }
		Color BackColor { get; set; }
		Color BackgroundColor { get; set; }
		Image BackgroundImage { get; set; }
		ImageLayout BackgroundImageLayout { get; set; }
		BorderStyle BorderStyle { get; set; }
		DataGridViewCellBorderStyle CellBorderStyle { get; set; }
		DataGridViewClipboardCopyMode ClipboardCopyMode { get; set; }
		/// <summary>
		/// Setting a smaller value removes columns from the end, so going from 5 to 3 drops the
		/// last two; not allowed while DataSource is set.
		/// </summary>
		int ColumnCount { get; set; }
		DataGridViewHeaderBorderStyle ColumnHeadersBorderStyle { get; set; }
		DataGridViewCellStyle ColumnHeadersDefaultCellStyle { get; set; }
		/// <summary>
		/// Ignored while ColumnHeadersHeightSizeMode is AutoSize, which computes the height itself.
		/// </summary>
		int ColumnHeadersHeight { get; set; }
		DataGridViewColumnHeadersHeightSizeMode ColumnHeadersHeightSizeMode { get; set; }
		bool ColumnHeadersVisible { get; set; }
		DataGridViewColumnCollection Columns { get; }
		/// <summary>
		/// The cell must be visible or InvalidOperationException is thrown; setting null clears the
		/// current cell, and setting a cell scrolls it into view.
		/// </summary>
		DataGridViewCell CurrentCell { get; set; }
		/// <summary>
		/// X is the column index and Y the row index; both are -1 when there is no current cell.
		/// </summary>
		Point CurrentCellAddress { get; }
		DataGridViewRow CurrentRow { get; }
		/// <summary>
		/// Picks the list inside DataSource to bind, such as a table name within a DataSet.
		/// </summary>
		string DataMember { get; set; }
		object DataSource { get; set; }
		DataGridViewCellStyle DefaultCellStyle { get; set; }
		Rectangle DisplayRectangle { get; }
		DataGridViewEditMode EditMode { get; set; }
		/// <summary>
		/// Null unless the current cell is in edit mode.
		/// </summary>
		Control EditingControl { get; }
		Panel EditingPanel { get; }
		bool EnableHeadersVisualStyles { get; set; }
		DataGridViewCell FirstDisplayedCell { get; set; }
		/// <summary>
		/// Number of pixels of the first scrolling column hidden past the left edge.
		/// </summary>
		int FirstDisplayedScrollingColumnHiddenWidth { get; }
		int FirstDisplayedScrollingColumnIndex { get; set; }
		int FirstDisplayedScrollingRowIndex { get; set; }
		Color ForeColor { get; set; }
		Font Font { get; set; }
		Color GridColor { get; set; }
		int HorizontalScrollingOffset { get; set; }
		/// <summary>
		/// True once the current cell's value has changed but has not been committed.
		/// </summary>
		bool IsCurrentCellDirty { get; }
		bool IsCurrentCellInEditMode { get; }
		/// <summary>
		/// In virtual mode this value is obtained through the RowDirtyStateNeeded event.
		/// </summary>
		bool IsCurrentRowDirty { get; }
		bool MultiSelect { get; set; }
		/// <summary>
		/// With four data rows plus the placeholder row, NewRowIndex is 4 and RowCount is 5; it is
		/// -1 when AllowUserToAddRows is false.
		/// </summary>
		int NewRowIndex { get; }
		Padding Padding { get; set; }
		bool ReadOnly { get; set; }
		/// <summary>
		/// Settable only for unbound rows, not while DataSource is set.
		/// </summary>
		int RowCount { get; set; }
		DataGridViewHeaderBorderStyle RowHeadersBorderStyle { get; set; }
		DataGridViewCellStyle RowHeadersDefaultCellStyle { get; set; }
		bool RowHeadersVisible { get; set; }
		int RowHeadersWidth { get; set; }
		DataGridViewRowHeadersWidthSizeMode RowHeadersWidthSizeMode { get; set; }
		DataGridViewRowCollection Rows { get; }
		DataGridViewCellStyle RowsDefaultCellStyle { get; set; }
		/// <summary>
		/// Template copied for each new row, giving its height, style and header.
		/// </summary>
		DataGridViewRow RowTemplate { get; set; }
		ScrollBars ScrollBars { get; set; }
		DataGridViewSelectedCellCollection SelectedCells { get; }
		DataGridViewSelectedColumnCollection SelectedColumns { get; }
		DataGridViewSelectedRowCollection SelectedRows { get; }
		/// <summary>
		/// FullColumnSelect and ColumnHeaderSelect throw if any column's SortMode is Automatic.
		/// </summary>
		DataGridViewSelectionMode SelectionMode { get; set; }
		bool ShowCellErrors { get; set; }
		bool ShowCellToolTips { get; set; }
		bool ShowEditingIcon { get; set; }
		bool ShowRowErrors { get; set; }
		DataGridViewColumn SortedColumn { get; }
		/// <summary>
		/// SortedColumn is null and SortOrder is None while the rows are unsorted.
		/// </summary>
		SortOrder SortOrder { get; }
		/// <summary>
		/// False makes Tab move between cells; true sends Tab to the next control on the form.
		/// </summary>
		bool StandardTab { get; set; }
		string Text { get; set; }
		DataGridViewHeaderCell TopLeftHeaderCell { get; set; }
		Cursor UserSetCursor { get; }
		/// <summary>
		/// Read-only, unlike HorizontalScrollingOffset, which can be set.
		/// </summary>
		int VerticalScrollingOffset { get; }
		/// <summary>
		/// When true, unbound values are supplied through CellValueNeeded and stored through
		/// CellValuePushed.
		/// </summary>
		bool VirtualMode { get; set; }
        string AccessibleDefaultActionDescription { get; set; }
        string AccessibleDescription { get; set; }
        string AccessibleName { get; set; }
        System.Windows.Forms.AccessibleRole AccessibleRole { get; set; }
        bool AllowDrop { get; set; }
        System.Windows.Forms.AnchorStyles Anchor { get; set; }
        System.Drawing.Point AutoScrollOffset { get; set; }
        System.Windows.Forms.Layout.LayoutEngine LayoutEngine { get; }
        System.Windows.Forms.BindingContext BindingContext { get; set; }
        /// <summary>
        /// Bottom is Top plus Height, so Top 10 with Height 20 gives 30; Right is Left plus Width.
        /// </summary>
        int Bottom { get; }
        System.Drawing.Rectangle Bounds { get; set; }
        /// <summary>
        /// True only when the control and its parents are visible and enabled and a handle exists.
        /// </summary>
        bool CanFocus { get; }
        bool CanSelect { get; }
        bool Capture { get; set; }
        bool CausesValidation { get; set; }
        System.Drawing.Rectangle ClientRectangle { get; }
        System.Drawing.Size ClientSize { get; set; }
        /// <summary>
        /// CompanyName, ProductName and ProductVersion come from attributes of the assembly that
        /// holds the control.
        /// </summary>
        string CompanyName { get; }
        bool ContainsFocus { get; }
        System.Windows.Forms.ContextMenu ContextMenu { get; set; }
        System.Windows.Forms.ContextMenuStrip ContextMenuStrip { get; set; }
        System.Windows.Forms.Control.ControlCollection Controls { get; }
        bool Created { get; }
        System.Windows.Forms.Cursor Cursor { get; set; }
        System.Windows.Forms.ControlBindingsCollection DataBindings { get; }
        bool IsDisposed { get; }
        bool Disposing { get; }
        System.Windows.Forms.DockStyle Dock { get; set; }
        bool Enabled { get; set; }
        bool Focused { get; }
        /// <summary>
        /// Reading Handle creates the window handle if it does not exist yet, so read it on the UI
        /// thread.
        /// </summary>
        System.IntPtr Handle { get; }
        bool HasChildren { get; }
        int Height { get; set; }
        bool IsHandleCreated { get; }
        /// <summary>
        /// True when the caller is on a thread other than the one that created the handle, in which
        /// case Invoke or BeginInvoke must be used.
        /// </summary>
        bool InvokeRequired { get; }
        bool IsAccessible { get; set; }
        bool IsMirrored { get; }
        int Left { get; set; }
        System.Drawing.Point Location { get; set; }
        System.Windows.Forms.Padding Margin { get; set; }
        System.Drawing.Size MaximumSize { get; set; }
        System.Drawing.Size MinimumSize { get; set; }
        string Name { get; set; }
        System.Windows.Forms.Control Parent { get; set; }
        string ProductName { get; }
        string ProductVersion { get; }
        bool RecreatingHandle { get; }
        System.Drawing.Region Region { get; set; }
        int Right { get; }
        System.Windows.Forms.RightToLeft RightToLeft { get; set; }
        System.ComponentModel.ISite Site { get; set; }
        System.Drawing.Size Size { get; set; }
        int TabIndex { get; set; }
        bool TabStop { get; set; }
        object Tag { get; set; }
        int Top { get; set; }
        System.Windows.Forms.Control TopLevelControl { get; }
        bool UseWaitCursor { get; set; }
        bool Visible { get; set; }
        int Width { get; set; }
        System.Windows.Forms.IWindowTarget WindowTarget { get; set; }
        System.Drawing.Size PreferredSize { get; }
        System.Windows.Forms.ImeMode ImeMode { get; set; }
        System.ComponentModel.IContainer Container { get; }
        /// <summary>
        /// The column index comes first, so this[2, 0] is the third column of the first row.
        /// </summary>
        DataGridViewCell this[int columnIndex, int rowIndex] { get; set; }
        /// <summary>
        /// Looks up the column by its Name.
        /// </summary>
        DataGridViewCell this[string columnName, int rowIndex] { get; set; }
        event EventHandler AllowUserToAddRowsChanged;
		event EventHandler AllowUserToDeleteRowsChanged;
		event EventHandler AllowUserToOrderColumnsChanged;
		event EventHandler AllowUserToResizeColumnsChanged;
		event EventHandler AllowUserToResizeRowsChanged;
		event EventHandler AlternatingRowsDefaultCellStyleChanged;
		event EventHandler AutoGenerateColumnsChanged;
		event DataGridViewAutoSizeColumnsModeEventHandler AutoSizeColumnsModeChanged;
		event DataGridViewAutoSizeModeEventHandler AutoSizeRowsModeChanged;
		event EventHandler BackColorChanged;
		event EventHandler BackgroundColorChanged;
		event EventHandler BackgroundImageChanged;
		event EventHandler BackgroundImageLayoutChanged;
		event EventHandler BorderStyleChanged;
		event EventHandler CellBorderStyleChanged;
		event EventHandler ColumnHeadersBorderStyleChanged;
		event EventHandler ColumnHeadersDefaultCellStyleChanged;
		event EventHandler ColumnHeadersHeightChanged;
		event DataGridViewAutoSizeModeEventHandler ColumnHeadersHeightSizeModeChanged;
		event EventHandler DataMemberChanged;
		event EventHandler DataSourceChanged;
		event EventHandler DefaultCellStyleChanged;
		event EventHandler EditModeChanged;
		event EventHandler ForeColorChanged;
		event EventHandler FontChanged;
		event EventHandler GridColorChanged;
		event EventHandler MultiSelectChanged;
		event EventHandler PaddingChanged;
		event EventHandler ReadOnlyChanged;
		event EventHandler RowHeadersBorderStyleChanged;
		event EventHandler RowHeadersDefaultCellStyleChanged;
		event EventHandler RowHeadersWidthChanged;
		event DataGridViewAutoSizeModeEventHandler RowHeadersWidthSizeModeChanged;
		event EventHandler RowsDefaultCellStyleChanged;
		event EventHandler TextChanged;
		event DataGridViewAutoSizeColumnModeEventHandler AutoSizeColumnModeChanged;
        /// <summary>
        /// Raised in virtual mode when the user cancels editing a row; the handler answers through
        /// the event's Response.
        /// </summary>
        event QuestionEventHandler CancelRowEdit;
		/// <summary>
		/// Setting Cancel in a handler stops the cell from entering edit mode.
		/// </summary>
		event DataGridViewCellCancelEventHandler CellBeginEdit;
		event DataGridViewCellEventHandler CellClick;
		event DataGridViewCellEventHandler CellContentClick;
		event DataGridViewCellEventHandler CellContentDoubleClick;
		event DataGridViewCellEventHandler CellContextMenuStripChanged;
		/// <summary>
		/// Raised only when DataSource is set or VirtualMode is on.
		/// </summary>
		event DataGridViewCellContextMenuStripNeededEventHandler CellContextMenuStripNeeded;
		event DataGridViewCellEventHandler CellDoubleClick;
		event DataGridViewCellEventHandler CellEndEdit;
		event DataGridViewCellEventHandler CellEnter;
		event DataGridViewCellEventHandler CellErrorTextChanged;
		event DataGridViewCellErrorTextNeededEventHandler CellErrorTextNeeded;
		/// <summary>
		/// A handler sets Value to the display form and FormattingApplied to true to skip the
		/// default formatting.
		/// </summary>
		event DataGridViewCellFormattingEventHandler CellFormatting;
		event DataGridViewCellEventHandler CellLeave;
		event DataGridViewCellMouseEventHandler CellMouseClick;
		event DataGridViewCellMouseEventHandler CellMouseDoubleClick;
		event DataGridViewCellMouseEventHandler CellMouseDown;
		event DataGridViewCellEventHandler CellMouseEnter;
		event DataGridViewCellEventHandler CellMouseLeave;
		event DataGridViewCellMouseEventHandler CellMouseMove;
		event DataGridViewCellMouseEventHandler CellMouseUp;
		event DataGridViewCellPaintingEventHandler CellPainting;
		/// <summary>
		/// The reverse of CellFormatting: a handler sets Value and ParsingApplied to convert user
		/// text.
		/// </summary>
		event DataGridViewCellParsingEventHandler CellParsing;
		event DataGridViewCellStateChangedEventHandler CellStateChanged;
		event DataGridViewCellEventHandler CellStyleChanged;
		event DataGridViewCellStyleContentChangedEventHandler CellStyleContentChanged;
		event DataGridViewCellEventHandler CellToolTipTextChanged;
		event DataGridViewCellToolTipTextNeededEventHandler CellToolTipTextNeeded;
		event DataGridViewCellEventHandler CellValidated;
		/// <summary>
		/// Setting Cancel keeps focus in the cell and blocks the commit.
		/// </summary>
		event DataGridViewCellValidatingEventHandler CellValidating;
		event DataGridViewCellEventHandler CellValueChanged;
		/// <summary>
		/// Raised only in virtual mode, for cells not bound to a data source.
		/// </summary>
		event DataGridViewCellValueEventHandler CellValueNeeded;
		event DataGridViewCellValueEventHandler CellValuePushed;
		event DataGridViewColumnEventHandler ColumnAdded;
		event DataGridViewColumnEventHandler ColumnContextMenuStripChanged;
		event DataGridViewColumnEventHandler ColumnDataPropertyNameChanged;
		event DataGridViewColumnEventHandler ColumnDefaultCellStyleChanged;
		event DataGridViewColumnEventHandler ColumnDisplayIndexChanged;
		event DataGridViewColumnDividerDoubleClickEventHandler ColumnDividerDoubleClick;
		event DataGridViewColumnEventHandler ColumnDividerWidthChanged;
		event DataGridViewCellMouseEventHandler ColumnHeaderMouseClick;
		event DataGridViewCellMouseEventHandler ColumnHeaderMouseDoubleClick;
		event DataGridViewColumnEventHandler ColumnHeaderCellChanged;
		event DataGridViewColumnEventHandler ColumnMinimumWidthChanged;
		event DataGridViewColumnEventHandler ColumnNameChanged;
		event DataGridViewColumnEventHandler ColumnRemoved;
		event DataGridViewColumnEventHandler ColumnSortModeChanged;
		event DataGridViewColumnStateChangedEventHandler ColumnStateChanged;
		event DataGridViewColumnEventHandler ColumnToolTipTextChanged;
		event DataGridViewColumnEventHandler ColumnWidthChanged;
		event EventHandler CurrentCellChanged;
		event EventHandler CurrentCellDirtyStateChanged;
		event DataGridViewBindingCompleteEventHandler DataBindingComplete;
		/// <summary>
		/// Raised when a value cannot be parsed, formatted or committed; with no handler the grid
		/// shows its own error dialog.
		/// </summary>
		event DataGridViewDataErrorEventHandler DataError;
		/// <summary>
		/// Lets a handler fill default values into the new row when the user starts editing it.
		/// </summary>
		event DataGridViewRowEventHandler DefaultValuesNeeded;
		event DataGridViewEditingControlShowingEventHandler EditingControlShowing;
		event DataGridViewRowEventHandler NewRowNeeded;
		event DataGridViewRowEventHandler RowContextMenuStripChanged;
		event DataGridViewRowContextMenuStripNeededEventHandler RowContextMenuStripNeeded;
		event DataGridViewRowEventHandler RowDefaultCellStyleChanged;
		/// <summary>
		/// Raised in virtual mode so the handler can report whether the current row has uncommitted
		/// changes.
		/// </summary>
		event QuestionEventHandler RowDirtyStateNeeded;
		event DataGridViewRowDividerDoubleClickEventHandler RowDividerDoubleClick;
		event DataGridViewRowEventHandler RowDividerHeightChanged;
		event DataGridViewCellEventHandler RowEnter;
		event DataGridViewRowEventHandler RowErrorTextChanged;
		event DataGridViewRowErrorTextNeededEventHandler RowErrorTextNeeded;
		event DataGridViewCellMouseEventHandler RowHeaderMouseClick;
		event DataGridViewCellMouseEventHandler RowHeaderMouseDoubleClick;
		event DataGridViewRowEventHandler RowHeaderCellChanged;
		event DataGridViewRowEventHandler RowHeightChanged;
		/// <summary>
		/// RowHeightInfoNeeded and RowHeightInfoPushed let row heights be stored outside the grid.
		/// </summary>
		event DataGridViewRowHeightInfoNeededEventHandler RowHeightInfoNeeded;
		event DataGridViewRowHeightInfoPushedEventHandler RowHeightInfoPushed;
		event DataGridViewCellEventHandler RowLeave;
		event DataGridViewRowEventHandler RowMinimumHeightChanged;
		event DataGridViewRowPostPaintEventHandler RowPostPaint;
		event DataGridViewRowPrePaintEventHandler RowPrePaint;
		event DataGridViewRowsAddedEventHandler RowsAdded;
		event DataGridViewRowsRemovedEventHandler RowsRemoved;
		event DataGridViewRowStateChangedEventHandler RowStateChanged;
		/// <summary>
		/// Raised when a shared row becomes unshared; frequent firing means rows are no longer
		/// sharing memory.
		/// </summary>
		event DataGridViewRowEventHandler RowUnshared;
		event DataGridViewCellEventHandler RowValidated;
		event DataGridViewCellCancelEventHandler RowValidating;
		event ScrollEventHandler Scroll;
		event EventHandler SelectionChanged;
		/// <summary>
		/// Raised only when sorting unbound rows by a column; the handler sets SortResult and
		/// Handled.
		/// </summary>
		event DataGridViewSortCompareEventHandler SortCompare;
		event EventHandler Sorted;
		event EventHandler StyleChanged;
		event DataGridViewRowEventHandler UserAddedRow;
		event DataGridViewRowEventHandler UserDeletedRow;
		/// <summary>
		/// Setting Cancel keeps the row the user tried to delete.
		/// </summary>
		event DataGridViewRowCancelEventHandler UserDeletingRow;
        void ResetBindings();
        System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize);
        /// <summary>
        /// Each BeginInvoke can be paired with EndInvoke to get the result or rethrow the
        /// delegate's exception.
        /// </summary>
        IAsyncResult BeginInvoke(Delegate method);
        IAsyncResult BeginInvoke(Delegate method, params object[] args);
        void BringToFront();
        bool Contains(System.Windows.Forms.Control ctl);
        /// <summary>
        /// The returned Graphics must be disposed by the caller.
        /// </summary>
        System.Drawing.Graphics CreateGraphics();
        void CreateControl();
        System.Windows.Forms.DragDropEffects DoDragDrop(object data, System.Windows.Forms.DragDropEffects allowedEffects);
        void DrawToBitmap(System.Drawing.Bitmap bitmap, System.Drawing.Rectangle targetBounds);
        object EndInvoke(IAsyncResult asyncResult);
        System.Windows.Forms.Form FindForm();
        bool Focus();
        System.Windows.Forms.Control GetChildAtPoint(System.Drawing.Point pt, System.Windows.Forms.GetChildAtPointSkip skipValue);
        System.Windows.Forms.Control GetChildAtPoint(System.Drawing.Point pt);
        System.Windows.Forms.IContainerControl GetContainerControl();
        System.Windows.Forms.Control GetNextControl(System.Windows.Forms.Control ctl, bool forward);
        void Hide();
        void Invalidate(System.Drawing.Region region);
        void Invalidate(System.Drawing.Region region, bool invalidateChildren);
        void Invalidate();
        void Invalidate(bool invalidateChildren);
        void Invalidate(System.Drawing.Rectangle rc);
        void Invalidate(System.Drawing.Rectangle rc, bool invalidateChildren);
        /// <summary>
        /// Blocks the calling thread until the delegate has run on the control's thread.
        /// </summary>
        object Invoke(Delegate method);
        object Invoke(Delegate method, params object[] args);
        void PerformLayout();
        void PerformLayout(System.Windows.Forms.Control affectedControl, string affectedProperty);
        System.Drawing.Point PointToClient(System.Drawing.Point p);
        System.Drawing.Point PointToScreen(System.Drawing.Point p);
        bool PreProcessMessage(ref System.Windows.Forms.Message msg);
        System.Windows.Forms.PreProcessControlState PreProcessControlMessage(ref System.Windows.Forms.Message msg);
        void ResetBackColor();
        void ResetCursor();
        void ResetFont();
        void ResetForeColor();
        void ResetRightToLeft();
        System.Drawing.Rectangle RectangleToClient(System.Drawing.Rectangle r);
        System.Drawing.Rectangle RectangleToScreen(System.Drawing.Rectangle r);
        void Refresh();
        /// <summary>
        /// Each SuspendLayout call needs a matching ResumeLayout; passing false defers any pending
        /// layout.
        /// </summary>
        void ResumeLayout();
        void ResumeLayout(bool performLayout);
        void Scale(float ratio);
        void Scale(float dx, float dy);
        void Scale(System.Drawing.SizeF factor);
        void Select();
        bool SelectNextControl(System.Windows.Forms.Control ctl, bool forward, bool tabStopOnly, bool nested, bool wrap);
        void SendToBack();
        void SetBounds(int x, int y, int width, int height);
        void SetBounds(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified);
        void Show();
        void SuspendLayout();
        /// <summary>
        /// Paints any invalidated area at once, whereas Invalidate only queues a repaint; Refresh
        /// does both for the control and its children.
        /// </summary>
        void Update();
        void ResetImeMode();
        event EventHandler AutoSizeChanged;
        event EventHandler BindingContextChanged;
        event EventHandler CausesValidationChanged;
        event EventHandler ClientSizeChanged;
        event EventHandler ContextMenuChanged;
        event EventHandler ContextMenuStripChanged;
        event EventHandler CursorChanged;
        event EventHandler DockChanged;
        event EventHandler EnabledChanged;
        event EventHandler LocationChanged;
        event EventHandler MarginChanged;
        event EventHandler RegionChanged;
        event EventHandler RightToLeftChanged;
        event EventHandler SizeChanged;
        event EventHandler TabIndexChanged;
        event EventHandler TabStopChanged;
        event EventHandler VisibleChanged;
        event System.EventHandler Click;
        event System.Windows.Forms.ControlEventHandler ControlAdded;
        event System.Windows.Forms.ControlEventHandler ControlRemoved;
        event System.Windows.Forms.DragEventHandler DragDrop;
        event System.Windows.Forms.DragEventHandler DragEnter;
        event System.Windows.Forms.DragEventHandler DragOver;
        event System.EventHandler DragLeave;
        event System.Windows.Forms.GiveFeedbackEventHandler GiveFeedback;
        event System.EventHandler HandleCreated;
        event System.EventHandler HandleDestroyed;
        event System.Windows.Forms.HelpEventHandler HelpRequested;
        event System.Windows.Forms.InvalidateEventHandler Invalidated;
        event System.Windows.Forms.PaintEventHandler Paint;
        event System.Windows.Forms.QueryContinueDragEventHandler QueryContinueDrag;
        event System.Windows.Forms.QueryAccessibilityHelpEventHandler QueryAccessibilityHelp;
        event System.EventHandler DoubleClick;
        event System.EventHandler Enter;
        event System.EventHandler GotFocus;
        event System.Windows.Forms.KeyEventHandler KeyDown;
        event System.Windows.Forms.KeyPressEventHandler KeyPress;
        event System.Windows.Forms.KeyEventHandler KeyUp;
        event System.Windows.Forms.LayoutEventHandler Layout;
        event System.EventHandler Leave;
        event System.EventHandler LostFocus;
        event System.Windows.Forms.MouseEventHandler MouseClick;
        event System.Windows.Forms.MouseEventHandler MouseDoubleClick;
        event System.EventHandler MouseCaptureChanged;
        event System.Windows.Forms.MouseEventHandler MouseDown;
        event System.EventHandler MouseEnter;
        event System.EventHandler MouseLeave;
        event System.EventHandler MouseHover;
        event System.Windows.Forms.MouseEventHandler MouseMove;
        event System.Windows.Forms.MouseEventHandler MouseUp;
        event System.Windows.Forms.MouseEventHandler MouseWheel;
        event System.EventHandler Move;
        event System.Windows.Forms.PreviewKeyDownEventHandler PreviewKeyDown;
        event System.EventHandler Resize;
        event System.Windows.Forms.UICuesEventHandler ChangeUICues;
        event System.EventHandler SystemColorsChanged;
        /// <summary>
        /// Setting Cancel in a handler keeps focus on the control.
        /// </summary>
        event System.ComponentModel.CancelEventHandler Validating;
        event System.EventHandler Validated;
        event System.EventHandler ParentChanged;
        event System.EventHandler ImeModeChanged;
        /// <summary>
        /// Declared here without extending IDisposable, so a using statement needs a variable whose
        /// type implements IDisposable.
        /// </summary>
        void Dispose();
        string ToString();
        event System.EventHandler Disposed;
        /// <summary>
        /// These members come from MarshalByRefObject and concern remoting lifetime, not the grid.
        /// </summary>
        object GetLifetimeService();
        object InitializeLifetimeService();
        System.Runtime.Remoting.ObjRef CreateObjRef(System.Type requestedType);
	}
}
