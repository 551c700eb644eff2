/*
 * Supplies clipboard content, typed only as object for any format.
 */
namespace Velnotro.Core
{
    public interface ICopyToClipboard
    {
        object GetClipboardContent();
    }
}
