/*
 * Accepts raw PDF bytes to append to the document being built.
 */
namespace Velnotro.Core
{
    public interface IPdfDocumentBuilder
    {
        void AppendPdf(byte[] pdfBytes);
    }
}
