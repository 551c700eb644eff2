/*
 * Extends the WinForms DataGridView with three behaviours and exposes the inherited surface
 * through IDataGridViewEx. The constructor turns off themed headers so that OnEnabledChanged can
 * grey header and cell text by writing ForeColor on the two default cell styles. OnRowPrePaint
 * removes the selection and focus parts from each row's painting whenever the grid is disabled or
 * lacks focus. ProcessDataGridViewKey turns Enter on a resting cell into F2, and hands Enter on an
 * editing cell to ProcessDialogKey, which makes it a Tab step through ProcessTabKey. The class
 * holds no fields, and every other member forwards to the inherited one.
 */
namespace GridInput
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;

	/// <summary>
	/// A DataGridView that greys out when disabled, hides selection and focus marks without focus,
	/// and remaps Enter and Escape. IDataGridViewEx is implemented explicitly, so those members are
	/// reachable only through an interface reference. Each one forwards to the inherited member of
	/// the same name, so behaviour, exceptions and events are the base control's.
	/// </summary>
	public class DataGridViewEx: DataGridView, IDataGridViewEx
	{
		/// <summary>
		/// Nothing else is set up here, so the header and cell text colours stay at the base
		/// defaults until Enabled first changes. A grid that is never disabled never has its
		/// ForeColor written by this class.
		/// </summary>
		public DataGridViewEx()
		{
			// With header visual styles on, the theme paints the headers and ignores their cell
			// styles. The grey header text set in OnEnabledChanged would then not show.
			EnableHeadersVisualStyles = false;
		}

		#region Overriden controls methods

		/// <summary>
		/// Greys the column header and cell text while disabled and restores the system text colour
		/// when enabled again.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// The base raises EnabledChanged first, so its handlers still see the old text colour.
			base.OnEnabledChanged(e);

			// Enabled reads false while any parent is disabled, and WinForms passes a parent's
			// enabled change down to its children. Disabling a containing panel or form therefore
			// also reaches this branch and greys the grid.
			if (!Enabled)
			{
                // Only these two styles are changed. Cells whose column, row, RowsDefaultCellStyle
                // or own style sets a ForeColor keep that colour, because those styles override
                // DefaultCellStyle.
                this.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.GrayText;
                // SystemColors values are named system colours, so the shade drawn follows the
                // current Windows colour settings rather than a fixed value chosen here.
                this.DefaultCellStyle.ForeColor = SystemColors.GrayText;
			}
			else
			{
                // Enabling always writes ControlText, so a ForeColor set on these two styles
                // before disabling is not restored.
                this.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.ControlText;
                this.DefaultCellStyle.ForeColor = SystemColors.ControlText;
			}
		}

		/// <summary>
		/// Hides the selection highlight and the focus rectangle on every row while the grid is
		/// disabled, or when neither the grid nor any child has focus. ContainsFocus also counts
		/// the editing control, so the marks stay visible while a cell is being edited.
		/// </summary>
		protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
		{
			// Cases: enabled with focus inside the grid keeps every part. Enabled with focus on
			// another control, or disabled, clears both parts. A grid placed in a dialog therefore
			// shows no highlight until the user clicks or tabs into it.
			if ((!Enabled) || (!ContainsFocus))
			{
				// Parts are removed before calling the base, which raises RowPrePaint. Handlers
				// therefore receive the reduced set and can add parts back.
				e.PaintParts &= ~DataGridViewPaintParts.SelectionBackground;
				// Clearing with &= and the complement touches only that flag. Starting from All,
				// the row is left with exactly Background, Border, ContentBackground,
				// ContentForeground and ErrorIcon.
				e.PaintParts &= ~DataGridViewPaintParts.Focus;
			}

			// Once this returns, the grid paints the row with whatever parts remain in
			// e.PaintParts. The choice made above therefore holds for every cell of the row unless
			// a handler changes it.
			base.OnRowPrePaint(e);
		}

		/// <summary>
		/// Key handling that runs before the base grid's own. Enter outside edit mode starts
		/// editing instead of moving down, Enter inside edit mode moves on like Tab, and Escape
		/// cancels the edit. With no current cell every key goes straight to the base handling at
		/// the end.
		/// </summary>
		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			// Example: a grid with no rows has no current cell, so Enter passes through here
			// untouched. ProcessDialogKey treats that same situation as a Tab step, so which of
			// the two receives the key decides the outcome.
			if (CurrentCell != null)
			{
				// Escape only counts while the cell is editing. There is no return in this block,
				// so the same key still reaches the base handling at the end of the method.
				if ((e.KeyCode == Keys.Escape) && CurrentCell.IsInEditMode)
				{
					// The bool that CancelEdit returns is not checked. The Selected assignment and
					// the fall-through to the base happen whether or not the cancel went through.
					CancelEdit();
					// Marks the cell as selected again once its edited value has been dropped; the
					// current cell itself does not change.
					CurrentCell.Selected = true;
				}

				// KeyCode has the modifiers stripped, so Shift+Enter and Ctrl+Enter also take this
				// branch.
				if (e.KeyCode == Keys.Return)
				{
					// Trace: the current cell sits in row 2 and is not editing. Enter reaches
					// here, the base receives F2, and the cell in row 2 begins editing while the
					// current cell stays in row 2. Without this swap the base would move the
					// current cell down to row 3.
					if (!CurrentCell.IsInEditMode)
					{
						// The base grid is handed F2 rather than Enter, so the cell enters edit
						// mode instead of the selection moving to the next row. The new event args
						// carry no modifiers, so any Shift or Ctrl held with Enter is dropped
						// here. The result is kept before the follow-up call so the return value
						// reports only whether the base grid handled F2.
						bool result = base.ProcessDataGridViewKey(new KeyEventArgs(Keys.F2));

                        // EditingControl is null when no edit began, for example when a
                        // CellBeginEdit handler cancelled it. The cast also gives null for any
                        // editing control that is not a TemplateControl. Either way the extra call
                        // is skipped.
                        TemplateControl control = EditingControl as TemplateControl;

                        if (control != null)
                        {
                            // Runs only once an edit has begun and the editing control exists.
                            // What it does belongs to TemplateControl, and it does not change the
                            // result returned below.
                            control.OnAltDown();
                        }

						// True tells the caller the key was consumed, so once F2 was handled the
						// original Enter goes no further.
						return result;
					}
                    else
                    {
                        // The full KeyData, modifiers included, goes to ProcessDialogKey, which
                        // turns Enter in edit mode into a Tab step. The base grid never receives
                        // this Enter.
                        return ProcessDialogKey(e.KeyData);
                    }
				}
			}

			// Tab, arrow keys, F2, Delete and the other keys keep the base grid's behaviour here,
			// as does Escape after the cancel above.
			return base.ProcessDataGridViewKey(e);
		}

		/// <summary>
		/// Makes Enter act as Tab when there is no current cell or when the current cell is
		/// editing, so Enter leaves the cell and moves to the next one rather than down. With a
		/// current cell that is not editing, Enter goes to the base handling.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Masking with KeyCode drops Shift, Ctrl and Alt so the comparison sees only the key.
			// The unmasked keyData, modifiers included, is still what gets passed on.
			Keys keyCode = keyData & Keys.KeyCode;

			// ProcessDataGridViewKey hands over the full KeyData. Shift+Enter on an editing cell
			// therefore arrives here with Shift still set, and it still passes the test because
			// only the masked keyCode is compared.
			if ((keyCode == Keys.Return) && ((CurrentCell == null) || (CurrentCell.IsInEditMode)))
			{
				// ProcessTabKey is the grid's own Tab handling and reads the modifiers in keyData,
				// so Shift+Enter steps back as Shift+Tab would. Leaving the editing cell this way
				// runs the usual cell validation, so a cancelled CellValidating keeps the current
				// cell where it is.
				return ProcessTabKey(keyData);
			}

			// Escape, Tab, and Enter on a current cell that is not editing all keep the base
			// dialog-key handling.
			return base.ProcessDialogKey(keyData);
		}

		#endregion

        #region IDataGridViewEx Members

        /// <summary>
        /// Interface events add and remove handlers on the control's own event. A handler attached
        /// through the interface is the same subscription as one attached directly, and removing it
        /// needs the same delegate.
        /// </summary>
        event EventHandler IDataGridViewEx.AllowUserToAddRowsChanged
        {
            add { AllowUserToAddRowsChanged += value; }
            remove { AllowUserToAddRowsChanged -= value; }
        }

        event EventHandler IDataGridViewEx.AllowUserToDeleteRowsChanged
        {
            add { AllowUserToDeleteRowsChanged += value; }
            remove { AllowUserToDeleteRowsChanged -= value; }
        }

        event EventHandler IDataGridViewEx.AllowUserToOrderColumnsChanged
        {
            add { AllowUserToOrderColumnsChanged += value; }
            remove { AllowUserToOrderColumnsChanged -= value; }
        }

        event EventHandler IDataGridViewEx.AllowUserToResizeColumnsChanged
        {
	        add	{ AllowUserToResizeColumnsChanged += value; }
	        remove{ AllowUserToResizeColumnsChanged -= value;}
        }

        event EventHandler IDataGridViewEx.AllowUserToResizeRowsChanged
        {
	        add	{ AllowUserToResizeRowsChanged += value; }
	        remove{ AllowUserToResizeRowsChanged -= value;}
        }

        event EventHandler IDataGridViewEx.AlternatingRowsDefaultCellStyleChanged
        {
	            add	{ AlternatingRowsDefaultCellStyleChanged += value; }
	        remove{ AlternatingRowsDefaultCellStyleChanged -= value;}
        }

        event EventHandler IDataGridViewEx.AutoGenerateColumnsChanged
        {
	        add	{ AutoGenerateColumnsChanged += value; }
	        remove{ AutoGenerateColumnsChanged -= value;}
        }

        /// <summary>
        /// Handlers receive DataGridViewAutoSizeColumnsModeEventArgs. Its PreviousModes array holds
        /// each column's mode from before the change, so old and new can be compared column by
        /// column.
        /// </summary>
        event DataGridViewAutoSizeColumnsModeEventHandler IDataGridViewEx.AutoSizeColumnsModeChanged
        {
	        add	{ AutoSizeColumnsModeChanged += value; }
	        remove{ AutoSizeColumnsModeChanged -= value;}
        }

        /// <summary>
        /// The arguments carry PreviousModeAutoSized, which tells a handler whether sizing was
        /// automatic before the change.
        /// </summary>
        event DataGridViewAutoSizeModeEventHandler IDataGridViewEx.AutoSizeRowsModeChanged
        {
	        add	{ AutoSizeRowsModeChanged += value; }
	        remove{ AutoSizeRowsModeChanged -= value;}
        }

        event EventHandler IDataGridViewEx.BackColorChanged
        {
	        add	{ BackColorChanged += value; }
	        remove{ BackColorChanged -= value;}
        }

        event EventHandler IDataGridViewEx.BackgroundColorChanged
        {
	        add	{ BackgroundColorChanged += value; }
	        remove{ BackgroundColorChanged -= value;}
        }

        event EventHandler IDataGridViewEx.BackgroundImageChanged
        {
	        add	{ BackgroundImageChanged += value; }
	        remove{ BackgroundImageChanged -= value;}
        }

        event EventHandler IDataGridViewEx.BackgroundImageLayoutChanged
        {
	        add	{ BackgroundImageLayoutChanged += value; }
	        remove{ BackgroundImageLayoutChanged -= value;}
        }

        event EventHandler IDataGridViewEx.BorderStyleChanged
        {
	        add	{ BorderStyleChanged += value; }
	        remove{ BorderStyleChanged -= value;}
        }

        event EventHandler IDataGridViewEx.CellBorderStyleChanged
        {
	        add	{ CellBorderStyleChanged += value; }
	        remove{ CellBorderStyleChanged -= value;}
        }

        event EventHandler IDataGridViewEx.ColumnHeadersBorderStyleChanged
        {
	        add	{ ColumnHeadersBorderStyleChanged += value; }
	        remove{ ColumnHeadersBorderStyleChanged -= value;}
        }

        event EventHandler IDataGridViewEx.ColumnHeadersDefaultCellStyleChanged
        {
	        add	{ ColumnHeadersDefaultCellStyleChanged += value; }
	        remove{ ColumnHeadersDefaultCellStyleChanged -= value;}
        }

        event EventHandler IDataGridViewEx.ColumnHeadersHeightChanged
        {
	        add	{ ColumnHeadersHeightChanged += value; }
	        remove{ ColumnHeadersHeightChanged -= value;}
        }

        event DataGridViewAutoSizeModeEventHandler IDataGridViewEx.ColumnHeadersHeightSizeModeChanged
        {
	        add	{ ColumnHeadersHeightSizeModeChanged += value; }
	        remove{ ColumnHeadersHeightSizeModeChanged -= value;}
        }

        event EventHandler IDataGridViewEx.DataMemberChanged
        {
	        add	{ DataMemberChanged += value; }
	        remove{ DataMemberChanged -= value;}
        }

        event EventHandler IDataGridViewEx.DataSourceChanged
        {
	        add	{ DataSourceChanged += value; }
	        remove{ DataSourceChanged -= value;}
        }

        /// <summary>
        /// Raised when the DefaultCellStyle object is replaced, for example through the interface
        /// setter further down. OnEnabledChanged only edits the existing object.
        /// </summary>
        event EventHandler IDataGridViewEx.DefaultCellStyleChanged
        {
	        add	{ DefaultCellStyleChanged += value; }
	        remove{ DefaultCellStyleChanged -= value;}
        }

        /// <summary>
        /// EditMode decides whether F2 begins an edit at all, so it also decides whether the
        /// Enter-to-F2 swap in ProcessDataGridViewKey opens the cell. With EditProgrammatically the
        /// cell stays as it was.
        /// </summary>
        event EventHandler IDataGridViewEx.EditModeChanged
        {
	        add	{ EditModeChanged += value; }
	        remove{ EditModeChanged -= value;}
        }

        /// <summary>
        /// This follows the control's own ForeColor, not the cell-style ForeColor, and
        /// OnEnabledChanged does not write the control's own ForeColor.
        /// </summary>
        event EventHandler IDataGridViewEx.ForeColorChanged
        {
	        add	{ ForeColorChanged += value; }
	        remove{ ForeColorChanged -= value;}
        }

        event EventHandler IDataGridViewEx.FontChanged
        {
	        add	{ FontChanged += value; }
	        remove{ FontChanged -= value;}
        }

        event EventHandler IDataGridViewEx.GridColorChanged
        {
	        add	{ GridColorChanged += value; }
	        remove{ GridColorChanged -= value;}
        }

        event EventHandler IDataGridViewEx.MultiSelectChanged
        {
	        add	{ MultiSelectChanged += value; }
	        remove{ MultiSelectChanged -= value;}
        }

        event EventHandler IDataGridViewEx.PaddingChanged
        {
	        add	{ PaddingChanged += value; }
	        remove{ PaddingChanged -= value;}
        }

        /// <summary>
        /// A read-only grid does not start editing on F2. In that case Enter on a resting cell
        /// leaves the cell as it is, and EditingControl stays null in ProcessDataGridViewKey.
        /// </summary>
        event EventHandler IDataGridViewEx.ReadOnlyChanged
        {
	        add	{ ReadOnlyChanged += value; }
	        remove{ ReadOnlyChanged -= value;}
        }

        event EventHandler IDataGridViewEx.RowHeadersBorderStyleChanged
        {
	        add	{ RowHeadersBorderStyleChanged += value; }
	        remove{ RowHeadersBorderStyleChanged -= value;}
        }

        event EventHandler IDataGridViewEx.RowHeadersDefaultCellStyleChanged
        {
	        add	{ RowHeadersDefaultCellStyleChanged += value; }
	        remove{ RowHeadersDefaultCellStyleChanged -= value;}
        }

        event EventHandler IDataGridViewEx.RowHeadersWidthChanged
        {
	        add	{ RowHeadersWidthChanged += value; }
	        remove{ RowHeadersWidthChanged -= value;}
        }

        event DataGridViewAutoSizeModeEventHandler IDataGridViewEx.RowHeadersWidthSizeModeChanged
        {
	        add	{ RowHeadersWidthSizeModeChanged += value; }
	        remove{ RowHeadersWidthSizeModeChanged -= value;}
        }

        event EventHandler IDataGridViewEx.RowsDefaultCellStyleChanged
        {
	        add	{ RowsDefaultCellStyleChanged += value; }
	        remove{ RowsDefaultCellStyleChanged -= value;}
        }

        event EventHandler IDataGridViewEx.TextChanged
        {
	        add	{ TextChanged += value; }
	        remove{ TextChanged -= value;}
        }
        event DataGridViewAutoSizeColumnModeEventHandler IDataGridViewEx.AutoSizeColumnModeChanged
        {
	        add	{ AutoSizeColumnModeChanged += value; }
	        remove{ AutoSizeColumnModeChanged -= value;}
        }
        /// <summary>
        /// QuestionEventArgs carries a Response flag that a handler sets to answer the grid. This
        /// event and RowDirtyStateNeeded further down are the two here that use it.
        /// </summary>
        event QuestionEventHandler IDataGridViewEx.CancelRowEdit
        {
	        add	{ CancelRowEdit += value; }
	        remove	{ CancelRowEdit -= value;}
        }
        /// <summary>
        /// Raised before the editing control exists, so a handler here cannot reach EditingControl
        /// yet. EditingControlShowing follows once the edit goes ahead.
        /// </summary>
        event DataGridViewCellCancelEventHandler IDataGridViewEx.CellBeginEdit
        {
	        add	{ CellBeginEdit += value; }
	        remove	{ CellBeginEdit -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellClick
        {
	        add	{ CellClick += value; }
	        remove	{ CellClick -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellContentClick
        {
	        add	{ CellContentClick += value; }
	        remove	{ CellContentClick -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellContentDoubleClick
        {
	        add	{ CellContentDoubleClick += value; }
	        remove	{ CellContentDoubleClick -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellContextMenuStripChanged
        {
	        add	{ CellContextMenuStripChanged += value; }
	        remove	{ CellContextMenuStripChanged -= value;}
        }
        event DataGridViewCellContextMenuStripNeededEventHandler IDataGridViewEx.CellContextMenuStripNeeded
        {
	        add	{ CellContextMenuStripNeeded += value; }
	        remove	{ CellContextMenuStripNeeded -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellDoubleClick
        {
	        add	{ CellDoubleClick += value; }
	        remove	{ CellDoubleClick -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellEndEdit
        {
	        add	{ CellEndEdit += value; }
	        remove	{ CellEndEdit -= value;}
        }
        /// <summary>
        /// The Tab step that Enter triggers on an editing cell raises CellLeave for the old cell
        /// and then CellEnter for the new one, just as a real Tab key would.
        /// </summary>
        event DataGridViewCellEventHandler IDataGridViewEx.CellEnter
        {
	        add	{ CellEnter += value; }
	        remove	{ CellEnter -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellErrorTextChanged
        {
	        add	{ CellErrorTextChanged += value; }
	        remove	{ CellErrorTextChanged -= value;}
        }
        event DataGridViewCellErrorTextNeededEventHandler IDataGridViewEx.CellErrorTextNeeded
        {
	        add	{ CellErrorTextNeeded += value; }
	        remove	{ CellErrorTextNeeded -= value;}
        }
        event DataGridViewCellFormattingEventHandler IDataGridViewEx.CellFormatting
        {
	        add	{ CellFormatting += value; }
	        remove	{ CellFormatting -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellLeave
        {
	        add	{ CellLeave += value; }
	        remove	{ CellLeave -= value;}
        }
        event DataGridViewCellMouseEventHandler IDataGridViewEx.CellMouseClick
        {
	        add	{ CellMouseClick += value; }
	        remove	{ CellMouseClick -= value;}
        }
        event DataGridViewCellMouseEventHandler IDataGridViewEx.CellMouseDoubleClick
        {
	        add	{ CellMouseDoubleClick += value; }
	        remove	{ CellMouseDoubleClick -= value;}
        }
        event DataGridViewCellMouseEventHandler IDataGridViewEx.CellMouseDown
        {
	        add	{ CellMouseDown += value; }
	        remove	{ CellMouseDown -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellMouseEnter
        {
	        add	{ CellMouseEnter += value; }
	        remove	{ CellMouseEnter -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellMouseLeave
        {
	        add	{ CellMouseLeave += value; }
	        remove	{ CellMouseLeave -= value;}
        }
        event DataGridViewCellMouseEventHandler IDataGridViewEx.CellMouseMove
        {
	        add	{ CellMouseMove += value; }
	        remove	{ CellMouseMove -= value;}
        }
        event DataGridViewCellMouseEventHandler IDataGridViewEx.CellMouseUp
        {
	        add	{ CellMouseUp += value; }
	        remove	{ CellMouseUp -= value;}
        }
        /// <summary>
        /// Raised while each cell of a row is drawn, after that row's RowPrePaint. It therefore
        /// runs after OnRowPrePaint has made its choice for the row.
        /// </summary>
        event DataGridViewCellPaintingEventHandler IDataGridViewEx.CellPainting
        {
	        add	{ CellPainting += value; }
	        remove	{ CellPainting -= value;}
        }
        event DataGridViewCellParsingEventHandler IDataGridViewEx.CellParsing
        {
	        add	{ CellParsing += value; }
	        remove	{ CellParsing -= value;}
        }
        event DataGridViewCellStateChangedEventHandler IDataGridViewEx.CellStateChanged
        {
	        add	{ CellStateChanged += value; }
	        remove	{ CellStateChanged -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellStyleChanged
        {
	        add	{ CellStyleChanged += value; }
	        remove	{ CellStyleChanged -= value;}
        }
        event DataGridViewCellStyleContentChangedEventHandler IDataGridViewEx.CellStyleContentChanged
        {
	        add	{ CellStyleContentChanged += value; }
	        remove	{ CellStyleContentChanged -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellToolTipTextChanged
        {
	        add	{ CellToolTipTextChanged += value; }
	        remove	{ CellToolTipTextChanged -= value;}
        }
        event DataGridViewCellToolTipTextNeededEventHandler IDataGridViewEx.CellToolTipTextNeeded
        {
	        add	{ CellToolTipTextNeeded += value; }
	        remove	{ CellToolTipTextNeeded -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellValidated
        {
	        add	{ CellValidated += value; }
	        remove	{ CellValidated -= value;}
        }
        /// <summary>
        /// Setting Cancel here stops the current cell from changing. This also stops the Tab step
        /// that Enter produces while a cell is editing.
        /// </summary>
        event DataGridViewCellValidatingEventHandler IDataGridViewEx.CellValidating
        {
	        add	{ CellValidating += value; }
	        remove	{ CellValidating -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.CellValueChanged
        {
	        add	{ CellValueChanged += value; }
	        remove	{ CellValueChanged -= value;}
        }
        event DataGridViewCellValueEventHandler IDataGridViewEx.CellValueNeeded
        {
	        add	{ CellValueNeeded += value; }
	        remove	{ CellValueNeeded -= value;}
        }
        event DataGridViewCellValueEventHandler IDataGridViewEx.CellValuePushed
        {
	        add	{ CellValuePushed += value; }
	        remove	{ CellValuePushed -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnAdded
        {
	        add	{ ColumnAdded += value; }
	        remove	{ ColumnAdded -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnContextMenuStripChanged
        {
	        add	{ ColumnContextMenuStripChanged += value; }
	        remove	{ ColumnContextMenuStripChanged -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnDataPropertyNameChanged
        {
	        add	{ ColumnDataPropertyNameChanged += value; }
	        remove	{ ColumnDataPropertyNameChanged -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnDefaultCellStyleChanged
        {
	        add	{ ColumnDefaultCellStyleChanged += value; }
	        remove	{ ColumnDefaultCellStyleChanged -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnDisplayIndexChanged
        {
	        add	{ ColumnDisplayIndexChanged += value; }
	        remove	{ ColumnDisplayIndexChanged -= value;}
        }
        event DataGridViewColumnDividerDoubleClickEventHandler IDataGridViewEx.ColumnDividerDoubleClick
        {
	        add	{ ColumnDividerDoubleClick += value; }
	        remove	{ ColumnDividerDoubleClick -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnDividerWidthChanged
        {
	        add	{ ColumnDividerWidthChanged += value; }
	        remove	{ ColumnDividerWidthChanged -= value;}
        }
        event DataGridViewCellMouseEventHandler IDataGridViewEx.ColumnHeaderMouseClick
        {
	        add	{ ColumnHeaderMouseClick += value; }
	        remove	{ ColumnHeaderMouseClick -= value;}
        }
        event DataGridViewCellMouseEventHandler IDataGridViewEx.ColumnHeaderMouseDoubleClick
        {
	        add	{ ColumnHeaderMouseDoubleClick += value; }
	        remove	{ ColumnHeaderMouseDoubleClick -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnHeaderCellChanged
        {
	        add	{ ColumnHeaderCellChanged += value; }
	        remove	{ ColumnHeaderCellChanged -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnMinimumWidthChanged
        {
	        add	{ ColumnMinimumWidthChanged += value; }
	        remove	{ ColumnMinimumWidthChanged -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnNameChanged
        {
	        add	{ ColumnNameChanged += value; }
	        remove	{ ColumnNameChanged -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnRemoved
        {
	        add	{ ColumnRemoved += value; }
	        remove	{ ColumnRemoved -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnSortModeChanged
        {
	        add	{ ColumnSortModeChanged += value; }
	        remove	{ ColumnSortModeChanged -= value;}
        }
        event DataGridViewColumnStateChangedEventHandler IDataGridViewEx.ColumnStateChanged
        {
	        add	{ ColumnStateChanged += value; }
	        remove	{ ColumnStateChanged -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnToolTipTextChanged
        {
	        add	{ ColumnToolTipTextChanged += value; }
	        remove	{ ColumnToolTipTextChanged -= value;}
        }
        event DataGridViewColumnEventHandler IDataGridViewEx.ColumnWidthChanged
        {
	        add	{ ColumnWidthChanged += value; }
	        remove	{ ColumnWidthChanged -= value;}
        }
        event EventHandler IDataGridViewEx.CurrentCellChanged
        {
	        add	{ CurrentCellChanged += value; }
	        remove	{ CurrentCellChanged -= value;}
        }
        event EventHandler IDataGridViewEx.CurrentCellDirtyStateChanged
        {
	        add	{ CurrentCellDirtyStateChanged += value; }
	        remove	{ CurrentCellDirtyStateChanged -= value;}
        }
        event DataGridViewBindingCompleteEventHandler IDataGridViewEx.DataBindingComplete
        {
	        add	{ DataBindingComplete += value; }
	        remove	{ DataBindingComplete -= value;}
        }
        /// <summary>
        /// Raised when a value cannot be parsed, formatted or committed, including during the Tab
        /// step from Enter or an EndEdit call. With no handler attached, the base shows its own
        /// error message box.
        /// </summary>
        event DataGridViewDataErrorEventHandler IDataGridViewEx.DataError
        {
	        add	{ DataError += value; }
	        remove	{ DataError -= value;}
        }
        event DataGridViewRowEventHandler IDataGridViewEx.DefaultValuesNeeded
        {
	        add	{ DefaultValuesNeeded += value; }
	        remove	{ DefaultValuesNeeded -= value;}
        }
        /// <summary>
        /// Raised as an edit begins, inside the base F2 handling that ProcessDataGridViewKey
        /// starts. A handler therefore sees the same control that is then tested against
        /// TemplateControl.
        /// </summary>
        event DataGridViewEditingControlShowingEventHandler IDataGridViewEx.EditingControlShowing
        {
	        add	{ EditingControlShowing += value; }
	        remove	{ EditingControlShowing -= value;}
        }
        event DataGridViewRowEventHandler IDataGridViewEx.NewRowNeeded
        {
	        add	{ NewRowNeeded += value; }
	        remove	{ NewRowNeeded -= value;}
        }
        event DataGridViewRowEventHandler IDataGridViewEx.RowContextMenuStripChanged
        {
	        add	{ RowContextMenuStripChanged += value; }
	        remove	{ RowContextMenuStripChanged -= value;}
        }
        event DataGridViewRowContextMenuStripNeededEventHandler IDataGridViewEx.RowContextMenuStripNeeded
        {
	        add	{ RowContextMenuStripNeeded += value; }
	        remove	{ RowContextMenuStripNeeded -= value;}
        }
        event DataGridViewRowEventHandler IDataGridViewEx.RowDefaultCellStyleChanged
        {
	        add	{ RowDefaultCellStyleChanged += value; }
	        remove	{ RowDefaultCellStyleChanged -= value;}
        }
        /// <summary>
        /// Used with VirtualMode to ask whether the current row has uncommitted changes. The
        /// handler answers through Response.
        /// </summary>
        event QuestionEventHandler IDataGridViewEx.RowDirtyStateNeeded
        {
	        add	{ RowDirtyStateNeeded += value; }
	        remove	{ RowDirtyStateNeeded -= value;}
        }
        event DataGridViewRowDividerDoubleClickEventHandler IDataGridViewEx.RowDividerDoubleClick
        {
	        add	{ RowDividerDoubleClick += value; }
	        remove	{ RowDividerDoubleClick -= value;}
        }
        event DataGridViewRowEventHandler IDataGridViewEx.RowDividerHeightChanged
        {
	        add	{ RowDividerHeightChanged += value; }
	        remove	{ RowDividerHeightChanged -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.RowEnter
        {
	        add	{ RowEnter += value; }
	        remove	{ RowEnter -= value;}
        }
        event DataGridViewRowEventHandler IDataGridViewEx.RowErrorTextChanged
        {
	        add	{ RowErrorTextChanged += value; }
	        remove	{ RowErrorTextChanged -= value;}
        }
        event DataGridViewRowErrorTextNeededEventHandler IDataGridViewEx.RowErrorTextNeeded
        {
	        add	{ RowErrorTextNeeded += value; }
	        remove	{ RowErrorTextNeeded -= value;}
        }
        event DataGridViewCellMouseEventHandler IDataGridViewEx.RowHeaderMouseClick
        {
	        add	{ RowHeaderMouseClick += value; }
	        remove	{ RowHeaderMouseClick -= value;}
        }
        event DataGridViewCellMouseEventHandler IDataGridViewEx.RowHeaderMouseDoubleClick
        {
	        add	{ RowHeaderMouseDoubleClick += value; }
	        remove	{ RowHeaderMouseDoubleClick -= value;}
        }
        event DataGridViewRowEventHandler IDataGridViewEx.RowHeaderCellChanged
        {
	        add	{ RowHeaderCellChanged += value; }
	        remove	{ RowHeaderCellChanged -= value;}
        }
        event DataGridViewRowEventHandler IDataGridViewEx.RowHeightChanged
        {
	        add	{ RowHeightChanged += value; }
	        remove	{ RowHeightChanged -= value;}
        }
        event DataGridViewRowHeightInfoNeededEventHandler IDataGridViewEx.RowHeightInfoNeeded
        {
	        add	{ RowHeightInfoNeeded += value; }
	        remove	{ RowHeightInfoNeeded -= value;}
        }
        event DataGridViewRowHeightInfoPushedEventHandler IDataGridViewEx.RowHeightInfoPushed
        {
	        add	{ RowHeightInfoPushed += value; }
	        remove	{ RowHeightInfoPushed -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.RowLeave
        {
	        add	{ RowLeave += value; }
	        remove	{ RowLeave -= value;}
        }
        event DataGridViewRowEventHandler IDataGridViewEx.RowMinimumHeightChanged
        {
	        add	{ RowMinimumHeightChanged += value; }
	        remove	{ RowMinimumHeightChanged -= value;}
        }
        /// <summary>
        /// Raised after the row has been drawn, so handlers paint over the finished row. That
        /// includes any selection or focus marks OnRowPrePaint let through.
        /// </summary>
        event DataGridViewRowPostPaintEventHandler IDataGridViewEx.RowPostPaint
        {
	        add	{ RowPostPaint += value; }
	        remove	{ RowPostPaint -= value;}
        }
        /// <summary>
        /// Handlers attached here run inside OnRowPrePaint, after the selection and focus parts
        /// have been cleared for a disabled or unfocused grid.
        /// </summary>
        event DataGridViewRowPrePaintEventHandler IDataGridViewEx.RowPrePaint
        {
	        add	{ RowPrePaint += value; }
	        remove	{ RowPrePaint -= value;}
        }
        event DataGridViewRowsAddedEventHandler IDataGridViewEx.RowsAdded
        {
	        add	{ RowsAdded += value; }
	        remove	{ RowsAdded -= value;}
        }
        event DataGridViewRowsRemovedEventHandler IDataGridViewEx.RowsRemoved
        {
	        add	{ RowsRemoved += value; }
	        remove	{ RowsRemoved -= value;}
        }
        event DataGridViewRowStateChangedEventHandler IDataGridViewEx.RowStateChanged
        {
	        add	{ RowStateChanged += value; }
	        remove	{ RowStateChanged -= value;}
        }
        event DataGridViewRowEventHandler IDataGridViewEx.RowUnshared
        {
	        add	{ RowUnshared += value; }
	        remove	{ RowUnshared -= value;}
        }
        event DataGridViewCellEventHandler IDataGridViewEx.RowValidated
        {
	        add	{ RowValidated += value; }
	        remove	{ RowValidated -= value;}
        }
        /// <summary>
        /// Setting Cancel keeps the current row in place. Neither a click elsewhere nor a Tab step
        /// from Enter that would reach another row can then leave a row that fails here.
        /// </summary>
        event DataGridViewCellCancelEventHandler IDataGridViewEx.RowValidating
        {
	        add	{ RowValidating += value; }
	        remove	{ RowValidating -= value;}
        }
        event ScrollEventHandler IDataGridViewEx.Scroll
        {
	        add	{ Scroll += value; }
	        remove	{ Scroll -= value;}
        }
        /// <summary>
        /// Setting CurrentCell.Selected in the Escape handling can raise this when the cell was not
        /// already selected.
        /// </summary>
        event EventHandler IDataGridViewEx.SelectionChanged
        {
	        add	{ SelectionChanged += value; }
	        remove	{ SelectionChanged -= value;}
        }
        /// <summary>
        /// The base raises this only for a grid with no DataSource and VirtualMode false, when
        /// sorting compares two cell values.
        /// </summary>
        event DataGridViewSortCompareEventHandler IDataGridViewEx.SortCompare
        {
	        add	{ SortCompare += value; }
	        remove	{ SortCompare -= value;}
        }
        event EventHandler IDataGridViewEx.Sorted
        {
	        add	{ Sorted += value; }
	        remove	{ Sorted -= value;}
        }
        event EventHandler IDataGridViewEx.StyleChanged
        {
	        add	{ StyleChanged += value; }
	        remove	{ StyleChanged -= value;}
        }
        event DataGridViewRowEventHandler IDataGridViewEx.UserAddedRow
        {
	        add	{ UserAddedRow += value; }
	        remove	{ UserAddedRow -= value;}
        }
        event DataGridViewRowEventHandler IDataGridViewEx.UserDeletedRow
        {
	        add	{ UserDeletedRow += value; }
	        remove	{ UserDeletedRow -= value;}
        }
        /// <summary>
        /// Setting Cancel keeps the row. UserDeletedRow follows only when the deletion goes ahead.
        /// </summary>
        event DataGridViewRowCancelEventHandler IDataGridViewEx.UserDeletingRow
        {
	        add	{ UserDeletingRow += value; }
	        remove	{ UserDeletingRow -= value;}
        }

        /// <summary>
        /// Read-only through the interface. It gives the cursor set through the Cursor property,
        /// not the resize cursor the grid shows over column or row dividers.
        /// </summary>
        Cursor IDataGridViewEx.UserSetCursor
        {
	        get { return UserSetCursor; }
        }

        /// <summary>
        /// The number of pixels the rows are scrolled by. There is no setter here, so vertical
        /// scrolling goes through FirstDisplayedScrollingRowIndex instead.
        /// </summary>
        int IDataGridViewEx.VerticalScrollingOffset
        {
	        get { return VerticalScrollingOffset; }
        }

        bool IDataGridViewEx.VirtualMode
        {
	        // When true, cell values are read through CellValueNeeded and written back through
	        // CellValuePushed, both exposed above.
	        get { return VirtualMode; }
	        set { VirtualMode = value; }
        }

        /// <summary>
        /// Example: with three whole columns in view and part of a fourth, true gives 4 and false
        /// gives 3.
        /// </summary>
        int IDataGridViewEx.DisplayedColumnCount(bool includePartialColumns)
        {
        	return DisplayedColumnCount(includePartialColumns);
        }

        /// <summary>
        /// The same rule applies to rows: twelve whole rows and a part-visible thirteenth give 13
        /// with true and 12 with false.
        /// </summary>
        int IDataGridViewEx.DisplayedRowCount(bool includePartialRow)
        {
        	return DisplayedRowCount(includePartialRow);
        }

        /// <summary>
        /// Leaves edit mode as well as committing the value, unlike CommitEdit further down.
        /// </summary>
        bool IDataGridViewEx.EndEdit()
        {
        	// Returns false when the value could not be committed.
        	return EndEdit();
        }

        /// <summary>
        /// The context is what a DataError handler finds in its Context property if committing
        /// fails. This lets the handler tell this call apart from other sources.
        /// </summary>
        bool IDataGridViewEx.EndEdit(DataGridViewDataErrorContexts context)
        {
        	return EndEdit(context);
        }

        /// <summary>
        /// For example, DataGridViewElementStates.Selected gives the number of selected cells, the
        /// same figure as SelectedCells.Count.
        /// </summary>
        int IDataGridViewEx.GetCellCount(DataGridViewElementStates includeFilter)
        {
        	return GetCellCount(includeFilter);
        }

        Rectangle IDataGridViewEx.GetCellDisplayRectangle(int columnIndex, int rowIndex, bool cutOverflow)
        {
        	// Gives Rectangle.Empty when the cell is not displayed.
        	return GetCellDisplayRectangle(columnIndex, rowIndex, cutOverflow);
        }

        /// <summary>
        /// With cutOverflow true, the rectangle is clipped to the part shown in the grid. With
        /// false, it keeps the column's full width even when the column is partly scrolled out.
        /// </summary>
        Rectangle IDataGridViewEx.GetColumnDisplayRectangle(int columnIndex, bool cutOverflow)
        {
        	return GetColumnDisplayRectangle(columnIndex, cutOverflow);
        }

        /// <summary>
        /// cutOverflow means the same as for columns, applied here to a row's height.
        /// </summary>
        Rectangle IDataGridViewEx.GetRowDisplayRectangle(int rowIndex, bool cutOverflow)
        {
        	return GetRowDisplayRectangle(rowIndex, cutOverflow);
        }

        /// <summary>
        /// Over the column headers the result's RowIndex is -1, and over the row headers its
        /// ColumnIndex is -1. Type tells which area was hit.
        /// </summary>
        DataGridView.HitTestInfo IDataGridViewEx.HitTest(int x, int y)
        {
        	// x and y are client coordinates of this grid.
        	return HitTest(x, y);
        }

        /// <summary>
        /// Only marks the cell for repainting. The paint happens later, and the row is painted
        /// through OnRowPrePaint as usual at that point.
        /// </summary>
        void IDataGridViewEx.InvalidateCell(DataGridViewCell dataGridViewCell)
        {
        	InvalidateCell(dataGridViewCell);
        }

        void IDataGridViewEx.InvalidateCell(int columnIndex, int rowIndex)
        {
        	InvalidateCell(columnIndex, rowIndex);
        }

        void IDataGridViewEx.InvalidateColumn(int columnIndex)
        {
        	InvalidateColumn(columnIndex);
        }

        /// <summary>
        /// Marks the whole row for repainting. OnRowPrePaint decides the painted parts again when
        /// that paint happens.
        /// </summary>
        void IDataGridViewEx.InvalidateRow(int rowIndex)
        {
        	InvalidateRow(rowIndex);
        }

        /// <summary>
        /// Reloads the current cell's value into the editing control, dropping any text typed since
        /// the edit began.
        /// </summary>
        bool IDataGridViewEx.RefreshEdit()
        {
        	return RefreshEdit();
        }

        /// <summary>
        /// Selects what SelectionMode allows: every cell, every row or every column.
        /// </summary>
        void IDataGridViewEx.SelectAll()
        {
        	SelectAll();
        }

        void IDataGridViewEx.UpdateCellErrorText(int columnIndex, int rowIndex)
        {
        	UpdateCellErrorText(columnIndex, rowIndex);
        }

        /// <summary>
        /// Repaints the cell from its current value. In VirtualMode that value comes through
        /// CellValueNeeded.
        /// </summary>
        void IDataGridViewEx.UpdateCellValue(int columnIndex, int rowIndex)
        {
        	UpdateCellValue(columnIndex, rowIndex);
        }

        void IDataGridViewEx.UpdateRowErrorText(int rowIndex)
        {
        	UpdateRowErrorText(rowIndex);
        }

        /// <summary>
        /// Both ends are included: rowIndexStart 2 and rowIndexEnd 4 refresh the error text of rows
        /// 2, 3 and 4.
        /// </summary>
        void IDataGridViewEx.UpdateRowErrorText(int rowIndexStart, int rowIndexEnd)
        {
        	UpdateRowErrorText(rowIndexStart, rowIndexEnd);
        }

        /// <summary>
        /// With updateToEnd false, only rowIndex is refreshed. With true, every row from rowIndex
        /// to the last one is refreshed, so 5 in a 10-row grid covers rows 5 to 9.
        /// </summary>
        void IDataGridViewEx.UpdateRowHeightInfo(int rowIndex, bool updateToEnd)
        {
        	UpdateRowHeightInfo(rowIndex, updateToEnd);
        }

        /// <summary>
        /// With includeInvisibleCells false, cells in hidden rows or columns are ignored. A
        /// selection that misses only hidden cells then still counts as all.
        /// </summary>
        bool IDataGridViewEx.AreAllCellsSelected(bool includeInvisibleCells)
        {
        	return AreAllCellsSelected(includeInvisibleCells);
        }

        /// <summary>
        /// A one-time resize to fit the content at the time of the call. Later value changes do not
        /// resize the column again unless its AutoSizeMode does so.
        /// </summary>
        void IDataGridViewEx.AutoResizeColumn(int columnIndex)
        {
        	AutoResizeColumn(columnIndex);
        }

        void IDataGridViewEx.AutoResizeColumn(int columnIndex, DataGridViewAutoSizeColumnMode autoSizeColumnMode)
        {
        	AutoResizeColumn(columnIndex, autoSizeColumnMode);
        }

        /// <summary>
        /// Fits the header row's height to the header text as it is now.
        /// </summary>
        void IDataGridViewEx.AutoResizeColumnHeadersHeight()
        {
        	AutoResizeColumnHeadersHeight();
        }

        void IDataGridViewEx.AutoResizeColumnHeadersHeight(int columnIndex)
        {
        	AutoResizeColumnHeadersHeight(columnIndex);
        }

        void IDataGridViewEx.AutoResizeColumns()
        {
        	AutoResizeColumns();
        }

        void IDataGridViewEx.AutoResizeColumns(DataGridViewAutoSizeColumnsMode autoSizeColumnsMode)
        {
        	AutoResizeColumns(autoSizeColumnsMode);
        }

        /// <summary>
        /// Fits the row's height to its content once, as AutoResizeColumn does for columns.
        /// </summary>
        void IDataGridViewEx.AutoResizeRow(int rowIndex)
        {
        	AutoResizeRow(rowIndex);
        }

        void IDataGridViewEx.AutoResizeRow(int rowIndex, DataGridViewAutoSizeRowMode autoSizeRowMode)
        {
        	AutoResizeRow(rowIndex, autoSizeRowMode);
        }

        void IDataGridViewEx.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode rowHeadersWidthSizeMode)
        {
        	AutoResizeRowHeadersWidth(rowHeadersWidthSizeMode);
        }

        void IDataGridViewEx.AutoResizeRowHeadersWidth(int rowIndex, DataGridViewRowHeadersWidthSizeMode rowHeadersWidthSizeMode)
        {
        	AutoResizeRowHeadersWidth(rowIndex, rowHeadersWidthSizeMode);
        }

        void IDataGridViewEx.AutoResizeRows()
        {
        	AutoResizeRows();
        }

        void IDataGridViewEx.AutoResizeRows(DataGridViewAutoSizeRowsMode autoSizeRowsMode)
        {
        	AutoResizeRows(autoSizeRowsMode);
        }

        bool IDataGridViewEx.CancelEdit()
        {
        	// The same call the Escape handling makes.
        	return CancelEdit();
        }

        /// <summary>
        /// Also clears the Selected flag that the Escape handling sets on the current cell. The
        /// current cell itself stays where it is.
        /// </summary>
        void IDataGridViewEx.ClearSelection()
        {
        	ClearSelection();
        }

        /// <summary>
        /// Commits the edited value but stays in edit mode, unlike EndEdit. The context plays the
        /// same part in DataError as it does for EndEdit.
        /// </summary>
        bool IDataGridViewEx.CommitEdit(DataGridViewDataErrorContexts context)
        {
        	return CommitEdit(context);
        }

        /// <summary>
        /// There is no setter: the returned object is changed in place to adjust the borders. The
        /// same applies to the two header variants below.
        /// </summary>
        DataGridViewAdvancedBorderStyle IDataGridViewEx.AdvancedCellBorderStyle
        {
            get
            {
                return AdvancedCellBorderStyle;
            }
        }

        DataGridViewAdvancedBorderStyle IDataGridViewEx.AdvancedColumnHeadersBorderStyle
        {
            get
            {
                return AdvancedColumnHeadersBorderStyle;
            }
        }

        DataGridViewAdvancedBorderStyle IDataGridViewEx.AdvancedRowHeadersBorderStyle
        {
            get
            {
                return AdvancedRowHeadersBorderStyle;
            }
        }

        /// <summary>
        /// While true, the grid shows a row for new entries at the bottom. That row counts in
        /// RowCount and is the row NewRowIndex points at.
        /// </summary>
        bool IDataGridViewEx.AllowUserToAddRows
        {
            get
            {
                return AllowUserToAddRows;
            }
            set
            {
                AllowUserToAddRows = value;
            }
        }

        bool IDataGridViewEx.AllowUserToDeleteRows
        {
            get
            {
                return AllowUserToDeleteRows;
            }
            set
            {
                AllowUserToDeleteRows = value;
            }
        }

        bool IDataGridViewEx.AllowUserToOrderColumns
        {
            get
            {
                return AllowUserToOrderColumns;
            }
            set
            {
                AllowUserToOrderColumns = value;
            }
        }

        bool IDataGridViewEx.AllowUserToResizeColumns
        {
            get
            {
                return AllowUserToResizeColumns;
            }
            set
            {
                AllowUserToResizeColumns = value;
            }
        }

        bool IDataGridViewEx.AllowUserToResizeRows
        {
            get
            {
                return AllowUserToResizeRows;
            }
            set
            {
                AllowUserToResizeRows = value;
            }
        }

        /// <summary>
        /// Rows at odd indices (1, 3, 5, ...) use this style over RowsDefaultCellStyle and
        /// DefaultCellStyle. A ForeColor set here therefore also wins over the grey written to
        /// DefaultCellStyle while the grid is disabled.
        /// </summary>
        DataGridViewCellStyle IDataGridViewEx.AlternatingRowsDefaultCellStyle
        {
            get
            {
                return AlternatingRowsDefaultCellStyle;
            }
            set
            {
                AlternatingRowsDefaultCellStyle = value;
            }
        }

        bool IDataGridViewEx.AutoGenerateColumns
        {
            get
            {
                return AutoGenerateColumns;
            }
            set
            {
                AutoGenerateColumns = value;
            }
        }

        /// <summary>
        /// Applies to every column whose own AutoSizeMode is NotSet.
        /// </summary>
        DataGridViewAutoSizeColumnsMode IDataGridViewEx.AutoSizeColumnsMode
        {
            get
            {
                return AutoSizeColumnsMode;
            }
            set
            {
                AutoSizeColumnsMode = value;
            }
        }

        DataGridViewAutoSizeRowsMode IDataGridViewEx.AutoSizeRowsMode
        {
            get
            {
                return AutoSizeRowsMode;
            }
            set
            {
                AutoSizeRowsMode = value;
            }
        }

        /// <summary>
        /// The colour of the area with no cells, below the last row or right of the last column.
        /// OnEnabledChanged leaves it unchanged when the grid is disabled.
        /// </summary>
        Color IDataGridViewEx.BackgroundColor
        {
            get
            {
                return BackgroundColor;
            }
            set
            {
                BackgroundColor = value;
            }
        }

        BorderStyle IDataGridViewEx.BorderStyle
        {
            get
            {
                return BorderStyle;
            }
            set
            {
                BorderStyle = value;
            }
        }

        DataGridViewCellBorderStyle IDataGridViewEx.CellBorderStyle
        {
            get
            {
                return CellBorderStyle;
            }
            set
            {
                CellBorderStyle = value;
            }
        }

        /// <summary>
        /// Decides what Ctrl+C copies from the selection. Disable turns copying off.
        /// </summary>
        DataGridViewClipboardCopyMode IDataGridViewEx.ClipboardCopyMode
        {
            get
            {
                return ClipboardCopyMode;
            }
            set
            {
                ClipboardCopyMode = value;
            }
        }

        /// <summary>
        /// Example: with five columns, ColumnCount = 3 removes the last two, and ColumnCount = 7
        /// adds two at the end.
        /// </summary>
        int IDataGridViewEx.ColumnCount
        {
            get
            {
                return ColumnCount;
            }
            set
            {
                // Adds or removes columns to reach the count. The base throws when DataSource is
                // set.
                ColumnCount = value;
            }
        }

        DataGridViewHeaderBorderStyle IDataGridViewEx.ColumnHeadersBorderStyle
        {
            get
            {
                return ColumnHeadersBorderStyle;
            }
            set
            {
                ColumnHeadersBorderStyle = value;
            }
        }

        DataGridViewCellStyle IDataGridViewEx.ColumnHeadersDefaultCellStyle
        {
            get
            {
                return ColumnHeadersDefaultCellStyle;
            }
            // Replacing the style object drops the ForeColor written by OnEnabledChanged. The new
            // style keeps its own colour until Enabled next changes.
            set
            {
                ColumnHeadersDefaultCellStyle = value;
            }
        }

        /// <summary>
        /// While ColumnHeadersHeightSizeMode is AutoSize, the grid works out the height itself from
        /// the header content.
        /// </summary>
        int IDataGridViewEx.ColumnHeadersHeight
        {
            get
            {
                return ColumnHeadersHeight;
            }
            set
            {
                ColumnHeadersHeight = value;
            }
        }

        DataGridViewColumnHeadersHeightSizeMode IDataGridViewEx.ColumnHeadersHeightSizeMode
        {
            get
            {
                return ColumnHeadersHeightSizeMode;
            }
            set
            {
                ColumnHeadersHeightSizeMode = value;
            }
        }

        bool IDataGridViewEx.ColumnHeadersVisible
        {
            get
            {
                return ColumnHeadersVisible;
            }
            set
            {
                ColumnHeadersVisible = value;
            }
        }

        /// <summary>
        /// Column order here is the index order. The order on screen follows each column's
        /// DisplayIndex and can differ after the user reorders columns.
        /// </summary>
        DataGridViewColumnCollection IDataGridViewEx.Columns
        {
            get
            {
                return Columns;
            }
        }

        /// <summary>
        /// Setting it moves the current cell and raises the same leave, validation and enter events
        /// as a user move. A cell in a hidden row or column is refused with an exception, and null
        /// removes the current cell.
        /// </summary>
        DataGridViewCell IDataGridViewEx.CurrentCell
        {
            get
            {
                // Null when there is no current cell, in which case the key handling leaves every
                // key to the base grid.
                return CurrentCell;
            }
            set
            {
                CurrentCell = value;
            }
        }

        Point IDataGridViewEx.CurrentCellAddress
        {
            get
            {
                // (-1, -1) when there is no current cell.
                return CurrentCellAddress;
            }
        }

        /// <summary>
        /// Null exactly when CurrentCell is null.
        /// </summary>
        DataGridViewRow IDataGridViewEx.CurrentRow
        {
            get
            {
                return CurrentRow;
            }
        }

        /// <summary>
        /// Picks which list of the DataSource is shown, for a source such as a DataSet that holds
        /// several.
        /// </summary>
        string IDataGridViewEx.DataMember
        {
            get
            {
                return DataMember;
            }
            set
            {
                DataMember = value;
            }
        }

        object IDataGridViewEx.DataSource
        {
            get
            {
                return DataSource;
            }
            set
            {
                // While AutoGenerateColumns is true, setting a source makes the base create
                // columns from it.
                DataSource = value;
            }
        }

        DataGridViewCellStyle IDataGridViewEx.DefaultCellStyle
        {
            get
            {
                return DefaultCellStyle;
            }
            // Replacing the style object drops the ForeColor written by OnEnabledChanged. The new
            // style keeps its own colour until Enabled next changes.
            set
            {
                DefaultCellStyle = value;
            }
        }

        DataGridViewEditMode IDataGridViewEx.EditMode
        {
            get
            {
                return EditMode;
            }
            set
            {
                EditMode = value;
            }
        }

        Control IDataGridViewEx.EditingControl
        {
            get
            {
                // Null while no cell is being edited.
                return EditingControl;
            }
        }

        /// <summary>
        /// The panel that hosts the editing control while a cell is edited.
        /// </summary>
        Panel IDataGridViewEx.EditingPanel
        {
            get
            {
                return EditingPanel;
            }
        }

        bool IDataGridViewEx.EnableHeadersVisualStyles
        {
            get
            {
                return EnableHeadersVisualStyles;
            }
            // Setting this to true lets the theme paint the headers again. The header cell style,
            // including the grey text while disabled, is then ignored.
            set
            {
                EnableHeadersVisualStyles = value;
            }
        }

        /// <summary>
        /// Setting it scrolls so that the cell is in view.
        /// </summary>
        DataGridViewCell IDataGridViewEx.FirstDisplayedCell
        {
            get
            {
                return FirstDisplayedCell;
            }
            set
            {
                FirstDisplayedCell = value;
            }
        }

        int IDataGridViewEx.FirstDisplayedScrollingColumnHiddenWidth
        {
            get { return FirstDisplayedScrollingColumnHiddenWidth; }
        }

        /// <summary>
        /// Setting it scrolls horizontally so that column becomes the first scrolling one on the
        /// left. Frozen columns stay fixed in front of it.
        /// </summary>
        int IDataGridViewEx.FirstDisplayedScrollingColumnIndex
        {
            get
            {
                return FirstDisplayedScrollingColumnIndex;
            }
            set
            {
                FirstDisplayedScrollingColumnIndex = value;
            }
        }

        /// <summary>
        /// Setting it scrolls the given row to the top of the scrolling area. Rows frozen above it
        /// stay in place.
        /// </summary>
        int IDataGridViewEx.FirstDisplayedScrollingRowIndex
        {
            get
            {
                return FirstDisplayedScrollingRowIndex;
            }
            set
            {
                FirstDisplayedScrollingRowIndex = value;
            }
        }

        Color IDataGridViewEx.GridColor
        {
            get
            {
                return GridColor;
            }
            set
            {
                GridColor = value;
            }
        }

        /// <summary>
        /// The pixels scrolled to the right. Setting it scrolls horizontally by pixel rather than
        /// by column.
        /// </summary>
        int IDataGridViewEx.HorizontalScrollingOffset
        {
            get
            {
                return HorizontalScrollingOffset;
            }
            set
            {
                HorizontalScrollingOffset = value;
            }
        }

        /// <summary>
        /// True from the first change typed into the current cell until it is committed or
        /// cancelled, for example by the Escape handling.
        /// </summary>
        bool IDataGridViewEx.IsCurrentCellDirty
        {
            get { return IsCurrentCellDirty; }
        }

        bool IDataGridViewEx.IsCurrentCellInEditMode
        {
            get { return IsCurrentCellInEditMode; }
        }

        bool IDataGridViewEx.IsCurrentRowDirty
        {
            get { return IsCurrentRowDirty; }
        }

        /// <summary>
        /// While false, only one cell, row or column can be selected at a time, whichever
        /// SelectionMode says.
        /// </summary>
        bool IDataGridViewEx.MultiSelect
        {
            get
            {
                return MultiSelect;
            }
            set
            {
                MultiSelect = value;
            }
        }

        int IDataGridViewEx.NewRowIndex
        {
            // -1 when the grid has no row for new entries, for example while AllowUserToAddRows is
            // false.
            get { return NewRowIndex; }
        }

        Padding IDataGridViewEx.Padding
        {
            get
            {
                return Padding;
            }
            set
            {
                Padding = value;
            }
        }

        bool IDataGridViewEx.ReadOnly
        {
            get
            {
                return ReadOnly;
            }
            set
            {
                ReadOnly = value;
            }
        }

        int IDataGridViewEx.RowCount
        {
            get
            {
                return RowCount;
            }
            set
            {
                // Adds or removes rows to reach the count. The base throws when DataSource is set.
                RowCount = value;
            }
        }

        DataGridViewHeaderBorderStyle IDataGridViewEx.RowHeadersBorderStyle
        {
            get
            {
                return RowHeadersBorderStyle;
            }
            set
            {
                RowHeadersBorderStyle = value;
            }
        }

        /// <summary>
        /// OnEnabledChanged leaves this style alone. Row header text therefore keeps its own colour
        /// while the column headers and cells turn grey.
        /// </summary>
        DataGridViewCellStyle IDataGridViewEx.RowHeadersDefaultCellStyle
        {
            get
            {
                return RowHeadersDefaultCellStyle;
            }
            set
            {
                RowHeadersDefaultCellStyle = value;
            }
        }

        bool IDataGridViewEx.RowHeadersVisible
        {
            get
            {
                return RowHeadersVisible;
            }
            set
            {
                RowHeadersVisible = value;
            }
        }

        int IDataGridViewEx.RowHeadersWidth
        {
            get
            {
                return RowHeadersWidth;
            }
            set
            {
                RowHeadersWidth = value;
            }
        }

        DataGridViewRowHeadersWidthSizeMode IDataGridViewEx.RowHeadersWidthSizeMode
        {
            get
            {
                return RowHeadersWidthSizeMode;
            }
            set
            {
                RowHeadersWidthSizeMode = value;
            }
        }

        DataGridViewRowCollection IDataGridViewEx.Rows
        {
            get
            {
                return Rows;
            }
        }

        /// <summary>
        /// This style overrides DefaultCellStyle for every row, and AlternatingRowsDefaultCellStyle
        /// overrides it again on odd rows. A ForeColor set here therefore hides the grey that
        /// disabling writes.
        /// </summary>
        DataGridViewCellStyle IDataGridViewEx.RowsDefaultCellStyle
        {
            get
            {
                return RowsDefaultCellStyle;
            }
            set
            {
                RowsDefaultCellStyle = value;
            }
        }

        /// <summary>
        /// Rows created after this is set are copies of the template. Rows that already exist are
        /// not changed.
        /// </summary>
        DataGridViewRow IDataGridViewEx.RowTemplate
        {
            get
            {
                return RowTemplate;
            }
            set
            {
                RowTemplate = value;
            }
        }

        ScrollBars IDataGridViewEx.ScrollBars
        {
            get
            {
                return ScrollBars;
            }
            set
            {
                ScrollBars = value;
            }
        }

        /// <summary>
        /// With FullRowSelect, the collection holds every cell of each selected row, so its count
        /// grows with the column count.
        /// </summary>
        DataGridViewSelectedCellCollection IDataGridViewEx.SelectedCells
        {
            get
            {
                return SelectedCells;
            }
        }

        DataGridViewSelectedColumnCollection IDataGridViewEx.SelectedColumns
        {
            get
            {
                return SelectedColumns;
            }
        }

        DataGridViewSelectedRowCollection IDataGridViewEx.SelectedRows
        {
            get
            {
                return SelectedRows;
            }
        }

        /// <summary>
        /// The highlight this mode produces is the selection background that OnRowPrePaint removes
        /// while the grid is unfocused or disabled.
        /// </summary>
        DataGridViewSelectionMode IDataGridViewEx.SelectionMode
        {
            get
            {
                return SelectionMode;
            }
            set
            {
                SelectionMode = value;
            }
        }

        /// <summary>
        /// Error icons are still drawn when the grid loses focus, because OnRowPrePaint keeps the
        /// ErrorIcon part.
        /// </summary>
        bool IDataGridViewEx.ShowCellErrors
        {
            get
            {
                return ShowCellErrors;
            }
            set
            {
                ShowCellErrors = value;
            }
        }

        bool IDataGridViewEx.ShowCellToolTips
        {
            get
            {
                return ShowCellToolTips;
            }
            set
            {
                ShowCellToolTips = value;
            }
        }

        bool IDataGridViewEx.ShowEditingIcon
        {
            get
            {
                return ShowEditingIcon;
            }
            set
            {
                ShowEditingIcon = value;
            }
        }

        bool IDataGridViewEx.ShowRowErrors
        {
            get
            {
                return ShowRowErrors;
            }
            set
            {
                ShowRowErrors = value;
            }
        }

        DataGridViewColumn IDataGridViewEx.SortedColumn
        {
            // Null when the grid is not sorted.
            get { return SortedColumn; }
        }

        SortOrder IDataGridViewEx.SortOrder
        {
            get { return SortOrder; }
        }

        /// <summary>
        /// While true, Tab moves focus to the next control instead of to the next cell.
        /// </summary>
        bool IDataGridViewEx.StandardTab
        {
            get
            {
                return StandardTab;
            }
            set
            {
                StandardTab = value;
            }
        }

        /// <summary>
        /// The cell above the row headers and left of the column headers.
        /// </summary>
        DataGridViewHeaderCell IDataGridViewEx.TopLeftHeaderCell
        {
            get
            {
                return TopLeftHeaderCell;
            }
            set
            {
                TopLeftHeaderCell = value;
            }
        }

        #endregion

        #region IControlEx Members

        /// <summary>
        /// General Control members, still part of IDataGridViewEx and forwarded unchanged.
        /// </summary>
        string IDataGridViewEx.AccessibleDefaultActionDescription
        {
            get
            {
                return AccessibleDefaultActionDescription;
            }
            set
            {
                AccessibleDefaultActionDescription = value;
            }
        }

        string IDataGridViewEx.AccessibleDescription
        {
            get
            {
                return AccessibleDescription;
            }
            set
            {
                AccessibleDescription = value;
            }
        }

        string IDataGridViewEx.AccessibleName
        {
            get
            {
                return AccessibleName;
            }
            set
            {
                AccessibleName = value;
            }
        }

        AccessibleRole IDataGridViewEx.AccessibleRole
        {
            get
            {
                return AccessibleRole;
            }
            set
            {
                AccessibleRole = value;
            }
        }

        /// <summary>
        /// Top plus Height: a grid at Top 10 and 200 high gives 210.
        /// </summary>
        int IDataGridViewEx.Bottom
        {
            get { return Bottom; }
        }

        /// <summary>
        /// Bounds of the grid (position and size).
        /// </summary>
        Rectangle IDataGridViewEx.Bounds
        {
            get { return Bounds; }
            set { Bounds = value; }
        }

        bool IDataGridViewEx.CanFocus
        {
            get { return CanFocus; }
        }

        bool IDataGridViewEx.CanSelect
        {
            get { return CanSelect; }
        }

        /// <summary>
        /// True while the grid receives all mouse input, even outside its bounds.
        /// </summary>
        bool IDataGridViewEx.Capture
        {
            get
            {
                return Capture;
            }
            set
            {
                Capture = value;
            }
        }

        /// <summary>
        /// Decides whether moving focus into this grid first validates the control being left, when
        /// that control requires validation.
        /// </summary>
        bool IDataGridViewEx.CausesValidation
        {
            get
            {
                return CausesValidation;
            }
            set
            {
                CausesValidation = value;
            }
        }

        /// <summary>
        /// The area inside the border, in client coordinates, with its top-left at (0, 0).
        /// </summary>
        Rectangle IDataGridViewEx.ClientRectangle
        {
            get { return ClientRectangle; }
        }

        Size IDataGridViewEx.ClientSize
        {
            get
            {
                return ClientSize;
            }
            set
            {
                ClientSize = value;
            }
        }

        string IDataGridViewEx.CompanyName
        {
            // CompanyName, ProductName and ProductVersion are read from the attributes of the
            // assembly that holds this control's class.
            get { return CompanyName; }
        }

        bool IDataGridViewEx.ContainsFocus
        {
            // Also true when the editing control has focus. This is the same test OnRowPrePaint
            // uses to decide whether selection and focus are drawn.
            get { return ContainsFocus; }
        }

        Control.ControlCollection IDataGridViewEx.Controls
        {
            get { return Controls; }
        }

        /// <summary>
        /// True once the control has been fully created.
        /// </summary>
        bool IDataGridViewEx.Created
        {
            get { return Created; }
        }

        bool IDataGridViewEx.IsDisposed
        {
            get { return IsDisposed; }
        }

        /// <summary>
        /// True while the control is being disposed. IsDisposed becomes true once disposal has
        /// finished.
        /// </summary>
        bool IDataGridViewEx.Disposing
        {
            get { return Disposing; }
        }

        bool IDataGridViewEx.Enabled
        {
            get
            {
                return Enabled;
            }
            // Setting this goes through OnEnabledChanged, which greys or restores the header and
            // cell text.
            set
            {
                Enabled = value;
            }
        }

        bool IDataGridViewEx.HasChildren
        {
            get { return HasChildren; }
        }

        int IDataGridViewEx.Height
        {
            get
            {
                return Height;
            }
            set
            {
                Height = value;
            }
        }

        /// <summary>
        /// Worth testing before calls such as Invoke or BeginInvoke, which need a window handle.
        /// </summary>
        bool IDataGridViewEx.IsHandleCreated
        {
            get { return IsHandleCreated; }
        }

        bool IDataGridViewEx.IsAccessible
        {
            get
            {
                return IsAccessible;
            }
            set
            {
                IsAccessible = value;
            }
        }

        /// <summary>
        /// True when the layout is mirrored for right-to-left display.
        /// </summary>
        bool IDataGridViewEx.IsMirrored
        {
            get { return IsMirrored; }
        }

        int IDataGridViewEx.Left
        {
            get
            {
                return Left;
            }
            set
            {
                Left = value;
            }
        }

        Point IDataGridViewEx.Location
        {
            get
            {
                return Location;
            }
            set
            {
                Location = value;
            }
        }

        Padding IDataGridViewEx.Margin
        {
            get
            {
                return Margin;
            }
            set
            {
                Margin = value;
            }
        }

        string IDataGridViewEx.Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        /// <summary>
        /// Setting it moves the grid into the new parent's Controls. The grid then also reads as
        /// disabled while that parent is disabled.
        /// </summary>
        Control IDataGridViewEx.Parent
        {
            get
            {
                return Parent;
            }
            set
            {
                Parent = value;
            }
        }

        string IDataGridViewEx.ProductName
        {
            get { return ProductName; }
        }

        string IDataGridViewEx.ProductVersion
        {
            get { return ProductVersion; }
        }

        /// <summary>
        /// True while the window handle is being destroyed and created again.
        /// </summary>
        bool IDataGridViewEx.RecreatingHandle
        {
            get { return RecreatingHandle; }
        }

        /// <summary>
        /// Clips the grid's window to the region's shape, so painting outside it is not shown.
        /// </summary>
        Region IDataGridViewEx.Region
        {
            get
            {
                return Region;
            }
            set
            {
                Region = value;
            }
        }

        /// <summary>
        /// Left plus Width: Left 20 and Width 300 give 320.
        /// </summary>
        int IDataGridViewEx.Right
        {
            get { return Right; }
        }

        Size IDataGridViewEx.Size
        {
            get
            {
                return Size;
            }
            set
            {
                Size = value;
            }
        }

		int IDataGridViewEx.TabIndex
		{
			get
			{
				return TabIndex;
			}
			set
			{
				TabIndex = value;
			}
		}

		/// <summary>
		/// False leaves the grid out of the form's Tab order. It does not affect the Tab step
		/// between cells.
		/// </summary>
		bool IDataGridViewEx.TabStop
		{
			get
			{
				return TabStop;
			}
			set
			{
				TabStop = value;
			}
		}

		/// <summary>
		/// Holds any object for the caller; the grid itself does not use it.
		/// </summary>
		object IDataGridViewEx.Tag
		{
			get
			{
				return Tag;
			}
			set
			{
				Tag = value;
			}
		}

		int IDataGridViewEx.Top
		{
			get
			{
				return Top;
			}
			set
			{
				Top = value;
			}
		}

		/// <summary>
		/// The outermost parent, usually the form, or null when the grid has not been placed in
		/// one.
		/// </summary>
		Control IDataGridViewEx.TopLevelControl
		{
			get { return TopLevelControl; }
		}

		/// <summary>
		/// True shows the wait cursor over the grid and its children.
		/// </summary>
		bool IDataGridViewEx.UseWaitCursor
		{
			get
			{
				return UseWaitCursor;
			}
			set
			{
				UseWaitCursor = value;
			}
		}

		bool IDataGridViewEx.Visible
		{
			get
			{
				return Visible;
			}
			set
			{
				Visible = value;
			}
		}

		int IDataGridViewEx.Width
		{
			get
			{
				return Width;
			}
			set
			{
				Width = value;
			}
		}

		/// <summary>
		/// Window messages reach the control through this target, so replacing it changes where
		/// they go.
		/// </summary>
		IWindowTarget IDataGridViewEx.WindowTarget
		{
			get
			{
				return WindowTarget;
			}
			set
			{
				WindowTarget = value;
			}
		}

		/// <summary>
		/// The container the grid was added to as a component, or null when it has none.
		/// </summary>
		System.ComponentModel.IContainer IDataGridViewEx.Container
		{
			get { return Container; }
		}

		event EventHandler IDataGridViewEx.AutoSizeChanged
		{
			add { AutoSizeChanged += value; }
			remove { AutoSizeChanged -= value; }
		}

		event EventHandler IDataGridViewEx.BindingContextChanged
		{
			add { BindingContextChanged += value; }
			remove { BindingContextChanged -= value; }
		}

		event EventHandler IDataGridViewEx.CausesValidationChanged
		{
			add { CausesValidationChanged += value; }
			remove { CausesValidationChanged -= value; }
		}

		event EventHandler IDataGridViewEx.ClientSizeChanged
		{
			add { ClientSizeChanged += value; }
			remove { ClientSizeChanged -= value; }
		}

		event EventHandler IDataGridViewEx.ContextMenuChanged
		{
			add { ContextMenuChanged += value; }
			remove { ContextMenuChanged -= value; }
		}

		event EventHandler IDataGridViewEx.ContextMenuStripChanged
		{
			add { ContextMenuStripChanged += value; }
			remove { ContextMenuStripChanged -= value; }
		}

		event EventHandler IDataGridViewEx.CursorChanged
		{
			add { CursorChanged += value; }
			remove { CursorChanged -= value; }
		}

		event EventHandler IDataGridViewEx.DockChanged
		{
			add { DockChanged += value; }
			remove { DockChanged -= value; }
		}

		/// <summary>
		/// Handlers run before OnEnabledChanged updates the text colours.
		/// </summary>
		event EventHandler IDataGridViewEx.EnabledChanged
		{
			add { EnabledChanged += value; }
			remove { EnabledChanged -= value; }
		}

		event EventHandler IDataGridViewEx.LocationChanged
		{
			add { LocationChanged += value; }
			remove { LocationChanged -= value; }
		}

		event EventHandler IDataGridViewEx.MarginChanged
		{
			add { MarginChanged += value; }
			remove { MarginChanged -= value; }
		}

		event EventHandler IDataGridViewEx.RegionChanged
		{
			add { RegionChanged += value; }
			remove { RegionChanged -= value; }
		}

		event EventHandler IDataGridViewEx.RightToLeftChanged
		{
			add { RightToLeftChanged += value; }
			remove { RightToLeftChanged -= value; }
		}

		event EventHandler IDataGridViewEx.SizeChanged
		{
			add { SizeChanged += value; }
			remove { SizeChanged -= value; }
		}

		event EventHandler IDataGridViewEx.TabIndexChanged
		{
			add { TabIndexChanged += value; }
			remove { TabIndexChanged -= value; }
		}

		event EventHandler IDataGridViewEx.TabStopChanged
		{
			add { TabStopChanged += value; }
			remove { TabStopChanged -= value; }
		}

		event EventHandler IDataGridViewEx.VisibleChanged
		{
			add { VisibleChanged += value; }
			remove { VisibleChanged -= value; }
		}

		event EventHandler IDataGridViewEx.Click
		{
			add { Click += value; }
			remove { Click -= value; }
		}

		event ControlEventHandler IDataGridViewEx.ControlAdded
		{
			add { ControlAdded += value; }
			remove { ControlAdded -= value; }
		}

		event ControlEventHandler IDataGridViewEx.ControlRemoved
		{
			add { ControlRemoved += value; }
			remove { ControlRemoved -= value; }
		}

		event DragEventHandler IDataGridViewEx.DragDrop
		{
			add { DragDrop += value; }
			remove { DragDrop -= value; }
		}

		event DragEventHandler IDataGridViewEx.DragEnter
		{
			add { DragEnter += value; }
			remove { DragEnter -= value; }
		}

		event DragEventHandler IDataGridViewEx.DragOver
		{
			add { DragOver += value; }
			remove { DragOver -= value; }
		}

		event EventHandler IDataGridViewEx.DragLeave
		{
			add { DragLeave += value; }
			remove { DragLeave -= value; }
		}

		event GiveFeedbackEventHandler IDataGridViewEx.GiveFeedback
		{
			add { GiveFeedback += value; }
			remove { GiveFeedback -= value; }
		}

		/// <summary>
		/// Raised each time a window handle is created, which happens again after a handle is
		/// recreated.
		/// </summary>
		event EventHandler IDataGridViewEx.HandleCreated
		{
			add { HandleCreated += value; }
			remove { HandleCreated -= value; }
		}

		event EventHandler IDataGridViewEx.HandleDestroyed
		{
			add { HandleDestroyed += value; }
			remove { HandleDestroyed -= value; }
		}

		event HelpEventHandler IDataGridViewEx.HelpRequested
		{
			add { HelpRequested += value; }
			remove { HelpRequested -= value; }
		}

		/// <summary>
		/// Raised by every Invalidate call, including the overloads further down.
		/// </summary>
		event InvalidateEventHandler IDataGridViewEx.Invalidated
		{
			add { Invalidated += value; }
			remove { Invalidated -= value; }
		}

		event PaintEventHandler IDataGridViewEx.Paint
		{
			add { Paint += value; }
			remove { Paint -= value; }
		}

		event QueryContinueDragEventHandler IDataGridViewEx.QueryContinueDrag
		{
			add { QueryContinueDrag += value; }
			remove { QueryContinueDrag -= value; }
		}

		event QueryAccessibilityHelpEventHandler IDataGridViewEx.QueryAccessibilityHelp
		{
			add { QueryAccessibilityHelp += value; }
			remove { QueryAccessibilityHelp -= value; }
		}

		event EventHandler IDataGridViewEx.DoubleClick
		{
			add { DoubleClick += value; }
			remove { DoubleClick -= value; }
		}

		event EventHandler IDataGridViewEx.Enter
		{
			add { Enter += value; }
			remove { Enter -= value; }
		}

		/// <summary>
		/// Focus moving into or out of the grid changes ContainsFocus, and with it what
		/// OnRowPrePaint draws on the next paint.
		/// </summary>
		event EventHandler IDataGridViewEx.GotFocus
		{
			add { GotFocus += value; }
			remove { GotFocus -= value; }
		}

		event KeyEventHandler IDataGridViewEx.KeyDown
		{
			add { KeyDown += value; }
			remove { KeyDown -= value; }
		}

		event KeyPressEventHandler IDataGridViewEx.KeyPress
		{
			add { KeyPress += value; }
			remove { KeyPress -= value; }
		}

		event KeyEventHandler IDataGridViewEx.KeyUp
		{
			add { KeyUp += value; }
			remove { KeyUp -= value; }
		}

		event LayoutEventHandler IDataGridViewEx.Layout
		{
			add { Layout += value; }
			remove { Layout -= value; }
		}

		event EventHandler IDataGridViewEx.Leave
		{
			add { Leave += value; }
			remove { Leave -= value; }
		}

		event EventHandler IDataGridViewEx.LostFocus
		{
			add { LostFocus += value; }
			remove { LostFocus -= value; }
		}

		event MouseEventHandler IDataGridViewEx.MouseClick
		{
			add { MouseClick += value; }
			remove { MouseClick -= value; }
		}

		event MouseEventHandler IDataGridViewEx.MouseDoubleClick
		{
			add { MouseDoubleClick += value; }
			remove { MouseDoubleClick -= value; }
		}

		event EventHandler IDataGridViewEx.MouseCaptureChanged
		{
			add { MouseCaptureChanged += value; }
			remove { MouseCaptureChanged -= value; }
		}

		event MouseEventHandler IDataGridViewEx.MouseDown
		{
			add { MouseDown += value; }
			remove { MouseDown -= value; }
		}

		event EventHandler IDataGridViewEx.MouseEnter
		{
			add { MouseEnter += value; }
			remove { MouseEnter -= value; }
		}

		event EventHandler IDataGridViewEx.MouseLeave
		{
			add { MouseLeave += value; }
			remove { MouseLeave -= value; }
		}

		event EventHandler IDataGridViewEx.MouseHover
		{
			add { MouseHover += value; }
			remove { MouseHover -= value; }
		}

		event MouseEventHandler IDataGridViewEx.MouseMove
		{
			add { MouseMove += value; }
			remove { MouseMove -= value; }
		}

		event MouseEventHandler IDataGridViewEx.MouseUp
		{
			add { MouseUp += value; }
			remove { MouseUp -= value; }
		}

		event MouseEventHandler IDataGridViewEx.MouseWheel
		{
			add { MouseWheel += value; }
			remove { MouseWheel -= value; }
		}

		event EventHandler IDataGridViewEx.Move
		{
			add { Move += value; }
			remove { Move -= value; }
		}

		event PreviewKeyDownEventHandler IDataGridViewEx.PreviewKeyDown
		{
			add { PreviewKeyDown += value; }
			remove { PreviewKeyDown -= value; }
		}

		event EventHandler IDataGridViewEx.Resize
		{
			add { Resize += value; }
			remove { Resize -= value; }
		}

		event UICuesEventHandler IDataGridViewEx.ChangeUICues
		{
			add { ChangeUICues += value; }
			remove { ChangeUICues -= value; }
		}

		event EventHandler IDataGridViewEx.SystemColorsChanged
		{
			add { SystemColorsChanged += value; }
			remove { SystemColorsChanged -= value; }
		}

		/// <summary>
		/// Setting Cancel keeps focus in the grid when the user tries to leave it.
		/// </summary>
		event System.ComponentModel.CancelEventHandler IDataGridViewEx.Validating
		{
			add { Validating += value; }
			remove { Validating -= value; }
		}

		event EventHandler IDataGridViewEx.Validated
		{
			add { Validated += value; }
			remove { Validated -= value; }
		}

		event EventHandler IDataGridViewEx.ParentChanged
		{
			add { ParentChanged += value; }
			remove { ParentChanged -= value; }
		}

		event EventHandler IDataGridViewEx.ImeModeChanged
		{
			add { ImeModeChanged += value; }
			remove { ImeModeChanged -= value; }
		}

		/// <summary>
		/// The size the grid would like given its content. It is read-only.
		/// </summary>
		Size IDataGridViewEx.PreferredSize
		{
			get { return PreferredSize; }
		}

		void IDataGridViewEx.ResetBindings()
		{
			ResetBindings();
		}

		System.IAsyncResult IDataGridViewEx.BeginInvoke(Delegate method)
		{
			// BeginInvoke and Invoke run the delegate on the thread that owns the control's
			// handle, so these two may be called from other threads. Invoke waits for the delegate
			// to finish; BeginInvoke does not.
			return BeginInvoke(method);
		}

		void IDataGridViewEx.BringToFront()
		{
			BringToFront();
		}

		/// <summary>
		/// True when ctl is a child of the grid at any depth, such as the editing control inside
		/// the editing panel.
		/// </summary>
		bool IDataGridViewEx.Contains(Control ctl)
		{
			return Contains(ctl);
		}

		Graphics IDataGridViewEx.CreateGraphics()
		{
			// The caller owns the returned Graphics and has to dispose it.
			return CreateGraphics();
		}

		/// <summary>
		/// Creates the handle, and those of visible child controls, if they do not exist yet.
		/// </summary>
		void IDataGridViewEx.CreateControl()
		{
			CreateControl();
		}

		/// <summary>
		/// Blocks until the drag ends. It returns the effect the drop target chose, or None when
		/// the drag was cancelled.
		/// </summary>
		DragDropEffects IDataGridViewEx.DoDragDrop(object data, DragDropEffects allowedEffects)
		{
			return DoDragDrop(data, allowedEffects);
		}

		/// <summary>
		/// targetBounds gives where in the bitmap the grid is drawn, in bitmap pixels.
		/// </summary>
		void IDataGridViewEx.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
		{
			DrawToBitmap(bitmap, targetBounds);
		}

		/// <summary>
		/// Null when the grid is not on a form.
		/// </summary>
		Form IDataGridViewEx.FindForm()
		{
			return FindForm();
		}

		/// <summary>
		/// Returns false when the grid cannot take focus, for example while disabled. Success makes
		/// ContainsFocus true, so selection and focus marks are drawn again.
		/// </summary>
		bool IDataGridViewEx.Focus()
		{
			return Focus();
		}

		ImeMode IDataGridViewEx.ImeMode
		{
			get
			{
				return ImeMode;
			}
			set
			{
				ImeMode = value;
			}
		}

		/// <summary>
		/// pt is in client coordinates, and the result is null when no child is at that point.
		/// skipValue lets invisible, disabled or transparent children be passed over.
		/// </summary>
		Control IDataGridViewEx.GetChildAtPoint(Point pt, GetChildAtPointSkip skipValue)
		{
			return GetChildAtPoint(pt, skipValue);
		}

		Control IDataGridViewEx.GetChildAtPoint(Point pt)
		{
			return GetChildAtPoint(pt);
		}

		/// <summary>
		/// The nearest container control up the parent chain, typically the form.
		/// </summary>
		IContainerControl IDataGridViewEx.GetContainerControl()
		{
			return GetContainerControl();
		}

		/// <summary>
		/// Steps through child controls in Tab order, forward or backward from ctl.
		/// </summary>
		Control IDataGridViewEx.GetNextControl(Control ctl, bool forward)
		{
			return GetNextControl(ctl, forward);
		}

		void IDataGridViewEx.Hide()
		{
			Hide();
		}

		/// <summary>
		/// Marks the area inside the region for repainting. Nothing is drawn until the next paint,
		/// or until Update forces it.
		/// </summary>
		void IDataGridViewEx.Invalidate(Region region)
		{
			Invalidate(region);
		}

		/// <summary>
		/// With invalidateChildren true, the child controls in that area, such as the editing
		/// control, are marked as well.
		/// </summary>
		void IDataGridViewEx.Invalidate(Region region, bool invalidateChildren)
		{
			Invalidate(region, invalidateChildren);
		}

		void IDataGridViewEx.Invalidate()
		{
			Invalidate();
		}

		void IDataGridViewEx.Invalidate(bool invalidateChildren)
		{
			Invalidate(invalidateChildren);
		}

		void IDataGridViewEx.Invalidate(Rectangle rc)
		{
			Invalidate(rc);
		}

		void IDataGridViewEx.Invalidate(Rectangle rc, bool invalidateChildren)
		{
			Invalidate(rc, invalidateChildren);
		}

		/// <summary>
		/// Waits for the delegate and returns its result, while BeginInvoke above returns at once.
		/// </summary>
		object IDataGridViewEx.Invoke(Delegate method)
		{
			return Invoke(method);
		}

		/// <summary>
		/// Lays out the children now, unless layout is suspended.
		/// </summary>
		void IDataGridViewEx.PerformLayout()
		{
			PerformLayout();
		}

		void IDataGridViewEx.PerformLayout(Control affectedControl, string affectedProperty)
		{
			PerformLayout(affectedControl, affectedProperty);
		}

		/// <summary>
		/// Example: if the client area's top-left is at screen (100, 200), the screen point (150,
		/// 260) becomes (50, 60).
		/// </summary>
		Point IDataGridViewEx.PointToClient(Point p)
		{
			return PointToClient(p);
		}

		/// <summary>
		/// The reverse of PointToClient: with the same origin, (50, 60) becomes (150, 260).
		/// </summary>
		Point IDataGridViewEx.PointToScreen(Point p)
		{
			return PointToScreen(p);
		}

		PreProcessControlState IDataGridViewEx.PreProcessControlMessage(ref Message msg)
		{
			return PreProcessControlMessage(ref msg);
		}

		/// <summary>
		/// The rectangle form of PointToClient: the size stays the same and only the location
		/// moves.
		/// </summary>
		Rectangle IDataGridViewEx.RectangleToClient(Rectangle r)
		{
			return RectangleToClient(r);
		}

		Rectangle IDataGridViewEx.RectangleToScreen(Rectangle r)
		{
			return RectangleToScreen(r);
		}

		void IDataGridViewEx.ResetImeMode()
		{
			ResetImeMode();
		}

		/// <summary>
		/// SuspendLayout calls nest, and layout resumes only when each one has been matched by a
		/// ResumeLayout. This overload then carries out any pending layout.
		/// </summary>
		void IDataGridViewEx.ResumeLayout()
		{
			ResumeLayout();
		}

		/// <summary>
		/// With false, pending layout requests are not carried out now.
		/// </summary>
		void IDataGridViewEx.ResumeLayout(bool performLayout)
		{
			ResumeLayout(performLayout);
		}

		/// <summary>
		/// Scales size and location by the same ratio: 2 turns a 100 by 50 grid into 200 by 100.
		/// </summary>
		void IDataGridViewEx.Scale(float ratio)
		{
			Scale(ratio);
		}

		/// <summary>
		/// Uses separate factors for width and height: (2, 1) doubles only the horizontal
		/// dimensions.
		/// </summary>
		void IDataGridViewEx.Scale(float dx, float dy)
		{
			Scale(dx, dy);
		}

		void IDataGridViewEx.Scale(SizeF factor)
		{
			Scale(factor);
		}

		void IDataGridViewEx.Select()
		{
			Select();
		}

		/// <summary>
		/// Moves focus among the grid's child controls, starting from ctl. wrap returns to the
		/// first one after the last.
		/// </summary>
		bool IDataGridViewEx.SelectNextControl(Control ctl, bool forward, bool tabStopOnly, bool nested, bool wrap)
		{
			return SelectNextControl(ctl, forward, tabStopOnly, nested, wrap);
		}

		void IDataGridViewEx.SendToBack()
		{
			SendToBack();
		}

		/// <summary>
		/// Sets location and size in one call instead of four separate property assignments.
		/// </summary>
		void IDataGridViewEx.SetBounds(int x, int y, int width, int height)
		{
			SetBounds(x, y, width, height);
		}

		/// <summary>
		/// Only the parts named in specified take effect: with BoundsSpecified.Width, SetBounds(0,
		/// 0, 300, 0) changes only the width, to 300.
		/// </summary>
		void IDataGridViewEx.SetBounds(int x, int y, int width, int height, BoundsSpecified specified)
		{
			SetBounds(x, y, width, height, specified);
		}

		void IDataGridViewEx.Show()
		{
			Show();
		}

		/// <summary>
		/// Pair each call with ResumeLayout. While layout is suspended, size and child changes do
		/// not trigger layout.
		/// </summary>
		void IDataGridViewEx.SuspendLayout()
		{
			SuspendLayout();
		}

		/// <summary>
		/// Paints any area already marked invalid right away, instead of waiting for the next paint
		/// message.
		/// </summary>
		void IDataGridViewEx.Update()
		{
			Update();
		}

		/// <summary>
		/// The column index comes first: this[1, 0] is the second column of the first row.
		/// </summary>
		DataGridViewCell IDataGridViewEx.this[int columnIndex, int rowIndex]
		{
			get
			{
				return this[columnIndex, rowIndex];
			}
			set
			{
				// Replaces the cell object at that position rather than its value.
				this[columnIndex, rowIndex] = value;
			}
		}

		/// <summary>
		/// columnName is the column's Name, not its HeaderText.
		/// </summary>
		DataGridViewCell IDataGridViewEx.this[string columnName, int rowIndex]
		{
			get
			{
				return this[columnName, rowIndex];
			}
			set
			{
				this[columnName, rowIndex] = value;
			}
		}

		#endregion
	}
}
