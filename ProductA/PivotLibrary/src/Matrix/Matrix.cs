/*
 * Converts a TripletMatrix of string cells, with row and column header paths, into a styled
 * two-dimensional grid of MatrixCell objects held in Table, and collects every style it uses in
 * Styles. The constructor first resolves column spans, then parses and formats the data cells. It
 * then builds the column and row header trees and gives each header node a grid position, and
 * FillTable lays the title, headers, data, notes, extra text and a back link into the grid.
 * _rowCount and _colCount are shared state: the header builders grow them as they add header rows,
 * gap rows and gap columns, and FillTable sizes the grid from them. So column headers must be
 * built before row headers, and both before FillTable.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PivotLibrary.MatrixEngine;
using PivotLibrary.Managers;
using PivotLibrary.Settings;
using Out;
using PivotLibrary.Style;
using PivotLibrary.Tree;

namespace PivotLibrary.Matrix
{
    public class Matrix
    {
        #region Fields

        /// <summary>
        /// Supplies the table code used for every style lookup, plus the title, comments keyed by
        /// header values, notes, extra text lines and the switches for inserting gaps.
        /// </summary>
        private readonly TableSettings _tableSettings;
        /// <summary>
        /// Flag per grid column, true until a header or data cell lands in that column; FillTable
        /// uses it to give unused columns the empty style.
        /// </summary>
        private bool[] _isEmptyCol;
        /// <summary>
        /// Indexed [header row - 1, column]; true where no column header cell was placed, so
        /// FillTable can paint those gaps with the header style.
        /// </summary>
        private bool[,] _isEmptyHeader;
        /// <summary>
        /// Flag per grid row; a row header with an empty label sets it back to true, and FillTable
        /// collapses runs of true rows.
        /// </summary>
        private bool[] _isEmptyRow;
        /// <summary>
        /// Grid width in cells: the data columns, plus RowHeadersWidth, plus one for each gap
        /// column inserted between column groups.
        /// </summary>
        private int _colCount;
        /// <summary>
        /// Grid height; starts as the data row count and grows with the title, header rows, group
        /// rows, gap rows, notes and text rows, and must equal Table.Count whenever FillTable
        /// appends a row at index _rowCount.
        /// </summary>
        private int _rowCount;

        #endregion

        #region Constructors

        public Matrix(TripletMatrix matrix, TableSettings ini)
        {
            var rows = new List<MatrixCellListHeader>();
            var cols = new List<MatrixCellListHeader>();
            var dataCells = new List<List<MatrixCell>>();

            Styles = new Dictionary<int, CellStyles>();

            _colCount = matrix.ColCount;
            _rowCount = matrix.RowCount;
            RowHeadersWidth = 1;
            _tableSettings = ini;

            // With no rows or no columns nothing else runs, so Table stays null and Styles stays
            // empty.
            if (matrix.ColCount == 0 || matrix.RowCount == 0)
            {
                return;
            }

            #region Span
            // Cells whose value starts with ".x_" are placeholders for a merged run, and the real
            // value follows them in the same row. For a row [".x_a", ".x_b", "7"] the loop moves
            // "7" to column 0, blanks the other two cells and records colSpans[i,0] = 3.
            bool isSpanned = false;
            int spannedColCount = 0;

            // Zero means an ordinary cell; a positive entry is the span of the merged cell that
            // starts there.
            int[,] colSpans = new int[matrix.RowCount, matrix.ColCount];

            for (int i = 0; i < matrix.RowCount; i++)
            {
                dataCells.Add(new List<MatrixCell>());
                rows.Add(new MatrixCellListHeader());

                for (int j = 0; j < matrix.ColCount; j++)
                {
                    // we add all cols only to the first row
                    if (i == 0)
                    {
                        cols.Add(new MatrixCellListHeader());
                    }

                    string value = matrix.Data[i][j];
                    if (value != null && value.StartsWith(".x_"))
                    {
                        if (!isSpanned)
                        {
                            isSpanned = true;
                        }
                        spannedColCount++;
                        matrix.Data[i][j] = string.Empty; // reset backup value
                    }
                    else if (isSpanned)
                    {
                        // j - spannedColCount is the first placeholder of the run, so the merged
                        // value and its span land on the left edge of the merge.
                        colSpans[i, j - spannedColCount] = spannedColCount + 1;
                        matrix.Data[i][j - spannedColCount] = matrix.Data[i][j];
                        matrix.Data[i][j] = string.Empty;
                        spannedColCount = 0;
                        isSpanned = false;
                    }
                }

                // A placeholder run that reaches the end of the row has no value to move: its
                // cells stay blank, no span is recorded, and the state is reset so it does not
                // carry into the next row.
                if (isSpanned)
                {
                    spannedColCount = 0;
                    isSpanned = false;
                }
            }
            #endregion Span

            #region Data

            // Numbers are parsed with en-US rules (dot for decimals, comma for thousands) whatever
            // the current culture is.
            var usC = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");

            for (int i = 0; i < matrix.RowCount; i++)
            {
                for (int j = 0; j < matrix.ColCount; j++)
                {
                    MatrixCell value = new MatrixCell(matrix[i, j])
                    {
                        IsData = true,
                        Format = matrix.Formats[i][j]
                    };
                    string variable = value.Variable;
                    value.Value = matrix.Data[i][j];
                    // Style candidates come from the row path, the column path, a name built by
                    // substituting "cell" into the cell's format, and the cell variable; their
                    // priorities decide precedence after sorting.
                    var styleNames = new List<StyleName>(matrix.RowNames[i].Styles);
                    styleNames.AddRange(matrix.ColNames[j].Styles);
                    styleNames.Add(new StyleName(string.Format(value.Format, "cell"), StylePriority.Prime));
                    styleNames.Add(new StyleName(variable, StylePriority.Basic));

                    // Merged cells also get the Merge-priority "mcell" name and look up their
                    // style under the variable prefixed with "m".
                    if (colSpans[i, j] > 0)
                    {
                        styleNames.Add(new StyleName("mcell", StylePriority.Merge));
                        variable = "m" + variable;
                    }

                    // Comparer sorts by ascending priority, so the higher-priority names end up
                    // last in the list handed to GetStyleHierarchy.
                    styleNames.Sort(Comparer);

                    value.Style = GetCellStyle(_tableSettings.TableCode, variable, styleNames);
                    RegisterStyle(value.Style);

                    string format = value.Style.ValuesFormatString;
                    value.Style.ValuesFormatString = format;

                    double doubleValue;
                    // Float, AllowTrailingSign and AllowThousands accept values such as "1,234.5"
                    // (1234.5) and "12-" (-12); anything else, including null, is treated as text.
                    bool isData = double.TryParse(
                        value.Value, 
                        NumberStyles.Float | NumberStyles.AllowTrailingSign | NumberStyles.AllowThousands, 
                        usC, 
                        out doubleValue);
                    value.IsData = isData;
                    value.ColumnSpan = colSpans[i, j];
                    value.Type = MatrixCellType.Data;

                    // Numeric cells keep the parsed double and are rendered again with the style's
                    // format string, so a format of "0.0" turns 3.14159 into "3.1".
                    if (isData)
                    {
                        value.Data = doubleValue;
                        value.Value = string.Format("{0:" + format + "}", doubleValue);
                    }
                    else
                    {
                        // Text cells pass through the labels decoder, with null treated as an
                        // empty string, and are trimmed.
                        value.Value = GlobalOptionManager.Instance.LabelsManager.Decode(value.Value ?? "").Trim();
                    }

                    dataCells[i].Add(value);
                }
            }

            #endregion Data

            #region Headers

            // Column headers are built first because their height decides the row where the row
            // headers start.
            int columnHeadersHeight;
            var colHeaders = GetColumnHeader(
                matrix.ColNames, _tableSettings, cols, out columnHeadersHeight);

            var rowHeaders = GetRowHeader(
                matrix.RowNames, _tableSettings, rows, columnHeadersHeight);

            ColumnHeadersHeight = columnHeadersHeight;

            // Accounts for the title row at index 0.
            _rowCount++;

            #endregion Headers

            // Until this call the header lists and data cells only carry positions; FillTable
            // places them in the grid.
            FillTable(colHeaders, rowHeaders, dataCells, rows, cols);
        }

        #endregion

        #region Properties

        public int RowHeadersWidth { get; private set; }
        public int ColumnHeadersHeight { get; private set; }
        public List<List<MatrixCell>> Table { get; set; }
        public Dictionary<int, CellStyles> Styles { get; set; }

        #endregion

        #region Headers

        /// <summary>
        /// Builds the row header tree from the row paths and numbers its nodes in depth-first
        /// order, so every node gets its own grid row, not only the leaves. Returns one TableHeader
        /// per node, with RowIndex shifted below the column headers. Leaves are bound to the data
        /// rows in order, and group rows span the full table width.
        /// </summary>
        private List<TableHeader> GetRowHeader(IEnumerable<PairRow> rowNames, TableSettings ini, List<MatrixCellListHeader> rows, int columnHeadersHeight)
        {
            SimpleTree<Header> headerTree = BuildHeaderTree(rowNames, false);
            CleanHeaderTree(headerTree);

            // The depth-first top-down walk starts at the root, which takes position 0, so the
            // first real header gets position 1, the row just under the column headers.
            var x = headerTree.GetEnumerable(TreeTraversalType.DepthFirst, TreeTraversalDirection.TopDown);

            var linkNode = headerTree.Root;
            int dataRowCount = 0;
            int count = 0;

            int i = 0;
            foreach (SimpleTreeNode<Header> node in x)
            {
                node.Value.Position = i;
                // Chains the nodes through Next in traversal order so later passes can walk them
                // as a list; the first node visited is the root, which is not linked to itself.
                if (count != 0)
                {
                    linkNode.Next = node;
                }
                linkNode = node;

                // The k-th leaf in traversal order is bound to the k-th data row, so the order of
                // rowNames must match the order of the data rows.
                if (node.IsLeaf)
                {
                    rows[dataRowCount].Header = node;
                    node.Value.IsDataRow = true;
                    dataRowCount++;
                }
                else
                {
                    // Leaves are already counted in _rowCount from the matrix; each non-leaf node,
                    // the root included, adds a row. The root's extra row becomes the last grid
                    // row, which InsertTableData styles as the closing row.
                    _rowCount++;
                }

                i++;
                count++;
            }

            // Adds the single row-header column to the width, after GetColumnHeader has already
            // added its gap columns.
            _colCount += RowHeadersWidth;

            SimpleTreeNode<Header> currentHeaderNode = headerTree.Root;

            // Skips the root, so it gets neither a style nor a TableHeader.
            if (currentHeaderNode.Next != null)
            {
                currentHeaderNode = currentHeaderNode.Next;
            }

            while (currentHeaderNode != null)
            {
                // Each header row gets a style named after its ReverseDepth, for example "level2".
                var style = GetCellStyle(_tableSettings.TableCode, string.Format("level{0}", currentHeaderNode.ReverseDepth), null);
                RegisterStyle(style);

                currentHeaderNode.Value.Style = style;
                currentHeaderNode = currentHeaderNode.Next;
            }

            int emptyRowOffset = 0;
            // Gap rows: each node's Offset (set to 1 in CleanHeaderTree when a sibling switches
            // variable) pushes that node and every later node down one row. Nodes at positions 3,
            // 4 and 5, where the node at 4 has Offset 1, end up at 3, 5 and 6, and _rowCount grows
            // by one.
            if (ini.IsInsertEmptyRows)
            {
                foreach (var node in headerTree.GetEnumerable(TreeTraversalType.DepthFirst, TreeTraversalDirection.TopDown))
                {
                    emptyRowOffset += node.Value.Offset;
                    _rowCount += node.Value.Offset;

                    if (node != (headerTree.Root))
                    {
                        node.Value.Position += emptyRowOffset;
                        // The last node in the chain ends the pass.
                        if (node.Next == null)
                        {
                            break;
                        }

                        // A gap row also goes before the next node when that node is a group node
                        // at another ReverseDepth with no Offset of its own; the next iteration
                        // applies the shift to it.
                        if (node.Next.Value.Offset == 0 &&
                            !node.Next.IsLeaf &&
                            node.ReverseDepth != node.Next.ReverseDepth)
                        {
                            emptyRowOffset++;
                            _rowCount++;
                        }
                    }
                }
            }

            var ret = new List<TableHeader>();

            currentHeaderNode = headerTree.Root;

            if (currentHeaderNode.Next != null)
            {
                currentHeaderNode = currentHeaderNode.Next;
            }

            while (currentHeaderNode != null)
            {
                var tableHeader = new TableHeader
                                      {
                                          RowIndex = currentHeaderNode.Value.Position + columnHeadersHeight,
                                          ColIndex = 0,
                                          Style = currentHeaderNode.Value.Style,
                                          Variable = string.Format("{0}={1}", currentHeaderNode.Value.Variable, currentHeaderNode.Value.Value),
                                          Value = currentHeaderNode.Value.Label,
                                          Comment = currentHeaderNode.Value.Comment,
                                      };
                // Group (non-leaf) rows span every grid column, gap columns and the header column
                // included.
                if (!currentHeaderNode.Value.IsDataRow)
                {
                    tableHeader.ColumnSpan = _colCount;
                }
                ret.Add(tableHeader);
                currentHeaderNode = currentHeaderNode.Next;
            }

            return ret;
        }

        /// <summary>
        /// Builds the column header tree and gives each leaf the index of its data column and each
        /// ancestor the index of its first leaf. Inserts gap columns between groups when enabled,
        /// and returns one TableHeader per node, placed in the header rows under the title.
        /// columnHeadersHeight comes out as the depth of the deepest leaf, and _rowCount grows by
        /// that amount.
        /// </summary>
        private List<TableHeader> GetColumnHeader(IEnumerable<PairRow> colNames, TableSettings ini, List<MatrixCellListHeader> columns, out int columnHeadersHeight)
        {
            columnHeadersHeight = 0;

            SimpleTree<Header> headerTree = BuildHeaderTree(colNames, true);
            CleanHeaderTree(headerTree);

            var dataColCount = 0;
            var count = 0;
            var position = 0;

            var enumerable = headerTree.GetEnumerable(TreeTraversalType.DepthFirst, TreeTraversalDirection.TopDown);

            var linkNode = headerTree.Root;

            // All column headers share the single "header" style, which is registered once.
            var style = GetCellStyle(_tableSettings.TableCode, "header", null);
            RegisterStyle(style);

            foreach (SimpleTreeNode<Header> node in enumerable)
            {
                node.Value.Style = style;

                if (count != 0)
                {
                    linkNode.Next = node;
                }

                if (node.IsLeaf)
                {
                    columns[dataColCount].Header = node;
                    node.Value.Position = position;
                    node.Value.IsDataRow = true;

                    SimpleTreeNode<Header> parentNode;
                    // Walks up from the leaf, lowering each ancestor's position to this leaf's
                    // index, and stops at the first ancestor that is already positioned before
                    // this leaf.
                    for (parentNode = node.Parent; parentNode != null; parentNode = parentNode.Parent)
                    {
                        if (parentNode.Value.Position < dataColCount)
                        {
                            break;
                        }
                        parentNode.Value.Position = System.Math.Min(parentNode.Value.Position, dataColCount);
                    }
                    position++;
                    dataColCount++;

                    // The header height is the depth of the deepest leaf, so paths of unequal
                    // length still fit.
                    columnHeadersHeight = System.Math.Max(columnHeadersHeight, node.Depth);
                }

                linkNode = node;
                count++;
            }

            // Columns beyond the number of leaves continue the numbering after the last leaf.
            for (int i = dataColCount; i < columns.Count; i++)
            {
                columns[i].Header.Value.Position = position;
                position++;
            }

            _rowCount += columnHeadersHeight;

            int emptyColOffset = 0;
            // Gap columns are only inserted when the tree has more than one top-level child.
            if (ini.IsInsertEmptyCols && headerTree.Children.Count > 1)
            {
                // With a single header row the top-level children are the columns themselves, and
                // a gap follows any column whose variable differs from the next one's. Columns of
                // variables A, A, B at positions 0, 1 and 2 become 0, 1 and 3, and _colCount grows
                // by one.
                if (columnHeadersHeight == 1)
                {
                    foreach (SimpleTreeNode<Header> node in headerTree.Children)
                    {
                        if (node.Next == null)
                        {
                            node.Value.Position += emptyColOffset;
                            break;
                        }
                        node.Value.Position += emptyColOffset;
                        if (node.Value.Variable != node.Next.Value.Variable)
                        {
                            emptyColOffset++;
                            _colCount++;
                        }
                    }
                }
                else
                {
                    // With several header rows, each top-level group after the first shifts, with
                    // all its descendants, by the number of groups before it. Groups starting at
                    // 0, 2 and 4 move to 0, 3 and 6, which adds two columns.
                    foreach (SimpleTreeNode<Header> node in headerTree.Children)
                    {
                        if (emptyColOffset == 0)
                        {
                            emptyColOffset++;
                        }
                        else
                        {
                            foreach (SimpleTreeNode<Header> nodeChild in node.GetEnumerable(TreeTraversalType.DepthFirst, TreeTraversalDirection.TopDown))
                            {
                                nodeChild.Value.Position += emptyColOffset;
                            }
                            emptyColOffset++;
                            _colCount++;
                        }
                    }
                }
            }

            var ret = new List<TableHeader>();

            var currentNode = headerTree.Root;

            if (currentNode.Next != null)
            {
                currentNode = currentNode.Next;
            }

            while (currentNode != null)
            {
                // Row 0 is the title, so one is added to the header row, which counts back from
                // columnHeadersHeight by ReverseDepth. Columns move right past the row-header
                // column, and the span is the node's Width.
                var tableHeader = new TableHeader()
                                      {
                                          RowIndex = (columnHeadersHeight - currentNode.ReverseDepth) + 1,
                                          ColIndex = currentNode.Value.Position + RowHeadersWidth,
                                          Style = currentNode.Value.Style,
                                          Variable = string.Format("{0}={1}", currentNode.Value.Variable, currentNode.Value.Value),
                                          Value = currentNode.Value.Label,
                                          Comment = currentNode.Value.Comment,
                                          ColumnSpan = currentNode.Width
                                      };
                ret.Add(tableHeader);
                currentNode = currentNode.Next;
            }

            return ret;
        }

        #endregion Headers

        #region Insert

        /// <summary>
        /// Places each column header cell and clears the emptiness flags; _isEmptyHeader is indexed
        /// from the first header row, hence RowIndex - 1.
        /// </summary>
        private void InsertColumnHeaders(IEnumerable<TableHeader> colHeaders)
        {
            foreach (var header in colHeaders)
            {
                _isEmptyHeader[header.RowIndex - 1, header.ColIndex] = false;
                _isEmptyCol[header.ColIndex] = false;
                _isEmptyRow[header.RowIndex] = false;

                var row = Table[header.RowIndex];

                var cellOutput = new MatrixCell(string.Empty)
                                     {
                                         Style = header.Style,
                                         Variable = header.Variable,
                                         Value = header.Value,
                                         ColumnSpan = header.ColumnSpan,
                                         Comment = header.Comment,
                                         Type = MatrixCellType.ColumnHeader,
                                     };
                row[header.ColIndex] = cellOutput;
            }
        }

        /// <summary>
        /// Row header cells always land in column 0; a header with an empty label leaves its row
        /// flagged as empty, so FillTable treats that row as blank.
        /// </summary>
        private void InsertRowHeaders(IEnumerable<TableHeader> rowHeaders)
        {
            foreach (var header in rowHeaders)
            {
                _isEmptyCol[header.ColIndex] = false;
                _isEmptyRow[header.RowIndex] = string.IsNullOrEmpty(header.Value);

                var row = Table[header.RowIndex];

                MatrixCell cellOutput = new MatrixCell(string.Empty)
                {
                    Type = MatrixCellType.RowHeader,
                    ColumnSpan = header.ColumnSpan,
                    Style = header.Style,
                    Variable = header.Variable,
                    Value = header.Value,
                    Comment = header.Comment,
                };
                row[header.ColIndex] = cellOutput;
            }
        }

        /// <summary>
        /// Without candidate names the style is looked up directly by name; with them, the style
        /// manager resolves the named style against the sorted candidates.
        /// </summary>
        private CellStyles GetCellStyle(string code, string styleName, List<StyleName> styleNames)
        {
            if (styleNames == null)
            {
                return GlobalOptionManager.Instance.StyleManager[code, styleName];
            }
            else
            {
                return GlobalOptionManager.Instance.StyleManager.GetStyleHierarchy(
                    code, styleName, styleNames);
            }
        }

        /// <summary>
        /// Orders style names by ascending Priority, and equal priorities compare as 0; List.Sort
        /// is not stable, so the relative order of equal names is not kept.
        /// </summary>
        private static int Comparer(StyleName left, StyleName right)
        {
            if (left.Priority > right.Priority)
            {
                return 1;
            }

            return left.Priority == right.Priority
                       ? 0
                       : -1;
        }

        /// <summary>
        /// Styles are keyed by hash code, and a style whose hash is already present is not added
        /// again, so the first style registered under a hash is the one kept.
        /// </summary>
        private void RegisterStyle(CellStyles style)
        {
            int hashCode = style.GetHashCode();
            if (!Styles.ContainsKey(hashCode))
            {
                Styles.Add(hashCode, style);
            }
        }

        #endregion Insert

        /// <summary>
        /// Allocates the grid from _rowCount and _colCount, then writes the title, headers and data
        /// and restyles empty rows, empty columns and header gaps. Next it appends notes, inserts
        /// extra text lines, and ends with a blank row and a back-link row. _rowCount is kept equal
        /// to Table.Count, so it serves as the index of each row appended.
        /// </summary>
        private void FillTable(
            List<TableHeader> colHeaders,
            List<TableHeader> rowHeaders,
            List<List<MatrixCell>> cells,
            List<MatrixCellListHeader> rows,
            List<MatrixCellListHeader> columns)
        {
            _isEmptyRow = new bool[_rowCount];
            _isEmptyCol = new bool[_colCount];
            _isEmptyHeader = new bool[ColumnHeadersHeight, _colCount];

            for (int i = 0; i < _rowCount; i++)
            {
                _isEmptyRow[i] = true;
            }

            for (int j = 0; j < _colCount; j++)
            {
                _isEmptyCol[j] = true;
            }

            for (int i = 0; i < ColumnHeadersHeight; i++)
            {
                for (int j = 0; j < _colCount; j++)
                {
                    _isEmptyHeader[i, j] = true;
                }
            }

            // Column 0 holds the row headers and row 0 holds the title, so neither counts as
            // empty.
            _isEmptyCol[0] = false;
            _isEmptyRow[0] = false;

            Table = new List<List<MatrixCell>>();
            for (var i = 0; i < _rowCount; i++)
            {
                Table.Add(GetEmptyTableRow(_colCount));
            }

            var title = new MatrixCell(_tableSettings.TableTitle)
                            {
                                Type = MatrixCellType.Title,
                                IsData = false,
                                Style = GlobalOptionManager.Instance.StyleManager[_tableSettings.TableCode, "title"],
                                Value = _tableSettings.TableTitle,
                            };
            // A comment keyed "TITLE" is attached to the title cell.
            if (_tableSettings.Comments.ContainsKey("TITLE"))
            {
                title.Comment = _tableSettings.Comments["TITLE"];
            }

            // The title spans the full width only when there are fewer than 20 columns; wider
            // tables get an unwrapped title in the first cell instead.
            if (_colCount < 20)
            {
                title.ColumnSpan = _colCount;
            }
            else
            {
                title.IsWordWrap = false;
            }

            Table[0][0] = title;
            RegisterStyle(title.Style);

            InsertColumnHeaders(colHeaders);
            InsertRowHeaders(rowHeaders);
            InsertTableData(cells, rows, columns);

            #region ---- Mark empty
            // Walks the rows from the bottom up, skipping the title. Inside a run of empty rows,
            // each row whose lower neighbour was also empty is removed, so a run such as empty
            // rows 7, 8 and 9 shrinks to one row. Going bottom-up keeps the indices of rows not
            // yet visited valid after a removal.
            bool isEmptyLast = false;

            for (int i = _isEmptyRow.Length - 1; i > 0; i--)
            {
                if (_isEmptyRow[i])
                {
                    if (isEmptyLast)
                    {
                        Table.RemoveAt(i);
                        _rowCount--;
                    }

                    // The cell in column 0 of the row now at index i gets the empty style.
                    var style = GlobalOptionManager.Instance.StyleManager[_tableSettings.TableCode, "empty"];
                    RegisterStyle(style);
                    for (int j = 0; j < 1; j++)
                    {
                        title = Table[i][j];
                        title.Style = style;
                    }
                }

                isEmptyLast = _isEmptyRow[i];
            }

            // Row 1 is the first header row, so each unused column gets the empty style on its top
            // header cell.
            for (int j = 0; j < _isEmptyCol.Length; j++)
            {
                if (_isEmptyCol[j])
                {
                    title = Table[1][j];
                    title.Style = GlobalOptionManager.Instance.StyleManager[_tableSettings.TableCode, "empty"];
                    title.Style.Name = "empty";
                    RegisterStyle(title.Style);
                }
            }

            // Header cells with no header of their own, in a used column and a non-empty header
            // row, get the plain header style so the header band has no holes; i + 1 turns a
            // header-row index into a grid row.
            for (int i = 0; i < ColumnHeadersHeight; i++)
            {
                var headerStyle =
                    GlobalOptionManager.Instance.StyleManager[_tableSettings.TableCode, "header"];
                for (int j = 0; j < _colCount; j++)
                {
                    if (_isEmptyHeader[i, j] && !_isEmptyCol[j] && !_isEmptyRow[i + 1])
                    {
                        title = Table[i + 1][j];
                        title.Style = headerStyle;
                    }
                }
            }

            #endregion Mark empty
            // Notes are appended first and extra text is inserted afterwards, so text line numbers
            // count rows of a table that already includes the notes.
            InsertStaticAndDymanicNotes();
            InsertAdditionalText();

            // Blank separator row, styled empty across its full width.
            Table.Add(GetEmptyTableRow(_colCount));

            for (int j = 0; j < _colCount; j++)
            {
                title = Table[_rowCount][j];
                title.Style = GlobalOptionManager.Instance.StyleManager[_tableSettings.TableCode, "empty"];
                title.Style.Name = "empty";
                RegisterStyle(title.Style);
            }
            _rowCount++;

            // Final row: a link cell back to the table of contents, whose text, target variable
            // and screen tip come from the labels decoder.
            Table.Add(GetEmptyTableRow(_colCount));
            title = Table[_rowCount][0];
            title.Value = GlobalOptionManager.Instance.LabelsManager.Decode("ZZZTOC_BACK");
            title.Variable = GlobalOptionManager.Instance.LabelsManager.Decode("ZZZTOC_SHEET"); 
            title.Style = StyleManager.GetTocRefStyle(_tableSettings.TableCode);
            title.IsLink = true;
            title.ScreenTip = GlobalOptionManager.Instance.LabelsManager.Decode("ZZZTOC_BACK");
            RegisterStyle(title.Style);
            if (_colCount < 20)
            {
                title.ColumnSpan = _colCount;
            }
            else
            {
                title.IsWordWrap = false;
            }
            _rowCount++;
        }

        /// <summary>
        /// Copies each data cell to grid row ColumnHeadersHeight + row position and grid column
        /// RowHeadersWidth + column position, so gap rows and gap columns stay empty. With two
        /// header rows, a row at position 3 and a column at position 0 land in Table[5][1].
        /// Afterwards the last grid row becomes the closing row.
        /// </summary>
        private void InsertTableData(List<List<MatrixCell>> cells, List<MatrixCellListHeader> rows, List<MatrixCellListHeader> columns)
        {
            for (var i = 0; i < rows.Count; i++)
            {
                for (var j = 0; j < columns.Count; j++)
                {
                    var cell = cells[i][j];
                    var rowHeaderIndex = ColumnHeadersHeight + rows[i].Position;
                    var imt = RowHeadersWidth + columns[j].Position;

                    _isEmptyCol[imt] = false;
                    _isEmptyRow[rowHeaderIndex] = false;

                    Table[rowHeaderIndex][imt] = cell;
                }
            }

            #region Last Empty Row Style

            // The last row exists because the header root was counted as a row. It is marked
            // non-empty so empty-row collapsing keeps it, and every cell in it gets the "lastrow"
            // style and no value.
            int lastRowIndex = _rowCount - 1;
            _isEmptyRow[lastRowIndex] = false;
            var lastRowStyle = GlobalOptionManager.Instance.StyleManager[_tableSettings.TableCode, "lastrow"];
            RegisterStyle(lastRowStyle);

            for (int i = 0; i < _colCount; i++)
            {
                var lastRowCell = Table[lastRowIndex][i];
                lastRowCell.Style = lastRowStyle;
                lastRowCell.Value = null;
            }
            #endregion End Last Empty Row Style
        }

        /// <summary>
        /// Each entry inserts a fresh row at its Line index, shifting later rows down. Entries are
        /// handled in list order, so a later Line counts rows after the earlier insertions. The
        /// text sits in column 0, spans the width when FullWidth is set, and its style name is
        /// lowercased.
        /// </summary>
        private void InsertAdditionalText()
        {
            foreach (TextToAdd textToAdd in _tableSettings.TextToAdd)
            {
                Table.Insert(textToAdd.Line, GetEmptyTableRow(_colCount));

                var label = new MatrixCell(string.Empty)
                                {
                                    Type = MatrixCellType.Text,
                                    Value = textToAdd.Text,
                                    Style = GlobalOptionManager.Instance.StyleManager[_tableSettings.TableCode, textToAdd.StyleName.ToLower()],
                                };
                if (textToAdd.FullWidth)
                {
                    label.ColumnSpan = _colCount;
                }
                RegisterStyle(label.Style);
                Table[textToAdd.Line][0] = label;
                _rowCount++;
            }
        }

        /// <summary>
        /// Appends one row per static note, then a separator row whose first cell gets the empty
        /// style, then one row per process note. Each note sits in column 0 and spans the width
        /// when there are fewer than 20 columns.
        /// </summary>
        private void InsertStaticAndDymanicNotes()
        {
            MatrixCell note;
            foreach (string staticNote in _tableSettings.StaticNotes)
            {
                Table.Add(GetEmptyTableRow(_colCount));
                note = new MatrixCell(string.Empty)
                {
                    Type = MatrixCellType.Note,
                    Style = GlobalOptionManager.Instance.StyleManager[_tableSettings.TableCode, "note"],
                    Value = string.Format("{0}", staticNote),
                };

                if (_colCount < 20)
                {
                    note.ColumnSpan = _colCount;
                }
                else
                {
                    note.IsWordWrap = false;
                }
                Table[_rowCount][0] = note;
                _rowCount++;

                RegisterStyle(note.Style);
            }

            Table.Add(GetEmptyTableRow(_colCount));
            note = Table[_rowCount][0];
            note.Style = GlobalOptionManager.Instance.StyleManager[_tableSettings.TableCode, "empty"];
            note.Style.Name = "empty";
            _rowCount++;

            foreach (string processNote in _tableSettings.Notes)
            {
                Table.Add(GetEmptyTableRow(_colCount));
                note = new MatrixCell(string.Empty)
                {
                    Type = MatrixCellType.Note,
                    Style = GlobalOptionManager.Instance.StyleManager[_tableSettings.TableCode, "note"],
                    Value = string.Format("{0}", processNote),
                };

                if (_colCount < 20)
                {
                    note.ColumnSpan = _colCount;
                }
                else
                {
                    note.IsWordWrap = false;
                }
                Table[_rowCount][0] = note;
                _rowCount++;
                RegisterStyle(note.Style);
            }
        }

        /// <summary>
        /// Every cell starts with a null value and a null style, so cells that nothing later writes
        /// to stay blank.
        /// </summary>
        private static List<MatrixCell> GetEmptyTableRow(int colCount)
        {
            var row = new List<MatrixCell>();
            for (int i = 0; i < colCount; i++)
            {
                MatrixCell title = new MatrixCell(null)
                                       {
                                           Style = null
                                       };
                row.Add(title);
            }

            return row;
        }

        /// <summary>
        /// Turns each header path (one PairRow per row or column) into a path from a shared root.
        /// Pairs other than the last reuse a matching node already under the current one, so common
        /// prefixes merge, while the last pair always adds a new leaf. A label node carrying the
        /// variable's label goes in front of a value node for rows when the current node has no
        /// label, and for columns when the current node's variable is CPANEL.
        /// </summary>
        private SimpleTree<Header> BuildHeaderTree(IEnumerable<PairRow> headerNames, bool isColumns)
        {
            var i = 0;
            var header =
                new SimpleTree<Header> { Value = new Header() };

            foreach (var variables in headerNames)
            {
                SimpleTreeNode<Header> currentNode = header;
                #region Variables for a given header

                var j = 1;
                foreach (Pair pair in variables)
                {
                    // Column-group pairs use their raw value as both value and title; other pairs
                    // are decoded through the labels manager.
                    var decodedheader = pair.IsColGroup
                                            ? new HeaderLabel(pair.Var, pair.Val, pair.Val, string.Empty)
                                            : GlobalOptionManager.Instance.LabelsManager.DecodeHeader(pair, _tableSettings);

                    if (isColumns)
                    {
                        // For columns with SupressVarLabels set, the variable label is dropped
                        // once the path already has a labelled node, so no label node is created
                        // below that node.
                        if (!string.IsNullOrEmpty(currentNode.Value.Label) && _tableSettings.SupressVarLabels)
                        {
                            decodedheader.VariableLabel = string.Empty;    
                        }
                    }

                    //Header data node
                    var headerData = new Header
                    {
                        Variable = decodedheader.Variable,
                        Value = decodedheader.Value,
                        Label = decodedheader.Title,
                        Comment = GetComment(pair, isColumns)
                    };

                    if (!string.IsNullOrEmpty(decodedheader.VariableLabel)
                        && ((isColumns && currentNode.Value.Variable == "CPANEL")
                             || (!isColumns && string.IsNullOrEmpty(currentNode.Value.Label))))
                    {
                        //Header (variable labels) node
                        var headerLabel = new Header
                        {
                            Variable = decodedheader.Variable,
                            Label = decodedheader.VariableLabel,
                            IsLabel = true
                        };

                        // A comment keyed by "@" plus the variable takes precedence over the
                        // pair's own comment lookup.
                        headerLabel.Comment = _tableSettings.Comments.ContainsKey("@" + headerLabel.Variable)
                                                 ? _tableSettings.Comments["@" + headerLabel.Variable]
                                                 : GetComment(pair, isColumns);

                        currentNode = AddNode(currentNode, headerLabel, false, i);
                    }

                    // Only the last pair of the path becomes a leaf.
                    var isLeaf = (j == variables.Count);   //the last node
                    j++;                    
                    
                    currentNode = AddNode(currentNode, headerData, isLeaf, i);                    
                }
                #endregion Variables for a given header
                i++;
            }

            return header;
        }

        /// <summary>
        /// Looks up a header comment in this order: the pair's own comment, then "&lt;Val&gt;_COL"
        /// or "&lt;Val&gt;_ROW", then "&lt;Var&gt;_&lt;Val&gt;", then
        /// "&lt;LabelVar&gt;_&lt;Val&gt;", and otherwise returns an empty string. For a row pair
        /// with Var SEX and Val 1, the keys tried are "1_ROW", then "SEX_1", then the LabelVar
        /// form.
        /// </summary>
        private string GetComment(Pair header, bool isColumns)
        {
            if (!string.IsNullOrEmpty(header.Comment))
            {
                return header.Comment;
            }

            var key = header.Val + (isColumns ? "_COL" : "_ROW");
            if (_tableSettings.Comments.ContainsKey(key))
            {
                return _tableSettings.Comments[key];
            }

            key = string.Format("{0}_{1}", header.Var, header.Val);
            if (_tableSettings.Comments.ContainsKey(key))
            {
                return _tableSettings.Comments[key];
            }
            
            key = string.Format("{0}_{1}",header.LabelVar, header.Val);
            return !_tableSettings.Comments.ContainsKey(key) ? string.Empty : _tableSettings.Comments[key];
        }

        /// <summary>
        /// A leaf is always added as a new child, so repeated paths still give one leaf per data
        /// row or column. Other items are searched depth-first under root using Header.Equals, and
        /// a new child is added only when none matches.
        /// </summary>
        private static SimpleTreeNode<Header> AddNode(SimpleTreeNode<Header> root, Header item, bool isLeaf, int index)
        {
            SimpleTreeNode<Header> node = null;

            if (isLeaf)
            {
                node = root.Children.Add(item);
                return node;
            }

            foreach (SimpleTreeNode<Header> simpleTreeNode in root.GetEnumerable(
                                                                    TreeTraversalType.DepthFirst,
                                                                    TreeTraversalDirection.TopDown))
            {
                if (simpleTreeNode.Value.Equals(item))
                {
                    node = simpleTreeNode;
                    break;
                }
            }

            if (node == null)
            {
                node = root.Children.Add(item);
            }

            return node;
        }

        /// <summary>
        /// Simplifies a header tree in two passes. The first goes up from the deepest level: when
        /// no node at a level has a labelled parent, those parents are deleted (never the tree
        /// root), and a single labelled parent at that level cancels the deletion. The second goes
        /// down from level 1: it drops ONE nodes that are the only child of a labelled parent,
        /// merges consecutive siblings that share a label, gives Offset 1 to a sibling whose
        /// variable differs from the previous one, and deletes any level that holds no labelled
        /// node.
        /// </summary>
        private static void CleanHeaderTree(SimpleTree<Header> tree)
        {
            for (int i = tree.MaxDepth; i > 0; i--)
            {
                var someNodes = new List<SimpleTreeNode<Header>>();

                foreach (SimpleTreeNode<Header> node in tree.GetLevelEnumerable(i))
                {
                    if (!string.IsNullOrEmpty(node.Parent.Value.Label))
                    {
                        someNodes.Clear();
                        break;
                    }
                    else if (!someNodes.Contains(node.Parent) && node.Parent != tree)
                    {
                        someNodes.Add(node.Parent);
                    }
                }

                foreach (SimpleTreeNode<Header> node in someNodes)
                {
                    node.Delete();
                }
            }

            for (int i = 1; i <= tree.MaxDepth; i++)
            {
                var onlyEmptyNodes = true;

                var enumerable = tree.GetLevelEnumerable(i);

                // The level is copied into a list because nodes are deleted while it is being
                // walked.
                var enumerable1 = new List<SimpleTreeNode<Header>>();
                foreach (SimpleTreeNode<Header> node in enumerable)
                {
                    enumerable1.Add(node);
                }

                var lastNode = enumerable1[0];

                foreach (SimpleTreeNode<Header> currentNode in enumerable1)
                {
                    //Clean aggregate variable name
                    if (currentNode.Value.Variable == "ONE")
                    {
                        if (currentNode.Parent != null && !string.IsNullOrEmpty(currentNode.Parent.Value.Label) && currentNode.Parent.Children.Count == 1)
                        {
                            currentNode.Delete();
                        }
                    }
                        //Clean empty labels and duplicates
                    else
                    {
                        if (!string.IsNullOrEmpty(currentNode.Value.Label))
                        {
                            onlyEmptyNodes = false;
                        }

                        // When a non-leaf node has the same parent and label as the previous
                        // sibling, its children are re-parented to that sibling and it is deleted,
                        // and lastNode stays on the surviving sibling; leaves with a repeated
                        // label are kept.
                        if (lastNode != currentNode && lastNode.Parent == currentNode.Parent && lastNode.Value.Label == currentNode.Value.Label)
                        {
                            if (!currentNode.IsLeaf)
                            {
                                for (int j = 0; j < currentNode.Children.Count; j--, j++)
                                {
                                    currentNode.Children[j].Parent = lastNode;
                                }

                                currentNode.Delete();
                                continue;
                            }
                        }

                        else if (lastNode != currentNode && lastNode.Parent == currentNode.Parent && lastNode.Value.Variable != currentNode.Value.Variable)
                        {
                            // Offset 1 marks where a new variable starts among siblings;
                            // GetRowHeader turns it into a gap row.
                            currentNode.Value.Offset = 1;
                        }

                        lastNode = currentNode;
                    }
                }

                //Remove emtpy headers
                if (onlyEmptyNodes)
                {
                    // A level with no labelled node is deleted whole, and i is stepped back so the
                    // same depth is checked again in the next iteration.
                    foreach (var node in enumerable1)
                    {
                        node.Delete();
                    }
                    i--;
                }


            }
        }
    }
}
