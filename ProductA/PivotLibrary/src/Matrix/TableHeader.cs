namespace PivotLibrary.Matrix
{
    using Out;

    /// <summary>
    /// A header cell in the output matrix with its position, span and style.
    /// </summary>
    public class TableHeader
    {
        #region Properties

        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>The style.</value>
        public CellStyles Style { get; set; }

        /// <summary>
        /// Gets or sets the variable.
        /// </summary>
        /// <value>The variable.</value>
        public string Variable { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the column span.
        /// </summary>
        /// <value>The column span.</value>
        public int ColumnSpan { get; set; }

        /// <summary>
        /// Gets or sets the index of the row.
        /// </summary>
        /// <value>The index of the row.</value>
        public int RowIndex { get; set; }

        /// <summary>
        /// Gets or sets the index of the col.
        /// </summary>
        /// <value>The index of the col.</value>
        public int ColIndex { get; set; }

        #endregion
    }
}
