using System.Runtime.InteropServices;
using System.Windows;

namespace Velnotro.Core;

/// <summary>
/// Puts content on the clipboard without letting a busy clipboard throw.
/// </summary>
public static class ClipboardUtils
{
    /// <summary>
    /// Text goes on as text, anything else as a data object; false when there is nothing to put
    /// on or the clipboard could not be opened.
    /// </summary>
    public static bool TrySet(object? content)
    {
        if (content is null)
            return false;
        try
        {
            if (content is string text)
                Clipboard.SetText(text);
            else
                Clipboard.SetDataObject(content);
            return true;
        }
        catch (ExternalException)
        {
            return false;
        }
    }
}
