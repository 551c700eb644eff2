// Stand-in for TX Text Control .NET for WPF (commercial, not served): the document format and text positions.
// A document is a WPF FlowDocument; InternalUnicodeFormat is its XAML in UTF-16, so packages written by the real
// TX Text Control do not load here. Positions count characters with one per paragraph break, as TX does.
using System.Collections;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;

namespace TXTextControl
{
    public enum BinaryStreamType { InternalUnicodeFormat }

    public enum StreamType { AdobePDF }

    public enum AppendSettings { StartWithNewParagraph, StartWithNewSection }

    public enum HighlightMode { Never, Always }

    internal static class FlowText
    {
        internal static FlowDocument Load(byte[] data)
        {
            if (data == null || data.Length == 0)
                return new FlowDocument(new Paragraph());

            var doc = (FlowDocument)XamlReader.Parse(Encoding.Unicode.GetString(data));
            foreach (var image in Descendants<ImageInline>(doc))
                image.Rebuild();
            return doc;
        }

        internal static byte[] Save(FlowDocument doc) => Encoding.Unicode.GetBytes(ToXaml(doc));

        /// <summary>Images are kept as data, so their visuals are left out of the XAML and rebuilt after.</summary>
        internal static string ToXaml(DependencyObject element)
        {
            var images = Descendants<ImageInline>(element).ToList();
            foreach (var image in images)
                image.Child = null;
            try
            {
                return XamlWriter.Save(element);
            }
            finally
            {
                foreach (var image in images)
                    image.Rebuild();
            }
        }

        internal static T Clone<T>(T element) where T : DependencyObject
        {
            var copy = (T)XamlReader.Parse(ToXaml(element));
            foreach (var image in Descendants<ImageInline>(copy))
                image.Rebuild();
            return copy;
        }

        internal static List<T> Descendants<T>(DependencyObject root) where T : DependencyObject
        {
            var found = new List<T>();
            void Walk(DependencyObject node)
            {
                foreach (var child in LogicalTreeHelper.GetChildren(node).OfType<DependencyObject>())
                {
                    if (child is T t)
                        found.Add(t);
                    Walk(child);
                }
            }
            Walk(root);
            return found;
        }

        internal static T Ancestor<T>(TextPointer position) where T : DependencyObject
        {
            DependencyObject node = position?.Parent;
            while (node != null && node is not T)
                node = LogicalTreeHelper.GetParent(node);
            return node as T;
        }

        private static string Normalize(string text) => text.Replace("\r\n", "\n");

        internal static string TextOf(TextPointer start, TextPointer end) => Normalize(new TextRange(start, end).Text);

        internal static int OffsetOf(TextPointer position) => TextOf(position.DocumentStart, position).Length;

        internal static TextPointer PointerAt(FlowDocument doc, int offset)
        {
            var position = doc.ContentStart.GetInsertionPosition(LogicalDirection.Forward);
            int at = 0;
            while (at < offset)
            {
                var next = position.GetNextInsertionPosition(LogicalDirection.Forward);
                if (next == null)
                    break;
                at += TextOf(position, next).Length;
                position = next;
            }
            return position;
        }

        /// <summary>Inserts an inline at a position, wrapped in a span as WPF allows.</summary>
        internal static void Insert(Inline inline, TextPointer position)
        {
            if (position.Paragraph == null)
            {
                var paragraph = new Paragraph();
                var doc = (FlowDocument)position.DocumentStart.Parent;
                doc.Blocks.Add(paragraph);
                position = paragraph.ContentStart;
            }
            _ = new Span(inline, position.GetInsertionPosition(LogicalDirection.Forward));
        }

        internal static void Remove(Inline inline)
        {
            switch (inline.Parent)
            {
                case Span span:
                    span.Inlines.Remove(inline);
                    if (span.Inlines.Count == 0)
                        Remove(span);
                    break;
                case Paragraph paragraph:
                    paragraph.Inlines.Remove(inline);
                    break;
            }
        }

        // Marks kept on an element's Tag as "key=value;key": the header flag of a table row and the merge block
        // (sub text part) a row or block belongs to.
        internal static string GetMark(FrameworkContentElement element, string key)
        {
            foreach (var part in (element.Tag as string ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = part.Split('=', 2);
                if (pair[0] == key)
                    return pair.Length > 1 ? pair[1] : "";
            }
            return null;
        }

        internal static void SetMark(FrameworkContentElement element, string key, string value)
        {
            var parts = (element.Tag as string ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Where(x => x.Split('=', 2)[0] != key).ToList();
            if (value != null)
                parts.Add(value.Length == 0 ? key : $"{key}={value}");
            element.Tag = parts.Count == 0 ? null : string.Join(";", parts);
        }

        /// <summary>The units a merge block is made of: each top-level block, with a table's rows taken one by one.</summary>
        internal static IEnumerable<FrameworkContentElement> Units(FlowDocument doc)
        {
            foreach (var block in doc.Blocks.ToList())
            {
                if (block is System.Windows.Documents.Table table)
                {
                    foreach (var row in table.RowGroups.SelectMany(g => g.Rows).ToList())
                        yield return row;
                }
                else
                {
                    yield return block;
                }
            }
        }

        internal static TextPointer StartOf(FrameworkContentElement e) => e is TextElement t ? t.ContentStart : null;

        internal static TextPointer EndOf(FrameworkContentElement e) => e is TextElement t ? t.ContentEnd : null;
    }

    /// <summary>
    /// Lines are the document's paragraphs (table cells included); WPF lays out lines only on screen.
    /// Start is one-based and Length counts the paragraph break, as TX does.
    /// </summary>
    public class Line
    {
        private readonly Paragraph _paragraph;

        internal Line(Paragraph paragraph, int number)
        {
            _paragraph = paragraph;
            Number = number;
        }

        public int Number { get; }

        public int Start => FlowText.OffsetOf(_paragraph.ContentStart) + 1;

        public string Text => FlowText.TextOf(_paragraph.ContentStart, _paragraph.ContentEnd);

        public int Length => Text.Length + 1;
    }

    public class LineCollection : IEnumerable
    {
        private readonly List<Paragraph> _paragraphs;

        internal LineCollection(FlowDocument doc)
        {
            _paragraphs = FlowText.Descendants<Paragraph>(doc);
        }

        public int Count => _paragraphs.Count;

        /// <summary>One-based line number.</summary>
        public Line this[int number] => new Line(_paragraphs[number - 1], number);

        public IEnumerator GetEnumerator() => _paragraphs.Select((p, i) => new Line(p, i + 1)).GetEnumerator();
    }

    /// <summary>A merge block: the rows or blocks it covers carry its name on their Tag.</summary>
    public class SubTextPart
    {
        public SubTextPart(string name, int id)
        {
            Name = name;
            ID = id;
        }

        public string Name { get; }

        public int ID { get; }

        public HighlightMode HighlightMode { get; set; }
    }

    public class SubTextPartCollection : IEnumerable
    {
        private const string Mark = "part";
        private readonly WPF.TextControl _owner;

        internal SubTextPartCollection(WPF.TextControl owner)
        {
            _owner = owner;
        }

        /// <summary>Marks every row or block the current selection touches.</summary>
        public bool Add(SubTextPart part)
        {
            var selection = _owner.SelectedRange;
            foreach (var unit in FlowText.Units(_owner.Document))
            {
                if (FlowText.EndOf(unit).CompareTo(selection.Start) > 0 && FlowText.StartOf(unit).CompareTo(selection.End) < 0)
                    FlowText.SetMark(unit, Mark, $"{part.Name},{part.ID}");
            }
            return true;
        }

        public bool Remove(SubTextPart part, bool keepText, bool keepNestedSubTextParts)
        {
            foreach (var unit in FlowText.Units(_owner.Document).Where(u => NameOf(u) == part.Name).ToList())
            {
                FlowText.SetMark(unit, Mark, null);
                if (!keepText)
                    RemoveUnit(unit);
            }
            return true;
        }

        internal static string NameOf(FrameworkContentElement unit) => FlowText.GetMark(unit, Mark)?.Split(',')[0];

        internal static void RemoveUnit(FrameworkContentElement unit)
        {
            if (unit is System.Windows.Documents.TableRow row)
                ((TableRowGroup)row.Parent).Rows.Remove(row);
            else if (unit is Block block)
                ((FlowDocument)block.Parent).Blocks.Remove(block);
        }

        /// <summary>A snapshot, so parts can be removed while enumerating.</summary>
        public IEnumerator GetEnumerator()
        {
            return FlowText.Units(_owner.Document)
                .Select(u => FlowText.GetMark(u, Mark))
                .Where(m => m != null)
                .Distinct()
                .Select(m => m.Split(','))
                .Select(p => new SubTextPart(p[0], p.Length > 1 && int.TryParse(p[1], out var id) ? id : 0))
                .ToList()
                .GetEnumerator();
        }
    }
}
