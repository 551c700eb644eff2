using System;
using Zalvedor.Nautical.Ucsx.Model;
using System.Linq;
using System.Globalization;

namespace Zalvedor.Nautical.Ucsx.Download
{
    /// <summary>
    /// A class used in PackageExporter to report back progress. The way it works
    /// is that items are counted first, then bytes
    /// </summary>
    public class DownloadProgress
    {
        DateTime _startTime;

        /// <summary>
        /// The number of items (cells) done
        /// </summary>
        public int ItemsDone { get; private set; }

        /// <summary>
        /// The total number of items to download
        /// </summary>
        public int TotalItems { get; private set; }

        /// <summary>
        /// The number of bytes done
        /// </summary>
        public Int64 BytesDone { get; private set; }

        /// <summary>
        /// The total number of bytes to download
        /// </summary>
        public Int64 TotalBytes { get; private set; }

        internal DownloadProgress(int nItemsDone, int nTotalItems, Int64 nBytesDone, Int64 nTotalBytes, DateTime start)
        {
            ItemsDone = nItemsDone;
            TotalItems = nTotalItems;
            BytesDone = nBytesDone;
            TotalBytes = nTotalBytes;
            _startTime = start;
        }

        /// <summary>
        /// Mean bytes per second from instance start
        /// </summary>
        public double BytesPerSecond
        {
            get
            {
                // Measured at read time, so the rate falls while no new progress object is made;
                // start should be in UTC.
                var elapsed = DateTime.UtcNow - _startTime;
                var seconds = elapsed.TotalSeconds;
                // Avoids dividing by zero when read at the exact start instant.
                if(seconds == 0d)
                {
                    return 0d;
                }
                return BytesDone / seconds;
            }
        }

        /// <summary>
        /// The proportion of the package that has been downloaded, as a between
        /// 0 and 1
        /// </summary>
        public double ProportionOfItemsDone
        {
            get
            {
                // Guard against 0 item size downloads
                if(TotalItems == 0)
                {
                    // An empty download counts as finished.
                    return 1d;
                }
                return (double) ItemsDone / (double) TotalItems;
            }
        }

        /// <summary>
        /// The proportion of the package that has been downloaded as a bytecount,
        /// as a between 0 and 1
        /// </summary>
        public double ProportionOfBytesDone
        {
            get
            {
                // Guard against 0 item size downloads
                if(TotalBytes == 0L)
                {
                    // No bytes to fetch counts as finished rather than dividing by zero.
                    return 1d;
                }
                return (double) BytesDone / (double) TotalBytes;
            }
        }

        /// <summary>
        /// Overridden to display performance stats
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}/{1}, {2} KB/s", ItemsDone, TotalItems, BytesPerSecond / 1024d);
        }

    }
}
