// Stand-in for TX Text Control .NET for WPF (commercial, not served): the non-visual ServerTextControl that Velnotro.RoutePlanTemplatesUI
// uses to put the three templates together for a preview. It holds a FlowDocument; PDF output is handed to
// PDFsharp and holds the document's text (tables row by row), with page breaks where a part starts a new section.
using System.Windows;
using System.Windows.Documents;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace TXTextControl
{
    /// <summary>The stand-in's documents have no headers or footers.</summary>
    public class HeaderFooterCollection
    {
        /// <summary>
        /// This is always zero in this stub, whereas TX counts the headers and footers of the
        /// document.
        /// </summary>
        public int Count => 0;
    }

    public class ServerTextControl : IDisposable
    {
        internal FlowDocument Document { get; private set; }

        public void Create()
        {
            Document = new FlowDocument();
        }

        public void Load(byte[] data, BinaryStreamType binaryStreamType)
        {
            // The format argument is ignored and the bytes are always read the same way, while TX
            // reads them according to the BinaryStreamType.
            Document = FlowText.Load(data);
        }

        public void Append(byte[] data, BinaryStreamType binaryStreamType, AppendSettings appendSettings)
        {
            // The format is ignored here too. Of the append settings, only StartWithNewSection has
            // an effect, and only as a page break before the first appended block rather than a
            // real TX section.
            var other = FlowText.Load(data);
            var blocks = other.Blocks.ToList();
            if (appendSettings == AppendSettings.StartWithNewSection && blocks.Count > 0)
                blocks[0].BreakPageBefore = true;
            foreach (var block in blocks)
            {
                other.Blocks.Remove(block);
                Document.Blocks.Add(block);
            }
        }

        public HeaderFooterCollection HeadersAndFooters { get; } = new HeaderFooterCollection();

        public FormFieldCollection FormFields => new FormFieldCollection(() => Document);

        public void Save(string path, StreamType streamType)
        {
            // Whatever StreamType is given, this stub writes plain PDF text, while TX saves in the
            // requested format.
            PdfOutput.Write(Document, path);
        }

        public void Dispose()
        {
        }
    }

    internal static class PdfOutput
    {
        private const double Margin = 56;

        static PdfOutput()
        {
            GlobalFontSettings.UseWindowsFontsUnderWindows = true;
        }

        internal static void Write(FlowDocument doc, string path)
        {
            var pdf = new PdfDocument();
            var font = new XFont("Arial", 10);
            PdfPage page = null;
            XGraphics gfx = null;
            double y = 0;

            void NewPage()
            {
                gfx?.Dispose();
                page = pdf.AddPage();
                gfx = XGraphics.FromPdfPage(page);
                y = Margin;
            }

            void WriteLine(string line)
            {
                double height = font.GetHeight();
                if (y + height > page.Height.Point - Margin)
                    NewPage();
                gfx.DrawString(line, font, XBrushes.Black, new XPoint(Margin, y), XStringFormats.TopLeft);
                y += height;
            }

            void WriteText(string text)
            {
                double width = page.Width.Point - 2 * Margin;
                foreach (var paragraph in text.Split('\n'))
                {
                    var line = "";
                    foreach (var word in paragraph.Split(' '))
                    {
                        var longer = line.Length == 0 ? word : $"{line} {word}";
                        if (line.Length > 0 && gfx.MeasureString(longer, font).Width > width)
                        {
                            WriteLine(line);
                            line = word;
                        }
                        else
                        {
                            line = longer;
                        }
                    }
                    WriteLine(line);
                }
            }

            void WriteBlocks(IEnumerable<Block> blocks)
            {
                foreach (var block in blocks)
                {
                    if (block.BreakPageBefore && y > Margin)
                        NewPage();
                    switch (block)
                    {
                        case Section section:
                            WriteBlocks(section.Blocks);
                            break;
                        case List list:
                            foreach (var item in list.ListItems)
                                WriteBlocks(item.Blocks);
                            break;
                        case System.Windows.Documents.Table table:
                            foreach (var row in table.RowGroups.SelectMany(g => g.Rows))
                                WriteText(string.Join("    ", row.Cells.Select(c => FlowText.TextOf(c.ContentStart, c.ContentEnd).Replace('\n', ' ').Trim())));
                            break;
                        case Paragraph paragraph:
                            WriteText(FlowText.TextOf(paragraph.ContentStart, paragraph.ContentEnd));
                            break;
                    }
                }
            }

            NewPage();
            WriteBlocks(doc.Blocks.ToList());
            gfx.Dispose();
            pdf.Save(path);
        }
    }
}
