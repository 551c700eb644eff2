/*
 * Editing control the grid shows for TemplateCells; it holds one child editor and passes grid
 * traffic to it. Values go in through StringValue and come out as DisplayValue, key presses and
 * Alt-down go to the child, and focus events on the child decide when the cell is marked dirty or
 * the editor re-prepared. Handlers are hooked onto each child as it is added and unhooked when it
 * is removed or loses its parent. Changing right-to-left disposes the child so the cell builds a
 * fresh one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using VelnoTro.Core.Interfaces;

namespace GridInput
{
	class TemplateControl : Control, IDataGridViewEditingControl
	{
		private DataGridView _dataGridView;
		private bool _valueChanged = false;
		private int _rowIndex;

		public Control ChildControl { get; set;}

		/// <summary>
		/// The container itself is no tab stop, so focus lands on the child.
		/// </summary>
		public TemplateControl() { TabStop = false; }

		protected override void OnControlAdded(ControlEventArgs e)
		{
			e.Control.CausesValidation = true;
			e.Control.LostFocus += Control_LostFocus;
			e.Control.Enter += Control_Enter;
			e.Control.ParentChanged += Control_ParentChanged;

			base.OnControlAdded(e);
		}

		/// <summary>
		/// Unhooking a child that OnControlRemoved already unhooked does nothing, since removing an
		/// absent handler is a no-op.
		/// </summary>
		private void Control_ParentChanged(object sender, EventArgs e)
		{
// ReSharper disable SuspiciousTypeConversion.Global
			var ctrl = sender as Control;
// ReSharper restore SuspiciousTypeConversion.Global
			if (ctrl != null && ctrl.Parent == null)
			{
				ctrl.LostFocus -= Control_LostFocus;
				ctrl.Enter -= Control_Enter;
				ctrl.ParentChanged -= Control_ParentChanged;
			}
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			if (e.Control != null)
			{
				e.Control.LostFocus -= Control_LostFocus;
				e.Control.Enter -= Control_Enter;
				e.Control.ParentChanged -= Control_ParentChanged;
			}
			base.OnControlRemoved(e);
		}

		/// <summary>
		/// Shared by every TemplateControl: the last cell for which an editor was prepared on
		/// Enter. Starting at 0,0, the first Enter on cell (0,0) skips PrepareControl, while
		/// PrepareEditingControlForEdit still calls it.
		/// </summary>
		static int _prevRowIndex = 0;
		static int _prevСolumnIndex = 0;

		private void Control_Enter(object sender, EventArgs e)
		{
			var gridEdit = ChildControl as IGridEditor;
			if(gridEdit!=null)
			{
				if (_prevRowIndex != _dataGridView.CurrentCell.RowIndex || _prevСolumnIndex != _dataGridView.CurrentCell.ColumnIndex)
				{
					(ChildControl as IGridEditor).PrepareControl();
					_prevRowIndex = _dataGridView.CurrentCell.RowIndex;
					_prevСolumnIndex = _dataGridView.CurrentCell.ColumnIndex;
				}
			}
		}

        /// <summary>
        /// Compares the editor's text with the cell value through object.Equals, so a string
        /// against a non-string value, such as "5" against the integer 5, or against DBNull, counts
        /// as changed and marks the cell dirty.
        /// </summary>
        private void Control_LostFocus(object sender, EventArgs e)
		{
            var editor = ChildControl as IGridEditor;

            if (editor == null)
				return;

            if (!Equals(editor.StringValue, _dataGridView.CurrentCell.Value))
            {
                _valueChanged = true;
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
		{
			var editor = ChildControl as IGridEditor;
			if (editor != null)
			{
				editor.OnKeyPressed(e);
			}
			base.OnKeyPress(e);
		}

        internal void OnAltDown()
		{
			var editor = ChildControl as IGridEditor;
			if (editor != null)
			{
				editor.OnAltDown();
			}
		}

		#region IDataGridViewEditingControl Members

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			this.Font = dataGridViewCellStyle.Font;
			this.ForeColor = dataGridViewCellStyle.ForeColor;
			this.BackColor = dataGridViewCellStyle.BackColor;
		}

		public DataGridView EditingControlDataGridView
		{
			get
			{
				return _dataGridView;
			}
			set
			{
				_dataGridView = value;
			}
		}
        /// <summary>
        /// Reading and writing go through different editor properties, DisplayValue out and
        /// StringValue in; null is written as an empty string.
        /// </summary>
        public object EditingControlFormattedValue
		{
			get
			{
				var templCtrl = ChildControl as IGridEditor;
				if (templCtrl == null)
				{
					throw new Exception("Editor must implement IGridEditor.");
				}
				return templCtrl.DisplayValue;
			}
			set
			{
				var templCtrl = ChildControl as IGridEditor;
				if (templCtrl == null)
				{
					throw new Exception("Editor must implement IGridEditor.");
				}
				if (value != null)
				{
					templCtrl.StringValue = value.ToString();
				}
				else
				{
					templCtrl.StringValue = "";
				}
			}
		}

		public Cursor EditingPanelCursor
		{
			get
			{
				return base.Cursor;
			}
		}

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return EditingControlFormattedValue;
		}

		/// <summary>
		/// Focuses the child unless the cell is already in edit mode with the child focused, then
		/// prepares the editor; selectAll is not used.
		/// </summary>
		public void PrepareEditingControlForEdit(bool selectAll)
		{
			if (!_dataGridView.CurrentCell.IsInEditMode || !ChildControl.Focused)
			{
				ChildControl.Focus();
			}
			var templCtrl = ChildControl as IGridEditor;
            if (templCtrl != null)
                templCtrl.PrepareControl();
		}

		public bool RepositionEditingControlOnValueChange
		{
			get
			{
				return false;
			}
		}

        public int EditingControlRowIndex
        {
            get
            {
                return _rowIndex;
            }
            set
            {
                _rowIndex = value;
            }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return _valueChanged;
            }
            set
            {
                _valueChanged = value;
            }
        }

        /// <summary>
        /// Modifiers are masked off, so navigation keys, Shift+Left included, always stay with the
        /// editor; any other key goes to the editor only when the grid does not claim it.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    return true;

                default:
                    return !dataGridViewWantsInputKey;
            }
        }
		#endregion IDataGridViewEditingControl Members

		#region IDisposable Members

		/// <summary>
		/// The child is disposed explicitly as well, which covers an editor that
		/// DetachEditingControl took out of Controls.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (ChildControl != null)
			{
				ChildControl.Dispose();
			}
			base.Dispose (disposing);
		}
		#endregion IDisposable Members

		/// <summary>
		/// Dropping the child makes the next InitializeEditingControl create a new editor under the
		/// new layout.
		/// </summary>
		protected override void OnRightToLeftChanged(EventArgs e)
		{
			base.OnRightToLeftChanged(e);

			if (ChildControl != null)
			{
				ChildControl.Dispose();
				ChildControl = null;
			}
		}
	}
}
