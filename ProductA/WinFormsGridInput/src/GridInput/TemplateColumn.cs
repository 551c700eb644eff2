/*
 * Column whose cells are TemplateCells sharing one editor type and init context, and which holds
 * the IConverter that TextBoxCellEx reads through OwningColumn. Clone copies Tag, the converter
 * and the cell template onto the copy.
 */
using System;
using System.Windows.Forms;

namespace GridInput
{
	class TemplateColumn : DataGridViewColumn
	{
		private IConverter _converter;
		/// <summary>
		/// Cells built this way have no editor type, which InitializeEditingControl requires.
		/// </summary>
		public TemplateColumn() : base(new TemplateCell())
		{
		}

        internal IConverter Converter
        {
			get { return _converter; }
        }

        public TemplateColumn(Type customEditor, Object initContext, IConverter converter)
			: base(new TemplateCell(customEditor,initContext))
		{
											 
			_converter = converter;
		}

		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				// Ensure that the cell used for the template is a TemplateCell.
				if (value != null &&
					!value.GetType().IsAssignableFrom(typeof(TemplateCell)))
				{
					throw new InvalidCastException("Must be a TemplateCell");
				}
				base.CellTemplate = value;
			}
		}

		public override object Clone()
		{
			var col = base.Clone() as TemplateColumn;
			col.Tag = Tag;
			col._converter = _converter;
			col.CellTemplate = CellTemplate;
			return col;
		}
	}
}
