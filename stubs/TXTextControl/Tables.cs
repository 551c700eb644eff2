// Stand-in for TX Text Control .NET for WPF (commercial, not served): tables, over WPF FlowDocument tables.
// Rows and columns count from one; a cell's Start is one-based, as in TX.
using System.Collections;
using System.Windows.Documents;
using WpfTable = System.Windows.Documents.Table;
using WpfTableRow = System.Windows.Documents.TableRow;
using WpfTableCell = System.Windows.Documents.TableCell;

namespace TXTextControl
{
    public enum TableAddPosition { Before, After }

    public class Table
    {
        internal readonly WpfTable Element;
        private readonly WPF.TextControl _owner;

        internal Table(WpfTable element, WPF.TextControl owner)
        {
            Element = element;
            _owner = owner;
        }

        public TableRowCollection Rows => new TableRowCollection(this, _owner);

        public TableCellCollection Cells => new TableCellCollection(this);

        internal List<WpfTableRow> AllRows => Element.RowGroups.SelectMany(g => g.Rows).ToList();
    }

    public class TableRow
    {
        internal readonly WpfTableRow Element;

        internal TableRow(WpfTableRow element, int row)
        {
            Element = element;
            Row = row;
        }

        public int Row { get; }

        public bool IsHeader => FlowText.GetMark(Element, "header") != null;

        /// <summary>A row that may not break keeps the paragraphs of its cells together.</summary>
        public bool AllowPageBreak
        {
            get => FlowText.GetMark(Element, "nobreak") == null;
            set
            {
                FlowText.SetMark(Element, "nobreak", value ? null : "");
                foreach (var paragraph in FlowText.Descendants<Paragraph>(Element))
                    paragraph.KeepTogether = !value;
            }
        }
    }

    public class TableCell
    {
        private readonly WpfTableCell _element;

        internal TableCell(WpfTableCell element, int row, int column)
        {
            _element = element;
            Row = row;
            Column = column;
        }

        public int Row { get; }

        public int Column { get; }

        public int Start => FlowText.OffsetOf(_element.ContentStart) + 1;

        public int Length => Text.Length;

        public string Text
        {
            get => FlowText.TextOf(_element.ContentStart, _element.ContentEnd).TrimEnd('\n');
            set
            {
                _element.Blocks.Clear();
                _element.Blocks.Add(new Paragraph(new Run(value)));
            }
        }
    }

    public class TableRowCollection : IEnumerable
    {
        private readonly Table _table;
        private readonly WPF.TextControl _owner;

        internal TableRowCollection(Table table, WPF.TextControl owner)
        {
            _table = table;
            _owner = owner;
        }

        public int Count => _table.AllRows.Count;

        public TableRow GetItem(int row) => new TableRow(_table.AllRows[row - 1], row);

        /// <summary>Adds empty rows with as many cells as the row at the input position (or the last row).</summary>
        public bool Add(TableAddPosition position, int count)
        {
            var rows = _table.AllRows;
            var current = FlowText.Ancestor<WpfTableRow>(_owner?.CaretPosition);
            if (current == null || !rows.Contains(current))
                current = rows.Last();
            var group = (TableRowGroup)current.Parent;
            int index = group.Rows.IndexOf(current) + (position == TableAddPosition.After ? 1 : 0);
            for (int i = 0; i < count; i++)
            {
                var row = new WpfTableRow();
                foreach (var _ in current.Cells)
                    row.Cells.Add(new WpfTableCell(new Paragraph()));
                group.Rows.Insert(index + i, row);
            }
            return true;
        }

        public IEnumerator GetEnumerator() => _table.AllRows.Select((r, i) => new TableRow(r, i + 1)).ToList().GetEnumerator();
    }

    public class TableCellCollection : IEnumerable
    {
        private readonly Table _table;

        internal TableCellCollection(Table table)
        {
            _table = table;
        }

        private IEnumerable<TableCell> All() => _table.AllRows.SelectMany((r, ri) => r.Cells.Select((c, ci) => new TableCell(c, ri + 1, ci + 1)));

        public TableCell GetItem(int row, int column) => All().FirstOrDefault(c => c.Row == row && c.Column == column);

        public IEnumerator GetEnumerator() => All().ToList().GetEnumerator();
    }

    public class TableCollection : IEnumerable
    {
        private readonly WPF.TextControl _owner;

        internal TableCollection(WPF.TextControl owner)
        {
            _owner = owner;
        }

        /// <summary>The table at the input position, or null.</summary>
        public Table GetItem()
        {
            var table = FlowText.Ancestor<WpfTable>(_owner.CaretPosition);
            return table == null ? null : new Table(table, _owner);
        }

        public IEnumerator GetEnumerator() => FlowText.Descendants<WpfTable>(_owner.Document).Select(t => new Table(t, _owner)).ToList().GetEnumerator();
    }
}
