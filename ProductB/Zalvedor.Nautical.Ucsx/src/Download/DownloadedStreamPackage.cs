using System;
using Zalvedor.Nautical.Ucsx.Client;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Zalvedor.Nautical.FrameworkExt.Extensions;

namespace Zalvedor.Nautical.Ucsx.Download
{
    /// <summary>
    /// A package in memory downloaded from a server via a stream.
    /// You probably want to process this downloaded package, but
    /// if you do want to store it, then use the PackageData stream
    /// after the download has completed as a starting point.
    /// 
    /// For any exception this provides access to the server and
    /// download item in detail via exception images
    /// </summary>
    public class DownloadedStreamPackage : IDisposable, IDownloadedPackage
    {

        /// <summary>
        /// Creates a downloaded package from a stream (e.g. a downloaded file)
        /// </summary>
        /// <param name="item">The item that was downloaded</param>
        /// <param name="packageData">The downloaded package</param>
        public DownloadedStreamPackage(DownloadItem item, Stream packageData)
        {
            // This object takes ownership of the stream: Complete and Dispose close it.
            Download = item;
            PackageData = packageData;
        }

        /// <summary>
        /// The original download item
        /// </summary>
        public DownloadItem Download { get; private set; }

        /// <summary>
        /// MD5 hash for the package
        /// </summary>
        public string Md5
        {
            get
            {
                using (var md5 = MD5.Create())
                {
                    // The stream is moved to its start before hashing, so it must support seeking.
                    return BitConverter.ToString(md5.ComputeHash(PackageData.FromBeginning(true))).Replace("-", "");
                }
            }
        }

        /// <summary>
        /// A stream that contains the ZIP file - you can pass this to the
        /// PackageExporter.ExportToStream method to do something with
        /// the data immediately (e.g add to an existing download).
        /// </summary>
        public Stream PackageData { get; private set; }

        /// <summary>
        /// Complete and cleanup the package
        /// </summary>
        public void Complete()
        {
            // After Complete the stream is closed and Md5 can no longer be read.
            PackageData?.Close();
        }

        public void Dispose()
        {
            PackageData?.Dispose();
        }
    }
}
