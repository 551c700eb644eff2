/*
 * Expands a source matrix through a triplet's cell template. A simple template maps each source
 * cell to one cell. A complex template turns each source cell into a Height by Width block, with
 * the headers repeated to match. Each new cell's variable is the template formatted with the
 * source variable. Its value is copied from the source Data when the variable is unchanged, and
 * fetched from the data access otherwise. Finally, rows and columns whose values are all "#" are
 * dropped, and the "#" values that remain are blanked.
 */
using System.Collections.Generic;
using System.IO;
using PivotLibrary.DataAccess;
using PivotLibrary.Matrix;
using PivotLibrary.Options;

namespace PivotLibrary.MatrixEngine
{
    public class TripletMatrix : BaseMatrix
    {
        public TripletMatrix(BaseMatrix table, TripletOptions triplet, IDataAccess dataAccess)
        {
            var template = MatrixConstructBuilder.CellTemplateMatrix(triplet);
            // In the simple case one template formats every cell, so a template "{0}_PCT" turns
            // "AGE" into "AGE_PCT". The header lists are new lists that hold the same PairRow
            // objects.
            if (!template.IsComplex)
            {
                RowNames = new List<PairRow>(table.RowNames);
                ColNames = new List<PairRow>(table.ColNames);
                for (var i = 0; i < table.RowCount; i++)
                {
                    Data.Add(new List<string>());
                    Formats.Add(new List<string>());
                    Variables.Add(new List<string>());
                    for (var j = 0; j < table.ColCount; j++)
                    {
                        var val = string.Format(triplet.Template, table[i, j]);
                        Variables[i].Add(val);
                        Data[i].Add(GetValue(table, i, j, val, dataAccess));
                        Formats[i].Add(triplet.Template);
                    }
                }
            }
            else
            {
                RowNames = CopyHeaders(table.RowNames, template.RowNames, template.Height, triplet.IsAddRowNames);
                ColNames = CopyHeaders(table.ColNames, template.ColNames, template.Width, triplet.IsAddColumnNames);

                // One output row per template row per source row is created up front, because the
                // fill loop appends across all source columns before moving to the next source
                // row.
                for (var i = 0; i < table.RowCount; i++)
                    for (var j = 0; j < template.Height; j++)
                    {
                        Data.Add(new List<string>());
                        Formats.Add(new List<string>());
                        Variables.Add(new List<string>());
                    }

                // h is the first output row of the current source row's block. For example, with
                // Height 2 and Width 3, source cell (1,4) fills output rows 2 and 3, in columns 12
                // to 14.
                var h = 0;
                for (var i = 0; i < table.RowCount; i++)
                {
                    for (var j = 0; j < table.ColCount; j++)
                        for (var t1 = 0; t1 < template.Height; t1++)
                            for (var t2 = 0; t2 < template.Width; t2++)
                            {
                                var s = string.Format(template.Matrix[t1, t2], table[i, j]);
                                Formats[h + t1].Add(template.Matrix[t1, t2]);
                                Data[h + t1].Add(GetValue(table, i, j, s, dataAccess));
                                Variables[h + t1].Add(s);
                            }
                    h += template.Height;
                }
            }
            ReduceTable();
        }

        /// <summary>
        /// Each source header is repeated count times in a row, matching the block layout. With
        /// isAdd set, each copy gains an extra NTHEADER pair holding the template header name.
        /// </summary>
        private static List<PairRow> CopyHeaders(IEnumerable<PairRow> rawHeaderNames, string[] tripletHeaderNames, int count, bool isAdd)
        {
            var rowNames = new List<PairRow>();
            foreach (var n in rawHeaderNames)
                for (int i = 0; i < count; i++)
                {
                    if (isAdd)
                    {
                        var p = new PairRow(n) { new Pair { Var = "NTHEADER", Val = tripletHeaderNames[i] } };
                        rowNames.Add(p);
                    }
                    else
                    {
                        // Without isAdd, the template header is formatted from the last pair. When
                        // the result equals that pair's own text, the copy is kept unchanged;
                        // otherwise the result becomes the Val of the copy's last pair.
                        var p = n[n.Count - 1];
                        var value = string.Format(tripletHeaderNames[i], p, p.Val);
                        if (p.ToString() == value)
                            rowNames.Add(new PairRow(n));
                        else
                        {
                            var pr = new PairRow(n);
                            rowNames.Add(pr);
                            var pa = pr[pr.Count - 1];
                            // Here the template takes {0}=the pair and {1}=Val of the last pair; the
                            // copied PairRow keeps the original untouched only if PairRow copies
                            // its pairs.
                            pa.Val = value;
                        }
                    }
                }
            return rowNames;
        }

        /// <summary>
        /// Writes Data as tab-separated lines, one per row, without header names; an existing file
        /// is overwritten.
        /// </summary>
        public void FlushData(string fileName)
        {
            using (var cout = new StreamWriter(fileName))
                for (var i = 0; i < Data.Count; i++)
                {
                    for (var j = 0; j < Data[i].Count; j++)
                    {
                        cout.Write(Data[i][j]);
                        if (j != Data[i].Count - 1)
                            cout.Write('\t');
                    }
                    cout.WriteLine();
                }
        }

        /// <summary>
        /// A row or column counts as empty only when every value is "#". Rows are scanned from the
        /// bottom up, so RemoveAt leaves the lower indices still to be checked valid. j counts the
        /// surviving headers, which sizes the compacted header array.
        /// </summary>
        private void ReduceTable()
        {
            var emptyRows = new bool[RowCount];
            var emptyCols = new bool[ColCount];

            var isRowEmpty = false;
            var isColEmpty = false;

            var j = RowCount;
            for (var i = RowCount - 1; i >= 0; i--)
            {
                var isEmpty = true;
                for (var k = 0; k < ColCount; k++)
                {
                    var v = Data[i][k];
                    if (v != "#")
                    {
                        isEmpty = false;
                        break;
                    }
                }
                if (isEmpty)
                {
                    Data.RemoveAt(i);
                    Formats.RemoveAt(i);
                    Variables.RemoveAt(i);
                    // The header is blanked rather than removed, so RowCount and the loop bounds
                    // stay fixed until compaction. Compaction then treats any empty PairRow as
                    // removed.
                    RowNames[i] = new PairRow();
                    j--;
                }
                isRowEmpty |= isEmpty;
                emptyRows[i] = isEmpty;
            }

            if (isRowEmpty)
            {
                var pp = new PairRow[j];
                var k0 = 0;
                for (var k = 0; k < RowCount; k++)
                    if (RowNames[k].Count != 0)
                        pp[k0++] = RowNames[k];
                RowNames = new List<PairRow>(pp);
            }
            j = ColCount;
            // RowCount now equals the number of Data rows left, because the row headers have just
            // been compacted; columns are checked only when rows remain.
            if (RowCount > 0)
                for (var i = ColCount - 1; i >= 0; i--)
                {
                    var isEmpty = true;
                    for (var k = 0; k < RowCount; k++)
                    {
                        var v = Data[k][i];
                        if (v != "#")
                            isEmpty = false;
                    }
                    if (isEmpty)
                    {
                        for (var k = 0; k < RowCount; k++)
                        {
                            Data[k].RemoveAt(i);
                            Formats[k].RemoveAt(i);
                            Variables[k].RemoveAt(i);
                        }
                        ColNames[i] = new PairRow();
                        j--;
                    }
                    isColEmpty |= isEmpty;
                    emptyCols[i] = isEmpty;
                }
            if (isColEmpty)
            {
                var pp = new PairRow[j];
                var k0 = 0;
                for (var k = 0; k < ColCount; k++)
                    if (ColNames[k].Count != 0)
                        pp[k0++] = ColNames[k];
                ColNames = new List<PairRow>(pp);
            }
            // The "#" markers left in the non-empty rows and columns become empty strings.
            for (var i = 0; i < RowCount; i++)
                for (var k = 0; k < ColCount; k++)
                {
                    if (Data[i][k] == "#")
                        Data[i][k] = string.Empty;
                }
        }


        /// <summary>
        /// When the template left the variable unchanged, the source value is reused without a
        /// query, and an empty variable gives an empty value. Otherwise, the combined row and
        /// column header pairs filter the data access for the new variable.
        /// </summary>
        private string GetValue(BaseMatrix table, int i, int j, string cell, IDataAccess dataAccess)
        {
            if (cell == table[i, j])
                return table.Data[i][j];
            if (string.IsNullOrEmpty(cell)) 
                return string.Empty;
            var p = new PairRow(table.RowNames[i], table.ColNames[j]);
            return dataAccess.GetFilteredValue(p, cell);
        }
    }
}
