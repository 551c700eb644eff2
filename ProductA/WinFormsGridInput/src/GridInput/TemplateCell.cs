/*
 * Cell that edits through a custom control: each cell stores an editor type and an init context.
 * When editing starts, the cell makes sure the grid's TemplateControl hosts an editor of that
 * type, creating one when needed, then loads the cell value into it as a string. Clone copies both
 * fields, since the grid builds cells by cloning the column's template.
 */
using System;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;

namespace GridInput
{
	class TemplateCell : TextBoxCellEx
	{
		private Type _editorType;
		private Object _context;

		public TemplateCell() { /*Required by the .NET Framework for cloning.*/}

		public TemplateCell(Type editor, Object initContext)
		{
			_editorType = editor;
			_context = initContext;
		}

		/// <summary>
		/// With right-to-left layout the editor is taken out of the container when editing ends,
		/// after the cell is marked dirty; InitializeEditingControl adds it back.
		/// </summary>
		public override void DetachEditingControl()
		{
			TemplateControl templCtrl = DataGridView.EditingControl as TemplateControl;

			if (templCtrl != null &&
				templCtrl.RightToLeft == RightToLeft.Yes)
			{
				DataGridView.NotifyCurrentCellDirty(true);
				templCtrl.Controls.Clear();
			}
			base.DetachEditingControl();
		}

		public override void InitializeEditingControl(
			int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			// Under Mono the grid holds the editing control itself, and the text-box cell's set-up
			// would put a text box of its own in its place.
			if (DataGridView.EditingControl.Parent != DataGridView)
				base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			TemplateControl templCtrl = DataGridView.EditingControl as TemplateControl;
			if (templCtrl == null)
			{
				throw new Exception();
			}
			IGridEditor editor = null;

			// An existing editor is reused only when it is alive and of this cell's editor type;
			// otherwise a new one is made through its parameterless constructor, initialized with
			// the context, docked to fill and put in place of the container's children.
			if (templCtrl.ChildControl == null || templCtrl.ChildControl.IsDisposed ||
				!_editorType.IsInstanceOfType(templCtrl.ChildControl))
			{
				if (_editorType == null)
				{
					throw new Exception();
				}
				object childContrl = Activator.CreateInstance(_editorType);
				editor = childContrl as IGridEditor;
				Control childControl = childContrl as Control;

				if (editor != null)
				{
					editor.InitializeControl(_context);
				}
				else
				{
					throw new Exception("Editor must implement IGridEditor.");
				}

				if (childControl == null)
				{
					throw new Exception("Editor must derive from Control.");
				}
				childControl.Dock = DockStyle.Fill;
				templCtrl.ChildControl = childControl;
				templCtrl.Controls.Clear();
				templCtrl.Controls.Add(childControl);
			}
			else
			{
                var ed = templCtrl.ChildControl as IGridEditor;
                if(ed!=null)
					ed.InitializeControl(_context);
				if (templCtrl.RightToLeft == RightToLeft.Yes &&
					!templCtrl.Controls.Contains(templCtrl.ChildControl))
				{
					templCtrl.Controls.Add(templCtrl.ChildControl);
				}
			}
			// Null and DBNull both load as an empty string.
			String initialEditorValue = "";
			
			if (DataGridView[ColumnIndex, rowIndex].Value != null && DataGridView[ColumnIndex, rowIndex].Value!=DBNull.Value)
			{
			    initialEditorValue = DataGridView[ColumnIndex, rowIndex].Value.ToString();
			}

			editor = templCtrl.ChildControl as IGridEditor;
			if (editor == null)
			{
				throw new Exception("Editor must implement IGridEditor.");
			}
			editor.StringValue = initialEditorValue;
		}

		public override Type EditType
		{
			get
			{
				return typeof(TemplateControl);
			}
		}

		public override object Clone()
		{
			var cell = (TemplateCell)base.Clone();
			cell._editorType = _editorType;
			cell._context = _context;
			return cell;
		}
	}
}
