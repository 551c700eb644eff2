/*
 * Holds a table as a list of MatrixCell rows, along with its matrix type, a sheet width, row
 * styles and a comment style. It also builds blank rows that callers fill and add.
 */
using System;
using System.Collections.Generic;

namespace Out.Exporter
{
    public class ExportMatrix
    {
        /// <summary>
        /// Starts with an empty table, DataTable type and zero width; Styles and CommentStyle stay
        /// null.
        /// </summary>
        public ExportMatrix()
        {
            this.Type = MatrixType.DataTable;
            this.MaxSheetWidth = 0;
            this.Table = new List<List<MatrixCell>>();
        }

        /// <summary>
        /// MaxSheetWidth keeps its default of zero here. A null table is allowed, and RowCount and
        /// ColCount then report zero.
        /// </summary>
        public ExportMatrix(List<List<MatrixCell>> table, MatrixType type, Dictionary<int, CellStyles> styles, CellStyles commentStyle)
        {
            this.Table = table;
            this.Type = type;
            this.Styles = styles;
            this.CommentStyle = commentStyle;
        }

        public List<List<MatrixCell>> Table { get; private set; }
        public int RowCount { get { if (Table != null) return Table.Count; else return 0; } }
        /// <summary>
        /// Reads the width of the first row; an empty or null table gives zero.
        /// </summary>
        public int ColCount { get { if (Table != null && Table.Count > 0) return Table[0].Count; else return 0; } }
        public MatrixType Type { get; set; }
        public int MaxSheetWidth { get; set; }
        public CellStyles CommentStyle { get; set; }
        public Dictionary<int, CellStyles> Styles { get; set; } // список стилей для определенных строк

        public List<MatrixCell> GetTableRow(int colCount)
        {
            return GetTableRowWithStyle(colCount, null);
        }

        /// <summary>
        /// Each cell gets a null value and shares the same style reference; a colCount of zero or
        /// less returns an empty list.
        /// </summary>
        public List<MatrixCell> GetTableRowWithStyle(int colCount, CellStyles style)
        {
            List<MatrixCell> row = new List<MatrixCell>();

            for (int j = 0; j < colCount; j++)
            {
                MatrixCell cell = new MatrixCell(null) { Style = style };
                row.Add(cell);
            }

            return row;
        }
    }
}
