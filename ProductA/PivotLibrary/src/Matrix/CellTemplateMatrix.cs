/*
 * Holds a string template grid with its width, height, row and column names and a complexity flag,
 * and has no logic of its own.
 */
using PivotLibrary.Library;
using SpreadsheetGear;

namespace PivotLibrary.Matrix
    {
    public class CellTemplateMatrix
        {
        public int Width { get; set; }
        public int Height { get; set; }

        public bool IsComplex { get; set; }

        public string[] RowNames { get; set; }
        public string[] ColNames { get; set; }

        public string[,] Matrix { get; set; }

        public CellTemplateMatrix()
            {

            }
        }
    }
