// Stand-in for TX Text Control .NET for WPF (commercial, not served): the ruler bars and status bar beside the
// TextControl, with the colour and text members Velnotro.RoutePlanTemplatesUI sets. The ruler is a plain band without a scale; the status
// bar shows the line and column of the input position.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TXTextControl.WPF
{
    public class RulerBar : Border
    {
        public RulerBar()
        {
            DisplayColors = new RulerBarColors(this);
            Height = 18;
        }

        public Orientation Direction
        {
            get => double.IsNaN(Height) ? Orientation.Vertical : Orientation.Horizontal;
            set
            {
                Height = value == Orientation.Horizontal ? 18 : double.NaN;
                Width = value == Orientation.Vertical ? 18 : double.NaN;
            }
        }

        public RulerBarColors DisplayColors { get; }
    }

    public class RulerBarColors
    {
        private readonly RulerBar _bar;
        private Color _backColor = Colors.White;
        private Color _gradientBackColor = Colors.White;

        internal RulerBarColors(RulerBar bar)
        {
            _bar = bar;
        }

        public Color BackColor
        {
            get => _backColor;
            set
            {
                _backColor = value;
                Paint();
            }
        }

        public Color GradientBackColor
        {
            get => _gradientBackColor;
            set
            {
                _gradientBackColor = value;
                Paint();
            }
        }

        private void Paint() => _bar.Background = new LinearGradientBrush(_backColor, _gradientBackColor, 90);
    }

    public class StatusBar : System.Windows.Controls.Primitives.StatusBar
    {
        private readonly TextBlock _text = new TextBlock { Margin = new Thickness(4, 0, 4, 0) };

        public StatusBar()
        {
            DisplayColors = new StatusBarColors(this);
            Items.Add(_text);
        }

        public string LineText { get; set; } = "Line";
        public string PageText { get; set; } = "Page";
        public string ColumnText { get; set; } = "Column";
        public string SectionText { get; set; } = "Section";

        public StatusBarColors DisplayColors { get; }

        internal TextBlock Text => _text;

        internal void Show(TextControl control)
        {
            var caret = control.CaretPosition;
            var lineStart = caret.GetLineStartPosition(0) ?? caret.Paragraph?.ContentStart ?? caret;
            int line = control.Lines.Cast<Line>().Count(l => l.Start - 1 <= FlowText.OffsetOf(caret));
            int column = FlowText.TextOf(lineStart, caret).Length + 1;
            // Page and section always show 1 in this stub, whereas the TX status bar shows the
            // actual page and section of the input position.
            _text.Text = $"{PageText} 1   {SectionText} 1   {LineText} {Math.Max(line, 1)}   {ColumnText} {column}";
        }
    }

    public class StatusBarColors
    {
        private readonly StatusBar _bar;
        private Color _top = Colors.White, _middle = Colors.White, _bottom = Colors.White;

        internal StatusBarColors(StatusBar bar)
        {
            _bar = bar;
        }

        public Color BackColorTop { get => _top; set { _top = value; Paint(); } }
        public Color BackColorMiddle { get => _middle; set { _middle = value; Paint(); } }
        public Color BackColorBottom { get => _bottom; set { _bottom = value; Paint(); } }
        public Color FrameColor { get => (_bar.BorderBrush as SolidColorBrush)?.Color ?? Colors.Transparent; set => _bar.BorderBrush = new SolidColorBrush(value); }
        public Color ForeColor { get => (_bar.Text.Foreground as SolidColorBrush)?.Color ?? Colors.Black; set => _bar.Text.Foreground = new SolidColorBrush(value); }
        /// <summary>
        /// Both separator colours are only stored and never drawn here, unlike TX, which paints the
        /// status bar's separators with them.
        /// </summary>
        public Color SeparatorColorLight { get; set; }
        public Color SeparatorColorDark { get; set; }

        private void Paint()
        {
            var brush = new LinearGradientBrush { StartPoint = new Point(0, 0), EndPoint = new Point(0, 1) };
            brush.GradientStops.Add(new GradientStop(_top, 0));
            brush.GradientStops.Add(new GradientStop(_middle, 0.5));
            brush.GradientStops.Add(new GradientStop(_bottom, 1));
            _bar.Background = brush;
        }
    }
}
