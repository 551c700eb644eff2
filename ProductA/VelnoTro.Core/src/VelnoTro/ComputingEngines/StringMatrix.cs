/*
 * Parses a matrix written as text, with rows separated by backslashes and cells by commas, into a
 * two-dimensional string array, and gives read access to its cells and columns. The constructor
 * fills the array once. EncodeColumn can then rewrite a column in place, and RowCount, ColCount,
 * the indexer and DataCol read the result. An empty input string leaves no array, and the counts
 * then report zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace VelnoTro.ComputingEngines
{
    public class StringMatrix
    {
        string[,] _Matrix;

        public StringMatrix(string MatrixInStataNotation)
        {
            _Matrix = FromString(MatrixInStataNotation);
        }

        /// <summary>
        /// from strings
        /// </summary>
        /// <param name="value">matrix delimited by \ and ,</param>
        /// <returns></returns>
        private static string[,] FromString(string value)
        {
            if (value == "") { return null; }
            char RowEndString = '\\';
            char ColumnEndString = ',';
            string[] Rows = value.Split(RowEndString);
            // The column count comes from the first row only, so "a,b\c,d" gives 2 rows and 2
            // columns.
            MatSize Dims = GetMatrixDimensionsFromString(value);
            string[,] ret = new string[Dims.Rows, Dims.Cols];
            for (int r = 0; r < Dims.Rows; r++)
            {
                string[] Cols = Rows[r].Split(ColumnEndString);
                for (int c = 0; c < Dims.Cols; c++)
                {
                    ret[r, c] = Cols[c];
                }
            }
            return ret;
        }

        private static MatSize GetMatrixDimensionsFromString(string value)
        {
            if (value == null) { return new MatSize(0, 0); }
            char RowEndString = '\\';
            char ColumnEndString = ',';
            string[] Rows = value.Split(RowEndString);
            int R = Rows.Length;
            int C = Rows[0].Split(ColumnEndString).Length;
            MatSize ret = new MatSize(R, C);
            return ret;
        }

        public void EncodeColumn(int ColumnIndex)
        {
            for (int row = 0; row < _Matrix.GetLength(0); row++)
            {
                // Each cell becomes the Base64 of its UTF-8 bytes, so "ab" becomes "YWI=". A
                // second call encodes the already-encoded text again.
                _Matrix[row, ColumnIndex] = Convert.ToBase64String(Encoding.UTF8.GetBytes(_Matrix[row, ColumnIndex]));
            }

        }

        /// <summary>
        /// Looks for tags of the form Tag.1 through Tag.99 as whole space-separated words and
        /// returns their zero-based column indices. With Tag "v" and Tags "v.1 x v.3" the result is
        /// {0, 2}. Padding both strings with spaces lets the first and last words match while
        /// keeping "v.1" from matching inside "v.10".
        /// </summary>
        public int[] GetColumnsToRecode(string Tag, string Tags)
        {
            List<int> ret = new List<int>();
            for (int i = 1; i < 100; i++)
            {
                if ((" " + Tags + " ").Contains(" " + Tag + "." + i.ToString() + " "))
                {
                    ret.Add(i - 1);
                }
            }
            return ret.ToArray();
        }

        public int RowCount
        {
            get
            {
                return _Matrix != null? _Matrix.GetUpperBound(0)+1 : 0;
            }
        }

        public int ColCount
        {
            get
            {
                return _Matrix != null ? _Matrix.GetUpperBound(1) +1 : 0;
            }
        }

        public string this[int rowIndex, int colIndex]
        {
            get
            {
                return _Matrix[rowIndex, colIndex];
            }
        }

        public string[] DataCol(int colIndex)
        {
            // Returns null rather than an empty array when the matrix holds no rows.
            if (RowCount == 0) { return null; }
            string[] ret = new string[RowCount];
            for (int i = 0; i < RowCount; i++)
            {
                ret[i] = this[i, colIndex];
            }
            return ret;
        }

    }

    class MatSize
    {
        public int Rows;
        public int Cols;

        public MatSize(int R, int C)
        {
            Rows = R;
            Cols = C;
        }
    }
}
