// Stand-in for TX Text Control .NET for WPF (commercial, not served): the TextControl editor, built on the stock
// WPF RichTextBox. It loads and saves the stand-in's document format (see Documents.cs), reports changes and input
// position moves, and keeps its status bar up to date. The mini toolbar is not shown.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TXTextControl.DataVisualization;

namespace TXTextControl.WPF
{
    /// <summary>
    /// An editor on the stock WPF RichTextBox: its text and caret changes raise Changed and
    /// InputPositionChanged and refresh the status bar, and most of its collections, Selection and
    /// InputPosition are built anew over the document on each read.
    /// </summary>
    public enum MiniToolbarButton { None = 0 }

    public class TextControl : RichTextBox
    {
        public static readonly DependencyProperty RulerBarProperty =
            DependencyProperty.Register(nameof(RulerBar), typeof(RulerBar), typeof(TextControl));

        public static readonly DependencyProperty VerticalRulerBarProperty =
            DependencyProperty.Register(nameof(VerticalRulerBar), typeof(RulerBar), typeof(TextControl));

        public static readonly DependencyProperty StatusBarProperty =
            DependencyProperty.Register(nameof(StatusBar), typeof(StatusBar), typeof(TextControl));

        public TextControl()
        {
            AcceptsTab = true;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            TextChanged += (_, _) => Changed?.Invoke(this, EventArgs.Empty);
            SelectionChanged += (_, _) =>
            {
                StatusBar?.Show(this);
                InputPositionChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        public RulerBar RulerBar
        {
            get => (RulerBar)GetValue(RulerBarProperty);
            set => SetValue(RulerBarProperty, value);
        }

        public RulerBar VerticalRulerBar
        {
            get => (RulerBar)GetValue(VerticalRulerBarProperty);
            set => SetValue(VerticalRulerBarProperty, value);
        }

        public StatusBar StatusBar
        {
            get => (StatusBar)GetValue(StatusBarProperty);
            set => SetValue(StatusBarProperty, value);
        }

        public MiniToolbarButton ShowMiniToolbar { get; set; }

        public event EventHandler Changed;

        public event EventHandler InputPositionChanged;

        public event FrameEventHandler FrameSelected;

        public event FrameEventHandler FrameDeselected;

        public event DrawingEventHandler DrawingActivated;

        public event DrawingEventHandler DrawingDeactivated;

        public FormFieldCollection FormFields => new FormFieldCollection(() => Document, this);

        public TableCollection Tables => new TableCollection(this);

        public FrameCollection Frames { get; } = new FrameCollection();

        public DrawingCollection Drawings { get; } = new DrawingCollection();

        public SubTextPartCollection SubTextParts => new SubTextPartCollection(this);

        public LineCollection Lines => new LineCollection(Document);

        public ImageCollection Images => new ImageCollection(this);

        internal TextSelection SelectedRange => base.Selection;

        public new Selection Selection
        {
            get => new Selection(this);
            set => Select(value.Start, value.Length);
        }

        public InputPosition InputPosition
        {
            get => new InputPosition(FlowText.OffsetOf(CaretPosition), TextFieldPosition.OutsideTextField);
            set => CaretPosition = FlowText.PointerAt(Document, value.TextPosition);
        }

        /// <summary>
        /// Unlike TX Text Control, which reads the data in the format that binaryStreamType names,
        /// this stub ignores that argument and reads only its own format; Save likewise ignores it.
        /// </summary>
        public void Load(byte[] data, BinaryStreamType binaryStreamType)
        {
            Document = FlowText.Load(data);
        }

        public void Save(out byte[] data, BinaryStreamType binaryStreamType)
        {
            data = FlowText.Save(Document);
        }

        public void Select(int start, int length)
        {
            base.Selection.Select(FlowText.PointerAt(Document, start), FlowText.PointerAt(Document, start + length));
        }

        /// <summary>Deletes the selected text.</summary>
        public void Clear()
        {
            base.Selection.Text = "";
        }
    }
}
