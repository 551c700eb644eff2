/*
 * Base for pivot matrices. The row and column header lists set the dimensions, and Data, Variables
 * and Formats are parallel string grids indexed by row, then column.
 */
using System.Collections.Generic;

namespace PivotLibrary.MatrixEngine
{
    public abstract class BaseMatrix
    {
        public int RowCount
        {
            get { return RowNames.Count; }
        }
        public int ColCount
        {
            get { return ColNames.Count; }
        }

        public List<Matrix.PairRow> RowNames { get; set; }
        public List<Matrix.PairRow> ColNames { get; set; }

        public List<List<string>> Data = new List<List<string>>();
        public List<List<string>> Variables = new List<List<string>>();
        public List<List<string>> Formats = new List<List<string>>();

        /// <summary>
        /// The indexer reads and writes the Variables grid, not Data.
        /// </summary>
        public string this[int i, int j]
        {
            get { return Variables[i][j]; }
            set { Variables[i][j] = value; }
        }
    }
}
