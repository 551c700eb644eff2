using System.Net.Mime;
using System.Windows;
using System.Windows.Controls;

namespace Velnotro.Core
{
    /// <summary>
    /// Represents a means to handle dragging and dropping files.
    /// </summary>
    public interface IHandleDragAndDropFiles
    {
        /// <summary>
        /// For a given set of dropped files, indicates whether the implementation can handle them.
        /// </summary>
        bool MayHandle(DropInfo files);
        /// <summary>
        /// Handles the opening of a list of files
        /// </summary>
        /// <param name="files">The selected set of files minus any removed by mayhandle</param>
        void HandleDragAndDrop(DropInfo files);
    }
}
