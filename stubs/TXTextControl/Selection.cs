// Stand-in for TX Text Control .NET for WPF (commercial, not served): selection, input position and paragraph
// format, applied to the RichTextBox that stands in for the TextControl. Positions are zero-based here, as in TX.
using System.Windows.Documents;

namespace TXTextControl
{
    public enum TextFieldPosition { InsideTextField, OutsideTextField, After }

    public class InputPosition
    {
        public InputPosition(int textPosition, TextFieldPosition textFieldPosition)
        {
            TextPosition = textPosition;
            TextFieldPosition = textFieldPosition;
        }

        public int TextPosition { get; }

        public TextFieldPosition TextFieldPosition { get; }
    }

    /// <summary>
    /// A new Selection holds a range until it is assigned to TextControl.Selection; the one read from the control
    /// works on the control's selection.
    /// </summary>
    public class Selection
    {
        private readonly WPF.TextControl _owner;
        private int _start;
        private int _length;

        public Selection(int start, int length)
        {
            _start = start;
            _length = length;
        }

        internal Selection(WPF.TextControl owner)
        {
            _owner = owner;
        }

        public int Start
        {
            get => _owner == null ? _start : FlowText.OffsetOf(_owner.SelectedRange.Start);
            set
            {
                _start = value;
                _owner?.Select(value, 0);
            }
        }

        public int Length
        {
            get => _owner == null ? _length : FlowText.TextOf(_owner.SelectedRange.Start, _owner.SelectedRange.End).Length;
            set => _length = value;
        }

        public string Text
        {
            get => _owner == null ? "" : FlowText.TextOf(_owner.SelectedRange.Start, _owner.SelectedRange.End);
            set
            {
                if (_owner != null)
                    _owner.SelectedRange.Text = value;
            }
        }

        public ParagraphFormat ParagraphFormat => new ParagraphFormat(_owner);
    }

    /// <summary>Sets the format of every paragraph the control's selection touches.</summary>
    public class ParagraphFormat
    {
        private readonly WPF.TextControl _owner;

        internal ParagraphFormat(WPF.TextControl owner)
        {
            _owner = owner;
        }

        private IEnumerable<Paragraph> Selected()
        {
            if (_owner == null)
                return Enumerable.Empty<Paragraph>();
            var range = _owner.SelectedRange;
            return FlowText.Descendants<Paragraph>(_owner.Document)
                .Where(p => p.ContentEnd.CompareTo(range.Start) >= 0 && p.ContentStart.CompareTo(range.End) <= 0);
        }

        public bool KeepLinesTogether
        {
            get => Selected().All(p => p.KeepTogether);
            set
            {
                foreach (var p in Selected())
                    p.KeepTogether = value;
            }
        }

        public bool KeepWithNext
        {
            get => Selected().All(p => p.KeepWithNext);
            set
            {
                foreach (var p in Selected())
                    p.KeepWithNext = value;
            }
        }
    }
}
