/*
 * Turns parsed table settings into what the matrix engine uses: column groups and cell templates
 * from INI values, sort orders from short text, and the filled InternalMatrix for a table plan.
 * GetInternalMatrix starts a recursion in which GetPivotTable crosses row headers with column
 * headers, and GetMegaTable lays out a grid of sub-plans, stitching their matrices right, then
 * down. Each GetMegaTable level appends an empty RPANEL and CPANEL pair to the header paths it
 * passes on. Afterwards panel pairs get values, column-group titles are prepended and FillValues
 * fetches every cell from IDataAccess. ColumnGroup decodes titles through
 * GlobalOptionManager.Instance.LabelsManager, which must be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PivotLibrary.DataAccess;
using PivotLibrary.Managers;
using PivotLibrary.MatrixEngine;
using PivotLibrary.Options;
using PivotLibrary.Settings;
using PivotLibrary.Util;

namespace PivotLibrary.Matrix
{
    public static class MatrixConstructBuilder
    {
        /// <summary>
        /// VARS is split on spaces with empty entries dropped, so "age  sex" gives [age, sex]; a
        /// missing VARS gives an empty list and a missing CTITLE leaves Title unset.
        /// </summary>
        public static ColumnGroup ColumnGroup(String name, Dictionary<String, String> ini)
        {
            var columnGroupTitle = new ColumnGroup { Name = name };
            var key = "VARS";
            columnGroupTitle.Variables = ini.ContainsKey(key) ? new List<String>(ini[key].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) : new List<String>();
            key = "CTITLE";
            if (ini.ContainsKey(key))
            {
                columnGroupTitle.Title = GlobalOptionManager.Instance.LabelsManager.Decode(ini[key]);
            }
            return columnGroupTitle;
        }

        /// <summary>
        /// A template with no comma and no backslash keeps the 1x1 non-complex matrix and builds no
        /// grid. Otherwise backslash separates rows and comma separates columns: "a,b\c" gives
        /// height 2, width 2 from the longest row, and Matrix [[a, b], [c, ""]], short rows being
        /// padded with empty strings and every entry trimmed.
        /// </summary>
        public static CellTemplateMatrix CellTemplateMatrix(TripletOptions options)
        {
            var matrix = new CellTemplateMatrix { Width = 1, Height = 1 };
            if (options.Template.Contains(",") || options.Template.Contains(@"\"))
            {
                matrix.IsComplex = true;
                var temp = new List<List<String>>();
                String[] rows = options.Template.Split('\\');
                var width = 0;
                var height = 0;
                foreach (var row in rows)
                {
                    temp.Add(new List<String>());
                    var split = row.Trim().Split(new[] { ',' });
                    if (split.Length > width)
                    {
                        width = split.Length;
                    }
                    foreach (var s in split)
                    {
                        temp[height].Add(s.Trim());
                    }
                    height++;
                }

                matrix.Matrix = new String[height, width];
                matrix.RowNames = new String[height];
                matrix.ColNames = new String[width];
                for (int i = 0; i < height; i++)
                {
                    for (int j = 0; j < width; j++)
                    {
                        matrix.Matrix[i, j] = temp[i].Count > j ? temp[i][j] : String.Empty;
                    }
                }
                // Names are copied only up to the smaller of the option array and the grid size;
                // extra names are dropped and unmatched slots stay null.
                for (int i = 0; i < Math.Min(options.RowNames.Length, height); i++)
                {
                    matrix.RowNames[i] = options.RowNames[i];
                }
                for (int j = 0; j < Math.Min(options.ColNames.Length, width); j++)
                {
                    matrix.ColNames[j] = options.ColNames[j];
                }
                matrix.Width = width;
                matrix.Height = height;
            }
            return matrix;
        }

        /// <summary>
        /// Name keeps the whole trimmed text, including any leading @. Text with no parenthesis
        /// returns with IsOrdered false and the constructor's Asc and AsciiNum defaults. Otherwise
        /// the part before "(" becomes VarPrefix (empty when the text opens with "("), and the
        /// inner part is split on spaces and commas into at most three words, so "a b c d" yields
        /// "c d" as the third. Each word sets SortOrder if it names one, else SortType, else
        /// VarPattern if none is set yet.
        /// </summary>
        public static Order Order(String str)
        {
            String s = str.Trim();
            var order = new Order
                            {
                                IsGroup = s.StartsWith("@"),
                                Name = s
                            };
            if (!s.Contains("("))
            {
                return order;
            }
            if (s.StartsWith("("))
            {
                s = s.Trim('(', ')');
                order.VarPrefix = String.Empty;
            }
            else
            {
                order.VarPrefix = s.Split(new[] { "(" }, 2, StringSplitOptions.RemoveEmptyEntries)[0];
                s = s.Substring(order.VarPrefix.Length).Trim('(', ')');
            }
            String[] words = s.Split(new[] { " ", "," }, 3, StringSplitOptions.RemoveEmptyEntries);
            foreach (var word in words)
            {
                if (PivotUtils.TryParseEnum(typeof(SortOrder), word))
                {
                    // Enum.Parse ignores case here, so once TryParseEnum accepts the word its case
                    // does not matter.
                    order.SortOrder = (SortOrder)Enum.Parse(typeof(SortOrder), word, true);
                }
                else
                {
                    if (PivotUtils.TryParseEnum(typeof(SortType), word))
                    {
                        order.SortType = (SortType)Enum.Parse(typeof(SortType), word, true);
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(order.VarPattern))
                        {
                            order.VarPattern = word;
                        }
                    }
                }
            }
            order.IsOrdered = true;
            return order;
        }

        /// <summary>
        /// Builds the layout first, then names panels, adds column-group titles and only then
        /// fetches values, because FillValues keys each cell by the finished header pairs.
        /// </summary>
        public static InternalMatrix GetInternalMatrix(TablePlan tablePlan, TableSettings ini, IDataAccess dataAccess)
        {
            // Both builders receive fresh empty pair rows.
            InternalMatrix matrix = tablePlan.HasHeaders ? GetPivotTable(tablePlan, new PairRow(), new PairRow()) : GetMegaTable(tablePlan.CellPlan, new PairRow(), new PairRow());
            // The plane branch of GetPivotTable adds no panel pairs, so a plane table gets one
            // CPANEL and one RPANEL at the front of every header here.
            if (tablePlan.IsPlane)
            {
                for (int i = 0; i < matrix.ColCount; i++)
                {
                    var pr = matrix.ColNames[i];
                    pr.Insert(0, new Pair { Var = "CPANEL" });
                }
                for (int i = 0; i < matrix.RowCount; i++)
                {
                    var pr = matrix.RowNames[i];
                    pr.Insert(0, new Pair { Var = "RPANEL" });
                }
            }
            // Every CPANEL pair in column i, at any depth, takes matrix.Variables[0][i]; the row
            // loop further down does the same for RPANEL with Variables[i][0].
            for (int i = 0; i < matrix.ColCount; i++)
            {
                var pr = matrix.ColNames[i];
                foreach (var p in pr)
                {
                    if (p.Var == "CPANEL")
                    {
                        p.Val = matrix.Variables[0][i];
                    }
                }
            }
            // Runs after the CPANEL fill above, so the inserted group pair keeps its title instead
            // of being overwritten. A column gets a group pair only when the group found for its
            // variable has a non-empty Title, and the group's comment is attached when
            // ini.Comments holds its Name.
            if (ini.ColumnGroups.Count > 0)
            {
                for (int i = 0; i < matrix.ColCount; i++)
                {
                    var pr = matrix.ColNames[i];
                    var column = ini.HasColumnGroupHeader(matrix.Variables[0][i]);
                    if (!String.IsNullOrEmpty(column.Title))
                    {
                        var p = new Pair { Var = "CPANEL", Val = column.Title, IsColGroup = true };
                        if (ini.Comments.ContainsKey(column.Name))
                        {
                            p.Comment = ini.Comments[column.Name];
                        }
                        pr.Insert(0, p);
                    }
                }
            }
            for (int i = 0; i < matrix.RowCount; i++)
            {
                var pr = matrix.RowNames[i];
                foreach (var p in pr)
                {
                    if (p.Var == "RPANEL")
                    {
                        p.Val = matrix.Variables[i][0];
                    }
                }
            }

            matrix.ResetVals();
            FillValues(dataAccess, matrix);
            return matrix;
        }

        /// <summary>
        /// Replaces Data with a fresh RowCount by ColCount grid; each value is fetched with a key
        /// of the row's pairs followed by the column's pairs, together with the template at
        /// Matrix[i, j].
        /// </summary>
        private static void FillValues(IDataAccess dataAccess, InternalMatrix Matrix)
        {
            Matrix.Data = new List<List<String>>();
            for (int i = 0; i < Matrix.RowCount; i++)
            {
                Matrix.Data.Add(new List<String>());
                for (int j = 0; j < Matrix.ColCount; j++)
                {
                    var pr = new PairRow(Matrix.RowNames[i], Matrix.ColNames[j]);
                    var val = dataAccess.GetFilteredValue(pr, Matrix[i, j]);
                    Matrix.Data[i].Add(val);
                }
            }
        }
        /// <summary>
        /// For a plane plan it makes one matrix whose rows and columns are the plan's headers,
        /// prefixed by the parent pairs when there are any, with tablePlan.Cell in every cell.
        /// Otherwise each row header meets each column header: parent pairs plus both headers go to
        /// GetMegaTable, results for one row header are joined left to right and the rows stacked.
        /// Two row headers by three column headers over a 1x1 cell plan give 2x3; an empty header
        /// list gives null.
        /// </summary>
        private static InternalMatrix GetPivotTable(TablePlan tablePlan, PairRow pr, PairRow pc)
        {
            var prp = new PairRow(pr);
            var pcp = new PairRow(pc);
            List<PairRow> rows = tablePlan.RowList;
            List<PairRow> cols = tablePlan.ColList;
            InternalMatrix r_data = null;
            if (tablePlan.IsPlane)
            {
                r_data = new InternalMatrix();
                if (prp.Count == 0)
                {
                    r_data.RowNames = new List<PairRow>(rows);
                }
                else
                {
                    r_data.RowNames = new List<PairRow>();
                    foreach (var row in rows)
                    {
                        r_data.RowNames.Add(new PairRow(prp, row));
                    }
                }
                if (pcp.Count == 0)
                {
                    r_data.ColNames = new List<PairRow>(cols);
                }
                else
                {
                    r_data.ColNames = new List<PairRow>();
                    foreach (var col in cols)
                    {
                        r_data.ColNames.Add(new PairRow(pcp, col));
                    }
                }


                // Runs once both header lists are in place, before cells are assigned through the
                // indexer.
                r_data.ResetData();

                for (int i = 0; i < r_data.RowNames.Count; i++)
                {
                    for (int j = 0; j < r_data.ColNames.Count; j++)
                    {
                        r_data[i, j] = tablePlan.Cell;
                    }
                }
                return r_data;
            }
            for (int i = 0; i < rows.Count; i++)
            {
                var prr = rows[i];
                InternalMatrix matrixRight = null;
                for (int j = 0; j < cols.Count; j++)
                {
                    var pcr = cols[j];
                    var prz = new PairRow(prp, prr);
                    var pcz = new PairRow(pcp, pcr);
                    var matrix = GetMegaTable(tablePlan.CellPlan, prz, pcz);
                    // The first matrix of each row becomes the accumulator and is extended in
                    // place by AppendToRight.
                    if (matrixRight == null)
                    {
                        matrixRight = matrix;
                    }
                    else
                    {
                        matrixRight.AppendToRight(matrix);
                    }
                }
                if (r_data == null)
                {
                    r_data = matrixRight;
                }
                else
                {
                    r_data.AppendToBottom(matrixRight);
                }
            }
            return r_data;
        }

        private static InternalMatrix GetMegaTable(TablePlan[,] cellsPlan, PairRow pr, PairRow pc)
        {
            // The parent rows are copied, so the panel pairs appended here do not change the
            // caller's lists.
            PairRow Prp = new PairRow(pr);
            PairRow Pcp = new PairRow(pc);
            // Both panel pairs start empty; GetInternalMatrix fills their values once the whole
            // layout exists.
            Prp.Add(new Pair { Var = "RPANEL", Val = String.Empty });
            Pcp.Add(new Pair { Var = "CPANEL", Val = String.Empty });
            int rowcount = cellsPlan.GetLength(0);
            int colcount = cellsPlan.GetLength(1);
            var matrices = new InternalMatrix[rowcount, colcount];
            for (int i = 0; i < rowcount; i++)
            {
                for (int j = 0; j < colcount; j++)
                {
                    // Each sub-plan recurses by kind, through GetPivotTable when it has headers
                    // and through its own cell grid otherwise, and every one receives the same
                    // panel-extended parent pairs.
                    var matrix = cellsPlan[i, j].HasHeaders ? GetPivotTable(cellsPlan[i, j], Prp, Pcp) : GetMegaTable(cellsPlan[i, j].CellPlan, Prp, Pcp);
                    matrices[i, j] = matrix;
                }
            }

            // Each grid row is joined left to right and then the rows are stacked, so a 2x2 grid
            // of 1x1 matrices gives 2x2; a grid with no rows returns null.
            InternalMatrix r_matrix = null;
            for (int i = 0; i < rowcount; i++)
            {
                InternalMatrix rowMatrix = null;
                for (int j = 0; j < colcount; j++)
                {
                    if (rowMatrix == null)
                    {
                        rowMatrix = matrices[i, j];
                    }
                    else
                    {
                        rowMatrix.AppendToRight(matrices[i, j]);
                    }
                }
                if (r_matrix == null)
                {
                    r_matrix = rowMatrix;
                }
                else
                {
                    r_matrix.AppendToBottom(rowMatrix);
                }
            }
            return r_matrix;
        }
    }
}
