namespace Zalvedor.Nautical.Ucsx.Client
{
    /// <summary>
    /// An name-value collection. The Name is the resource to request, and the value is the relative cost of that
    /// request as it is expected to take. Useful in web-based software as a way to calcuate progress
    /// during a single request.
    /// </summary>
    public class RequestProgress
    {

        /// <summary>
        /// Bytes read since last progress report
        /// </summary>
        public long BytesReadSinceLast { get; private set; }

        /// <summary>
        /// Bytes read
        /// </summary>
        public long BytesDone { get; private set; }

        /// <summary>
        /// The total number of bytes to download for this request
        /// </summary>
        public long TotalBytesToDownload { get; private set; }

        /// <summary>
        /// Make with the totals
        /// </summary>
        /// <param name="bytesRead"></param>
        /// <param name="totalBytesRead"></param>
        /// <param name="totalBytes"></param>
        internal RequestProgress(long bytesRead, long totalBytesRead, long totalBytes)
        {
            TotalBytesToDownload = totalBytes;
            BytesDone = totalBytesRead;
            BytesReadSinceLast = bytesRead;
        }
   
        /// <summary>
        /// Override ToString to give some pertinent info
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shown in KB with two decimals, e.g. 1536 bytes reads as "1.50 KB".
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:N2} KB / {1:N2} KB", BytesDone / 1024d, TotalBytesToDownload / 1024d);
        }

    }
}
