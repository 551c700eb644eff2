using System;

namespace Zalvedor.Nautical.Ucsx
{
    /// <summary>
    /// Describes the state of a download in progress
    /// </summary>
    public class DownloadCellsProgress
    {
        /// <summary>
        /// The total number of cells in this download.
        /// </summary>
        public int TotalCells
        { get; internal set; }
        /// <summary>
        /// The estimated total number of bytes in this download.
        /// </summary>
        public long TotalBytes
        { get; internal set; }
        /// <summary>
        /// The number of cells which have been transferred.
        /// </summary>
        public int CellsDownloaded
        { get; internal set; }
        /// <summary>
        /// The number of bytes which have been transferred.
        /// </summary>
        public long BytesDownloaded
        { get; internal set; }
        /// <summary>
        /// The number of cells which have been installed.
        /// </summary>
        public int CellsInstalled
        { get; internal set; }
        /// <summary>
        /// The number of base cells which have been installed.
        /// </summary>
        public int BaseCellsInstalled
        { get; internal set; }
        /// <summary>
        /// The number of update cells which have been installed.
        /// </summary>
        public int UpdateCellsInstalled
        { get; internal set; }
        /// <summary>
        /// The average number of bytes per second currently being transferred.
        /// </summary>
        public long BytesDownloadedPerSecond
        { get; internal set; }
        /// <summary>
        /// A proportion representing the number of bytes downloaded versus the estimated total size of downloads.
        /// </summary>
        public double ProportionOfBytesDone
        {
            get
            {
                // Before any size estimate is known the proportion is reported as zero rather than
                // dividing by zero.
                if (TotalBytes == 0)
                {
                    return 0.0;
                }
                // This can exceed 1.0, since TotalBytes is an estimate and is reduced as requests
                // report.
                return (double)BytesDownloaded / TotalBytes;
            }
        }
        /// <summary>
        /// The time remaining based on <see cref="BytesDownloadedPerSecond"/> and number of <see cref="BytesDownloaded"/> out of <see cref="TotalBytes"/>.
        /// </summary>
        public TimeSpan EstimatedDownloadTimeRemaining
        {
            get
            {
                // With no measured speed yet there is no basis for an estimate, so zero is
                // returned instead of dividing by zero.
                if (BytesDownloadedPerSecond == 0)
                {
                    return TimeSpan.Zero; // best effort
                }
                // Example: 6,000,000 bytes left at 200,000 bytes per second gives 30 seconds. This
                // goes negative if downloaded bytes pass the estimated total.
                return TimeSpan.FromSeconds((double)(TotalBytes - BytesDownloaded) / BytesDownloadedPerSecond);
            }
        }
        public override string ToString()
        {
            // Speed is shown in whole kilobytes of 1024 bytes; integer division truncates before
            // formatting.
            return $"{TotalCells} chart cells, {CellsDownloaded} downloaded, {CellsInstalled} installed, {BytesDownloadedPerSecond / 1024:F0} KBytes/sec";
        }
    }
}
