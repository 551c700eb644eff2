// Stand-in for TX Text Control .NET for WPF (commercial, not served): the ribbon tabs TX ships for its
// TextControl, as stock System.Windows.Controls.Ribbon tabs. The formatting tab holds the RichTextBox editing
// commands (bold, italic, underline, alignment, lists); the other tabs carry only their headers.
using System.Windows.Controls.Ribbon;
using System.Windows.Documents;
using System.Windows.Input;

namespace TXTextControl.WPF
{
    public class RibbonFormattingTab : RibbonTab
    {
        public RibbonFormattingTab()
        {
            Header = "Formatting";
            var font = new RibbonGroup { Header = "Font" };
            font.Items.Add(new RibbonToggleButton { Label = "Bold", Command = EditingCommands.ToggleBold });
            font.Items.Add(new RibbonToggleButton { Label = "Italic", Command = EditingCommands.ToggleItalic });
            font.Items.Add(new RibbonToggleButton { Label = "Underline", Command = EditingCommands.ToggleUnderline });
            var paragraph = new RibbonGroup { Header = "Paragraph" };
            paragraph.Items.Add(new RibbonButton { Label = "Left", Command = EditingCommands.AlignLeft });
            paragraph.Items.Add(new RibbonButton { Label = "Center", Command = EditingCommands.AlignCenter });
            paragraph.Items.Add(new RibbonButton { Label = "Right", Command = EditingCommands.AlignRight });
            paragraph.Items.Add(new RibbonButton { Label = "Bullets", Command = EditingCommands.ToggleBullets });
            paragraph.Items.Add(new RibbonButton { Label = "Numbering", Command = EditingCommands.ToggleNumbering });
            Items.Add(font);
            Items.Add(paragraph);
        }
    }

    public class RibbonInsertTab : RibbonTab
    {
        public RibbonInsertTab() => Header = "Insert";
    }

    public class RibbonPageLayoutTab : RibbonTab
    {
        public RibbonPageLayoutTab() => Header = "Page Layout";
    }

    public class RibbonViewTab : RibbonTab
    {
        public RibbonViewTab() => Header = "View";
    }

    public class RibbonTableLayoutTab : RibbonTab
    {
        public RibbonTableLayoutTab() => Header = "Table Layout";
    }

    public class RibbonFormulaTab : RibbonTab
    {
        public RibbonFormulaTab() => Header = "Formula";
    }
}
