/*
 * Wraps one reusable WinForms FolderBrowserDialog, also offered as a shared instance, and shows it
 * after setting its start folder, returning the chosen path through an out parameter.
 */
using System.Windows;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Velnotro.Core;

public class FolderDialogManager
{
    public FolderDialogManager()
    {
        Dialog = new FolderBrowserDialog();
    }

    public static FolderDialogManager Shared { get; } = new FolderDialogManager();

    public FolderBrowserDialog Dialog { get; }

    public bool ShowDialog(string initialDirectory, out string path)
        => ShowDialog(initialDirectory, null, out path);

    private bool ShowDialog(string initialDirectory, string fileName, out string path)
        => ShowDialog(dlg =>
        {
            dlg.InitialDirectory = initialDirectory;
            // This replaces any SelectedPath left from an earlier use of the reused dialog.
            dlg.SelectedPath = fileName;
        }, out path);

    private bool ShowDialog(Action<FolderBrowserDialog> configure, out string path)
    {
        configure.Invoke(Dialog);

        if (Dialog.ShowDialog() == DialogResult.OK)
        {
            path = Dialog.SelectedPath;
            return true;
        }

        // Cancelling or closing yields a null path and false.
        path = null;
        return false;
    }
}
