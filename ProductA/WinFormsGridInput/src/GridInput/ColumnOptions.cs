using System;

namespace GridInput
{
	/// <summary>
	/// Represents properties of a specific column in the grid.
	/// </summary>
	public class ColumnOptions
	{
		/// <summary>
		/// Gets or sets the type of control being used to edit it's column.
		/// </summary>
		public Type EditorType { get; set; }

		/// <summary>
		/// Gets or sets the converter used for the column's values.
		/// </summary>
		public IConverter ValueConverter { get; set; }

		/// <summary>
		/// Gets or sets a bool value used to autmatically validation for the column.
		/// </summary>
		public bool IsRequired { get; set; }

		/// <summary>
		/// Gets or sets a bool value used to automatically validate duplicates for the column.
		/// </summary>
		public bool AllowDuplicates { get; set; }

		/// <summary>
		/// Gets or sets the values available to the column.
		/// </summary>
		public object Values { get; set; }

		/// <summary>
		/// Gets or sets the details .
		/// </summary>
		public object ColumnDetails { get; set; }

		/// <summary>
		/// Gets or sets a bool value indicating whether dropping is allowed on the column.
		/// </summary>
		public bool AllowDrop { get; set; }
	}
}
