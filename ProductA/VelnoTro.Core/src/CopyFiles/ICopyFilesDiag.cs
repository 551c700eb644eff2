/*
 * Contract for a file-copy progress dialog: it is shown, given file and byte counts through
 * update, hidden, and raises a cancel event.
 */
using System.ComponentModel;

namespace CopyFiles
{
    public interface ICopyFilesDiag
    {
        ISynchronizeInvoke SynchronizationObject { get; set; }

        event DEL_cancelCopy EN_cancelCopy;

        void update(int totalFiles, int copiedFiles, long totalBytes, long copiedBytes, string currentFilename);

        void Show();
        void Hide();
    }
}
