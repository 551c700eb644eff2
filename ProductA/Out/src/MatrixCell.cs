namespace Out
{
    /// <summary>
    /// One cell of an exported matrix. The constructor takes the variable the cell stands for;
    /// Value is the text shown, and Data the number written when IsData is set. A link cell
    /// (IsLink) points at the sheet named by Variable. Width and Height are worked out by the
    /// exporter, in pixels.
    /// </summary>
    public class MatrixCell
    {
        public MatrixCell(string variable)
        {
            Variable = variable;
            ColumnSpan = 1;
            IsWordWrap = true;
            Style = new CellStyles();
        }

        public string Value { get; set; }
        public double Data { get; set; }
        public string Format { get; set; }
        public CellStyles Style { get; set; }
        public MatrixCellType Type { get; set; }
        public MatrixCellContentType ContentType { get; set; }
        public string Variable { get; set; }
        public string Comment { get; set; }
        public string ScreenTip { get; set; }
        public int ColumnSpan { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int MaxWidth { get; set; }
        public bool IsData { get; set; }
        public bool IsLink { get; set; }
        public bool IsWordWrap { get; set; }
    }
}
