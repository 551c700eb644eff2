using System;
using Zalvedor.Nautical.Ucsx.Client;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Zalvedor.Nautical.FrameworkExt.Extensions;

namespace Zalvedor.Nautical.Ucsx.Download
{

    /// <summary>
    /// A downloaded package backed by a file on disk
    /// </summary>
    public class DownloadedFilePackage : IDownloadedPackage, IDisposable
    {
        // The underlying file path
        string _fileName;   

        // The underlying file stream
        Stream _stream;

        /// <summary>
        /// Make a downloaded package from a local file
        /// </summary>
        /// <param name="item">The download item</param>
        /// <param name="fileName">The ZIP file</param>
        public DownloadedFilePackage(DownloadItem item, string fileName)
        {
            Download = item;
            _fileName = fileName;
        }

        /// <summary>
        /// The original download item
        /// </summary>
        public DownloadItem Download { get; }

        /// <summary>
        /// MD5 hash for the package
        /// </summary>
        public string Md5
        {
            get
            {
                // The hash is over the whole package: the stream is moved to its start before
                // hashing.
                using (var md5 = MD5.Create())
                {
                    // Gives 32 upper-case hex characters with the dashes removed.
                    return BitConverter.ToString(md5.ComputeHash(PackageData.FromBeginning(true))).Replace("-", "");
                }
            }
        }

        /// <summary>
        /// A stream that contains the ZIP file - you can pass this to the
        /// PackageExporter.ExportToStream method to do something with
        /// the data immediately (e.g add to an existing download).
        /// </summary>
        public Stream PackageData
        {
            get
            {
                // The file is opened on first use and the same stream is handed back after that,
                // so callers share one position.
                if(_stream == null)
                {
                    _stream = File.OpenRead(_fileName);
                }
                return _stream;
            }
        }

        /// <summary>
        /// Completes the package
        /// </summary>
        public void Complete()
        {
            var fi = new FileInfo(_fileName);
            // The stream must be closed first, or the open handle blocks the delete.
            _stream?.Close();
            // Up to 10 attempts, straight after each other, for a file that is still briefly
            // locked; the IOException on the last attempt is rethrown.
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    // A missing file needs no delete; the loop simply runs out.
                    if (fi.Exists)
                    {
                        fi.Delete();
                        break;
                    }
                }
                catch (IOException io)
                {
                    if (i == 9)
                    {
                        throw io;
                    }
                }
            }
        }

        public void Dispose()
        {
            _stream?.Dispose();
        }
    }

}
