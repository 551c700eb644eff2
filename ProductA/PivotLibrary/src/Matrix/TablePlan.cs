/*
 * Parses a table template into a tree. The plane form "{(rows); (cols); (cell)}" gives row, column
 * and cell expressions, and a cell starting with '[' is a grid of nested plans, with rows split by
 * backslash and cells by comma. The constructor recurses into each grid cell and aligns the cells'
 * row and column expressions. GenerateCombinations must be called before RowList and ColList are
 * used; it expands those expressions into PairRow lists through IDataAccess, recursing into grid
 * cells. ToString writes the parsed plan back in template form.
 */
using System;
using System.Collections.Generic;
using PivotLibrary.DataAccess;
using PivotLibrary.Util;

namespace PivotLibrary.Matrix
    {
    public class TablePlan
        {
        /// <summary>
        /// An empty s throws at s[0], and a plane form with fewer than two ';' throws when parts is
        /// indexed. The split is capped at three so the cell part keeps its own ';' characters;
        /// e.g. "{(A B); (C); (X)}" gives Row "A B", Col "C" and Cell "X".
        /// </summary>
        public TablePlan(string s)
            {
            IsPlane = true;
            HasHeaders = true;
            var trimChars1 = new[] { '(', ')', ' ' };
            var trimChars2 = new[] {'{', '}', ' '};
            var trimChars3 = new[] {'[', ']', ' '};
            string[] parts;
            if (s[0] != '[')
                {
                parts = s.Trim(trimChars2).Split(new[] { ';' }, 3);
                Row = parts[0].Trim(trimChars1);
                Col = parts[1].Trim(trimChars1);
                Cell = parts[2].Trim(trimChars1);
                }
            else
                {
                // A bare grid has no row or column expressions of its own.
                HasHeaders = false;
                Row = string.Empty;
                Col = string.Empty;
                Cell = s;
                }

            // Only a cell starting with '[' is a grid; an empty Cell throws here.
            if (Cell[0] != '[')
                return;
            IsPlane = false;
            var flatParts = StringUtils.MySplitString(Cell.Trim(trimChars3), '\\');
            var cellParts = new List<string[]>();
            _rows = flatParts.Length;
            _cols = -1;
            // Every grid row must have as many cells as the first one, or an exception naming the
            // template is thrown.
            for (int i = 0; i < _rows; i++)
                {
                cellParts.Add(StringUtils.MySplitString(flatParts[i], ','));
                if (_cols == -1)
                    _cols = cellParts[i].Length;
                if (cellParts[i].Length != _cols)
                    throw new Exception("Inconsistent number of cells by rows in:" + s);
                }

            // rows[i] and cols[j] hold the expression shared by grid row i and grid column j; both
            // start as null.
            var rows = new string[_rows];
            var cols = new string[_cols];

            CellPlan = new TablePlan[_rows, _cols];

            for (int i = 0; i < _rows; i++)
                {
                for (int j = 0; j < _cols; j++)
                    {
                    CellPlan[i, j] = new TablePlan(cellParts[i][j]);
                    // The first cell in a grid row with a non-empty Row sets the shared value, and
                    // any other cell whose Row differs is overwritten with it. Cells before it
                    // with an empty Row get the still-null value, so Rows "", "A", "B" end as
                    // null, "A", "A". Columns are aligned the same way down each column.
                    if (string.IsNullOrEmpty(rows[i]) && !string.IsNullOrEmpty(CellPlan[i, j].Row))
                        rows[i] = CellPlan[i, j].Row;
                    else
                        if (rows[i] != CellPlan[i, j].Row)
                            CellPlan[i, j].Row = rows[i];

                    if (string.IsNullOrEmpty(cols[j]) && !string.IsNullOrEmpty(CellPlan[i, j].Col))
                        cols[j] = CellPlan[i, j].Col;
                    else
                        if (cols[j] != CellPlan[i, j].Col)
                            CellPlan[i, j].Col = cols[j];
                    }
                }
            }


        public string Row { get; set; }
        public List<PairRow> RowList { get; set; }

        public string Col { get; set; }
        public List<PairRow> ColList { get; set; }

        public string Cell { get; set; }

        public bool IsPlane { get; set; }

        public bool HasHeaders { get; set; }
        private readonly int _cols;
        private readonly int _rows;

        public TablePlan[,] CellPlan { get; set; }

        /// <summary>
        /// Plane plans print as "{(row); (col); (cell)}". Grids join cells with ", " and rows with
        /// "\ ", wrapped in "([...])" when there are headers and in "[...]" when there are none.
        /// </summary>
        public override string ToString()
            {
            if (IsPlane)
                return string.Format("{{({0}); ({1}); ({2})}}", Row, Col, Cell);
            int rows = CellPlan.GetLength(0);
            int cols = CellPlan.GetLength(1);
            var parts = new string[rows];
            for (int i = 0; i < rows; i++)
                {
                var partRow = new string[cols];
                for (int j = 0; j < cols; j++)
                    partRow[j] = CellPlan[i, j].ToString();
                parts[i] = string.Join(", ", partRow).Trim();
                }
            string themeCell = string.Join("\\ ", parts).Trim();
            if (HasHeaders)
                return string.Format("{{({0}); ({1}); ([{2}])}}", Row, Col, themeCell);
            return string.Format("[{0}]", themeCell);
            }

        /// <summary>
        /// Each expression is wrapped in parentheses so that a bare list like "A B" is read as one
        /// group.
        /// </summary>
        public void GenerateCombinations(IDataAccess dataAccess)
            {
            RowList = GetCombinations(string.Format("({0})", Row), dataAccess);
            ColList = GetCombinations(string.Format("({0})", Col), dataAccess);

            if (IsPlane)
                return;
            int rows = CellPlan.GetLength(0);
            int cols = CellPlan.GetLength(1);
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    CellPlan[i, j].GenerateCombinations(dataAccess);
            }


        /// <summary>
        /// Builds the Cartesian product of the token groups, starting from one empty PairRow:
        /// groups of 2 and 3 variants give 6 rows, and no groups give the single empty row.
        /// </summary>
        private List<PairRow> GetCombinations(string template, IDataAccess dataAccess)
            {
            var tokens = GetTokens(template, dataAccess);
            List<PairRow> currentRows;
            var combinations = new List<PairRow> { new PairRow() };
            currentRows = combinations;
            foreach (var tokenSet in tokens)
                {
                var newRows = new List<PairRow>();
                foreach (var currentRow in currentRows)
                    foreach (var pair in tokenSet)
                        newRows.Add(new PairRow(currentRow, pair));
                currentRows = newRows;
                }
            return currentRows;
            }

        /// <summary>
        /// Only text inside parentheses is read. Each closed group is split on whitespace, and the
        /// orders of all its variables are concatenated as alternatives, so "(A B)(C)" yields two
        /// groups: A's and B's orders together, then C's. A null from GetVarOrders counts as empty,
        /// and a group with no variants is dropped so that it cannot empty the product.
        /// </summary>
        private static List<List<PairRow>> GetTokens(string s, IDataAccess dataAccess)
            {
            s = s.Trim();
            var result = new List<List<PairRow>>();
            bool collect = false;
            string token = "";
            for (int i = 0; i < s.Length; i++)
                {
                if (s[i] == '(')
                    {
                    collect = true;
                    continue;
                    }
                if (s[i] == ')')
                    {
                    collect = false;
                    var varList = token.Split(new char[] { });
                    var varVariants = new List<PairRow>();
                    foreach (var varName in varList)
                        {
                        var collection = dataAccess.GetVarOrders(varName) ?? new List<PairRow>();
                        if (varName == "TOTAL" && collection.Count == 0)
                            {
                            // crosstab for the same variable. need to set the rule TOTAL_VALUE
                            for (int j = varVariants.Count - 1; j >= 0; j--)
                                {
                                // Scans collected variants from last to first and rewrites only
                                // the first Pair in each one whose Var has a "*".
                                foreach (Pair pair in varVariants[j])
                                    if (pair.Var.Contains("*"))
                                        {
                                        pair.Var = pair.Var.Replace("*", "TOTAL_VALUE");
                                        break;
                                        }
                                }
                            }
                        else
                            {
                            foreach (var element in collection)
                                {
                                varVariants.Add(element);
                                }
                            }
                        }
                    if (varVariants.Count > 0)
                        result.Add(varVariants);

                    token = "";
                    continue;
                    }
                if (collect)
                    token += s[i];
                }

            return result;
            }
        }
    }
