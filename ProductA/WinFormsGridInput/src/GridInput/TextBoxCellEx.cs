/*
 * Text cell that, when its column is a TemplateColumn with a converter, formats values with
 * ConvertVal and parses edited text with ConvertStr, bypassing the base type conversion and cell
 * style; otherwise it behaves as a plain text cell. TemplateCell derives from it, so template
 * columns get this conversion.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;

namespace GridInput
{
	class TextBoxCellEx : DataGridViewTextBoxCell
	{
		protected IConverter Converter
		{
			get
			{
				if (this.OwningColumn is TemplateColumn)
				return (this.OwningColumn as TemplateColumn).Converter;
				return null;
			}
		}


		public override object ParseFormattedValue(
			object formattedValue,
			DataGridViewCellStyle cellStyle,
			TypeConverter formattedValueTypeConverter,
			TypeConverter valueTypeConverter)
		{
			if (Converter != null)
			{
				return Converter.ConvertStr(formattedValue.ToString());
			}

			return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
		}

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			if (Converter != null)
			{
				return Converter.ConvertVal(value);
			}
			return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
		}
	}
}
