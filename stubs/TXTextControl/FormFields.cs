// Stand-in for TX Text Control .NET for WPF (commercial, not served): form fields. A field is a FieldRun in the
// FlowDocument; it keeps the field's name, kind, items and check state so they are saved with the document.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace TXTextControl
{
    /// <summary>The run that holds a form field in the document (the element Name cannot hold dots, so FieldName).</summary>
    public class FieldRun : Run
    {
        public string FieldName { get; set; }
        public string Kind { get; set; } = "Text";
        public string Items { get; set; }
        public bool Checked { get; set; }
        public string CheckedCharacter { get; set; }
        public string UncheckedCharacter { get; set; }
    }

    public abstract class FormField
    {
        internal readonly FieldRun Run;

        private protected FormField(FieldRun run)
        {
            Run = run;
        }

        public string Name
        {
            get => Run.FieldName;
            set => Run.FieldName = value;
        }

        public string Text
        {
            get => Run.Text;
            set => Run.Text = value;
        }

        /// <summary>One-based position of the field's first character.</summary>
        public int Start => FlowText.OffsetOf(Run.ContentStart) + 1;

        /// <summary>
        /// DoubledInputPosition is only kept as a value in this stub and has no effect on editing.
        /// In TX it governs where the input position can stand at the field's borders.
        /// </summary>
        public bool DoubledInputPosition { get; set; }

        public HighlightMode HighlightMode
        {
            get => Run.Background == null ? HighlightMode.Never : HighlightMode.Always;
            set => Run.Background = value == HighlightMode.Always ? Brushes.LightGray : null;
        }

        /// <summary>Shows a dialog for the field's values: its text, its items one per line, or its check state.</summary>
        public void FormFieldDialog()
        {
            var check = new CheckBox { Content = Name, IsChecked = Run.Checked, Margin = new Thickness(0, 0, 0, 8) };
            var box = new TextBox
            {
                AcceptsReturn = true,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                Text = this is SelectionFormField selection ? string.Join("\n", selection.Items) : Text,
            };
            var ok = new Button { Content = "OK", IsDefault = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            var panel = new DockPanel { Margin = new Thickness(10) };
            DockPanel.SetDock(ok, Dock.Bottom);
            panel.Children.Add(ok);
            panel.Children.Add(this is CheckFormField ? check : box);
            var window = new Window
            {
                Title = Name,
                Width = 320,
                Height = 220,
                Content = panel,
                Owner = Application.Current?.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
            ok.Click += (_, _) => window.DialogResult = true;
            if (window.ShowDialog() != true)
                return;

            switch (this)
            {
                case CheckFormField c:
                    c.Checked = check.IsChecked == true;
                    break;
                case SelectionFormField s:
                    s.Items = box.Text.Split('\n').Select(x => x.TrimEnd('\r')).Where(x => x.Length > 0).ToArray();
                    break;
                default:
                    Text = box.Text;
                    break;
            }
        }

        internal static FormField Wrap(FieldRun run) => run.Kind switch
        {
            "Check" => new CheckFormField(run),
            "Selection" => new SelectionFormField(run),
            _ => new TextFormField(run),
        };
    }

    public class TextFormField : FormField
    {
        /// <summary>The width (twips) is not drawn by the stand-in.</summary>
        public TextFormField(int width) : base(new FieldRun { Kind = "Text" })
        {
        }

        internal TextFormField(FieldRun run) : base(run)
        {
        }
    }

    public class SelectionFormField : FormField
    {
        public SelectionFormField(int width) : base(new FieldRun { Kind = "Selection" })
        {
        }

        internal SelectionFormField(FieldRun run) : base(run)
        {
        }

        public string[] Items
        {
            get => string.IsNullOrEmpty(Run.Items) ? Array.Empty<string>() : Run.Items.Split('\n');
            set => Run.Items = string.Join("\n", value);
        }
    }

    public class CheckFormField : FormField
    {
        public CheckFormField(bool @checked) : base(new FieldRun { Kind = "Check", CheckedCharacter = "☒", UncheckedCharacter = "☐" })
        {
            Checked = @checked;
        }

        internal CheckFormField(FieldRun run) : base(run)
        {
        }

        public bool Checked
        {
            get => Run.Checked;
            set
            {
                Run.Checked = value;
                Show();
            }
        }

        public char CheckedCharacter
        {
            get => Run.CheckedCharacter[0];
            set
            {
                Run.CheckedCharacter = value.ToString();
                Show();
            }
        }

        public char UncheckedCharacter
        {
            get => Run.UncheckedCharacter[0];
            set
            {
                Run.UncheckedCharacter = value.ToString();
                Show();
            }
        }

        private void Show() => Run.Text = Run.Checked ? Run.CheckedCharacter : Run.UncheckedCharacter;
    }

    public class FormFieldCollection : IEnumerable
    {
        private readonly Func<FlowDocument> _document;
        private readonly WPF.TextControl _owner;

        internal FormFieldCollection(Func<FlowDocument> document, WPF.TextControl owner = null)
        {
            _document = document;
            _owner = owner;
        }

        /// <summary>The field at the input position, or null.</summary>
        public FormField GetItem()
        {
            var run = FlowText.Ancestor<FieldRun>(_owner?.CaretPosition);
            return run == null ? null : FormField.Wrap(run);
        }

        /// <summary>Inserts the field at the input position.</summary>
        public bool Add(FormField field)
        {
            FlowText.Insert(field.Run, _owner.CaretPosition);
            return true;
        }

        public bool Remove(FormField field)
        {
            FlowText.Remove(field.Run);
            return true;
        }

        public IEnumerator GetEnumerator() => FlowText.Descendants<FieldRun>(_document()).Select(FormField.Wrap).ToList().GetEnumerator();
    }
}
