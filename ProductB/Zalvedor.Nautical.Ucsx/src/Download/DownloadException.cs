using Zalvedor.Nautical.Ucsx.Client;
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Zalvedor.Nautical.Ucsx.Download
{
    /// <summary>
    /// Indicates an promblem with the download. The exception contains the failing
    /// DownloadItem and Server.
    /// </summary>
    [Serializable]
    public class DownloadException : Exception
    {

        public DownloadException()
        {
        }

        public DownloadException(DownloadItem download, string message)
            : base(message)
        {
            Download = download;
        }

        public DownloadException(DownloadItem download, string message, Exception inner) 
            : base(AddDownloadItemToMessage(download, message), inner)
        {
            Download = download;
        }

        static string AddDownloadItemToMessage(DownloadItem download, string message)
        {
            var name = Path.GetFileNameWithoutExtension(download.FileName);
            // E.g. message "Timed out" and file "CELL_3_default.zip" give "Timed out
            // CELL_3_default".
            return message + " " + name;
        }
         
        /// <summary>
        /// Download is not written to or read from serialization data, so it is null after
        /// deserializing.
        /// </summary>
        protected DownloadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// The download item we were downloading
        /// </summary>
        public DownloadItem Download { get; private set; }

    }
}
