/*
 * Text column whose template setter rejects cells whose type TextBoxCellEx cannot be assigned to;
 * null and the default text-box cell pass.
 */
using System.Windows.Forms;

namespace GridInput
{
	internal class TextBoxColumnEx : DataGridViewTextBoxColumn
	{
		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				if (value != null && !value.GetType().IsAssignableFrom(typeof(TextBoxCellEx)))
				{
					throw new System.InvalidCastException("Must be a TextBoxCellEx");
				}
				base.CellTemplate = value;
			}
		}
	}
}
