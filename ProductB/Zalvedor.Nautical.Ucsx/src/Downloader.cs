using Zalvedor.Nautical.Ucsx.Client;
using Zalvedor.Nautical.Ucsx.Download;
using Zalvedor.Nautical.Ucsx.Extractor;
using Zalvedor.Nautical.Ucsx.Installer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using System.IO;

namespace Zalvedor.Nautical.Ucsx
{
    /// <summary>
    /// Runs a download-then-install pipeline with separate parallelism limits for each stage,
    /// reporting progress through one shared context.
    /// </summary>
    public class Downloader
    {
        /// <summary>
        /// The Path for the Working extract of the downloaded cells.
        /// Underneath the download directory.
        /// ${Downloads}/Working
        /// Each download item will have a canonically named directory underneath.
        /// ${Downloads}/Working/Provider-ProductId-CellName-{PUBN|BASE|UPDT|ADJ}
        /// and this is the directory into which a cell will be extracted before installation.
        /// The directory is deleted after the install.
        ///
        /// Downloaded ZIP files are in the Working directory, not under Working/{canonical directory name for each download item}.
        /// </summary>
        private readonly string _workingDirectory;

        private static readonly DefaultExtractor Extractor = new DefaultExtractor();

        /// <summary>
        /// The number of items, at any one time, Download() will attempt to download simultaneously.
        /// </summary>
        private readonly int _maxNumberOfParallelDownloads;
        /// <summary>
        /// The number of downloaded cells which may be installed at any one time.
        /// You can have this at a lower value than MaxNumberOfParallelDownloads if you anticipate / know
        /// that installation is taking place into something very slow, or e.g. a removable device that
        /// cannot be relied on to cope with fast or non-serialised writing.
        /// </summary>
        private readonly int _maxNumberOfParallelInstallations;
        /// <summary>
        /// Where the downloaded cells shall be installed.
        /// </summary>
        private readonly IInstaller _installer;
        /// <summary>
        /// The download interface to the BASEnc.
        /// </summary>

        private readonly UcsClient _client;
        private ProgressContext _getAsyncProgressContext;

        /// <param name="client">A downloader bound to the BASEnc</param>
        /// <param name="installer">An installer that takes downloaded cells</param>
        /// <param name="workingPath">See <see cref="_workingDirectory"/></param>
        /// <param name="maxNumberOfParallelDownloads">See <see cref="_maxNumberOfParallelDownloads"/></param>
        /// <param name="maxNumberOfParallelInstallations">See <see cref="_maxNumberOfParallelInstallations"/></param>
        public Downloader(UcsClient client, IInstaller installer, string workingPath, int maxNumberOfParallelDownloads = 10, int maxNumberOfParallelInstallations = 10)
        {
            _maxNumberOfParallelInstallations = maxNumberOfParallelInstallations;
            _maxNumberOfParallelDownloads = maxNumberOfParallelDownloads;
            _client = client;
            _installer = installer;
            // Both the zip files and the per-item extraction directories live under this one
            // folder.
            _workingDirectory = Path.Combine(workingPath, "Working");
        }


        /// <summary>
        /// Downloads cells from the BASEnc, resuming where it last left off if needed.
        /// </summary>
        /// <param name="downloads">The IEnumerable of Download items to transfer.</param>
        /// <param name="ct">A CancellationToken so the downloads can be aborted.</param>
        public async Task GetAsync(IEnumerable<DownloadItem> downloads, CancellationToken ct, IProgress<DownloadCellsProgress> progress)
        {
            ct.ThrowIfCancellationRequested();
            // The list is only counted by the progress context; the original sequence is
            // enumerated again by DoGet, so it must yield the same items twice.
            var n = downloads.ToList();
            _getAsyncProgressContext = new ProgressContext(n, progress);
            await DoGet(downloads, ct, _getAsyncProgressContext);
        }

        /// <summary>
        /// Reuses the context from the last GetAsync so totals and counts carry on; calling this
        /// before any GetAsync passes a null context, which fails inside the pipeline.
        /// </summary>
        public async Task ResumeGetAsync(IEnumerable<DownloadItem> downloads, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();
            await DoGet(downloads, ct, _getAsyncProgressContext);
        }

        private async Task DoGet(IEnumerable<DownloadItem> downloads, CancellationToken ct, ProgressContext pc)
        {

            //We must perform downloads asynchronously, potentially interleaving them
            //and also whilst this is happening install downloaded packages sequentially
            //to our local (offline) representation.

            //There are effectively three dataflow-blocks: a source/buffer to take
            //request to download and inject them into the pipeline
            //a block to perform the downloading (and that has a degree of asynchronicity)
            //and an action to install the downloaded package sequentially.
            //The number of degree of parallelism in the download block can be tailored through
            //MaxNumberOfParallelDownloads - defaulting to 10, which is about where the BASEnc
            //should stop complaining.
            //The number in the next block is the MaxNumberOfParallelInstallations - depending on the basis
            //of the implementation of IInstaller, this may consume lots of CPU or IO and so it may
            //be useful to restrict the number of parallel installs so that users of the API don't
            //end up with an unresponsive machine.

            var originBlock = new BufferBlock<DownloadItem>(new DataflowBlockOptions { CancellationToken = ct });
            // Every block shares the token, so cancelling faults or cancels the whole chain rather
            // than leaving items stranded between blocks.
            var transformBlock = new TransformBlock<DownloadItem, IDownloadedPackage>(async item => await DownloadOne(item, ct, pc), new ExecutionDataflowBlockOptions { MaxDegreeOfParallelism = _maxNumberOfParallelDownloads, CancellationToken = ct });
            var endBlock = new ActionBlock<IDownloadedPackage>(async item => await InstallOne(item, ct, pc), new ExecutionDataflowBlockOptions { MaxDegreeOfParallelism = _maxNumberOfParallelInstallations, CancellationToken = ct });

            // Completion must flow from the buffer through to the last block, or awaiting
            // endBlock.Completion would never finish.
            originBlock.LinkTo(transformBlock, new DataflowLinkOptions { PropagateCompletion = true });
            transformBlock.LinkTo(endBlock, new DataflowLinkOptions { PropagateCompletion = true });

            foreach (var download in downloads)
            {
                // SendAsync returns false once the pipeline has stopped accepting items, for
                // example after a block has faulted.
                if (await originBlock.SendAsync(download, ct).ConfigureAwait(false) == false)
                {
                    if (await _client.CheckStatus() == ClientStatus.OK)
                    {
                        //we're here because we finished downloading stuff but then we couldn't fit it into our transformation buffer
                        //but the BASEnc has no more stuff available, so it's complete.
                        break;
                    }
                }
            }
            // Without completing the source, the linked blocks never finish and the await below
            // would hang.
            originBlock.Complete();
            // Awaiting a faulted or cancelled completion already throws, so the check below is
            // reached only in rare cases.
            await endBlock.Completion;
            if (endBlock.Completion.IsFaulted)
            {
                if (endBlock.Completion.Exception != null)
                {
                    throw endBlock.Completion.Exception;
                }
                throw new InvalidOperationException(); //never heard of it
            }
        }

        private async Task<IDownloadedPackage> DownloadOne(DownloadItem download, CancellationToken ct, ProgressContext pc)
        {
            Extensions.DebugLog("Downloading : {0}", download);
            try
            {
                // The request progress handler feeds byte counts into the shared context while
                // this file transfers.
                var dfp = await _client.DownloadAsync(download, _workingDirectory, ct, pc.RequestProgressHandler).ConfigureAwait(false);
                pc.DownloadComplete(download);
                Extensions.DebugLog("Downloaded : {0}", download);
                return dfp;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Failures are tagged with their item only when the backend reports itself
                // available; otherwise the original exception propagates.
                if ((await _client.CheckStatus()) == ClientStatus.OK)
                {
                    throw new DownloadException(download, "Error while downloading", e);
                }
                throw;
            }
        }

        /// <summary>
        /// Extracts a downloaded package into its own directory and installs it. Cancellation is
        /// checked only between steps, so an extraction or installation already begun runs to the
        /// end.
        /// </summary>
        private async Task InstallOne(IDownloadedPackage downloadedPackage, CancellationToken ct, ProgressContext pc)
        {
            Extensions.DebugLog("Installing : {0}", downloadedPackage.Download);
            // The unique name per item keeps parallel installations from extracting into the same
            // directory.
            var dir = Path.Combine(_workingDirectory, downloadedPackage.Download.GetUniqueDirName());
            Directory.CreateDirectory(dir);
            ct.ThrowIfCancellationRequested();
            var package = Extractor.Extract(downloadedPackage, dir);
            ct.ThrowIfCancellationRequested();
            _installer.Install(package);
            if (package.DisposeAfterInstallation)
            {
                package.Dispose();
            }
            Extensions.DebugLog("Installed : {0}", downloadedPackage.Download);
            // Progress is counted before the package is completed and disposed, so a failure in
            // those last two calls still leaves the cell counted as installed.
            pc.InstallComplete(downloadedPackage.Download);
            downloadedPackage.Complete();
            downloadedPackage.Dispose();
        }

        /// <summary>
        /// Internal class to pass object reference to the progress handler without
        /// allOcating for each attempted download (potentially lots!)
        /// </summary>
        internal class ProgressContext
        {
            private readonly IProgress<DownloadCellsProgress> _output;

            private readonly int _nTotalCells; //constant
            private long _nTotalBytes; //updated periodicALLy
            private readonly DateTime _dtStart;
            private int _nCellsDownloaded;
            private long _nBytesDownloaded; //exact value
            private int _nCellsInstalled;
            private int _nBaseCellsInstalled;
            private int _nUpdateCellsInstalled;
            private long _nBytesPerSecond; //average
            private DateTime _lastReported;

            /// <summary>
            /// Counts and sizes are fixed from the list at creation; the first report is forced so
            /// observers get the totals at once.
            /// </summary>
            public ProgressContext(IEnumerable<DownloadItem> toDownload, IProgress<DownloadCellsProgress> progress)
            {
                var downloadItems = toDownload.ToList();
                _nTotalCells = downloadItems.Count;
                _nTotalBytes = downloadItems.TotalBytesSize();
                _dtStart = DateTime.UtcNow;
                _lastReported = DateTime.MinValue;
                _output = progress;
                MakeHandlers();
                Report(true);
            }

            private long GetCurrentSpeed()
            {
                var timeNow = DateTime.UtcNow;
                // Speed is the overall mean since start, not the rate over the last interval.
                var seconds = (timeNow - _dtStart).TotalSeconds;
                //there's a bug for the first few seconds
                seconds = Math.Max(seconds, 0);
                if (seconds == 0)
                {
                    return 0;
                }
                return (long)((long)_nBytesDownloaded / seconds);
            }

            private void UpdateAverageSpeed()
            {
                var currentSpeed = GetCurrentSpeed();
                // The first nonzero measurement is taken as-is so the smoothed value does not
                // climb slowly up from zero.
                if (_nBytesPerSecond == 0)
                {
                    _nBytesPerSecond = currentSpeed;
                    return;
                }
                //weight previous speed at 0.95
                _nBytesPerSecond = (long)(_nBytesPerSecond * 0.95 + currentSpeed * 0.05);
            }

            internal IProgress<RequestProgress> RequestProgressHandler;
            private void MakeHandlers()
            {
                // Progress<T> posts callbacks to the synchronization context captured here, or to
                // the thread pool if there is none, so reports can arrive on other threads.
                RequestProgressHandler = new Progress<RequestProgress>(ReceiveRequestProgress);
            }

            internal void ReceiveRequestProgress(RequestProgress rp)
            {
                // A report with no new bytes takes its BytesDone off the estimated total instead
                // of adding to the downloaded count.
                if (rp.BytesReadSinceLast == 0)
                {
                    Interlocked.Add(ref _nTotalBytes, -(rp.BytesDone));
                }
                else
                {
                    Interlocked.Add(ref _nBytesDownloaded, rp.BytesReadSinceLast);
                }
                Report();
            }

            internal void DownloadComplete(DownloadItem download)
            {
                Interlocked.Increment(ref _nCellsDownloaded);
                Report();
            }

            /// <summary>
            /// Unforced reports are throttled to at most one per second. The timestamp and speed
            /// fields are written without locks, so reports racing from several threads may both
            /// pass the check.
            /// </summary>
            private void Report(bool force = false)
            {
                if (_output != null)
                {
                    if (force || (DateTime.UtcNow - _lastReported).TotalSeconds > 1)
                    {
                        _lastReported = DateTime.UtcNow;
                        UpdateAverageSpeed();
                        var dcp = new DownloadCellsProgress()
                        {
                            TotalCells = _nTotalCells,
                            TotalBytes = _nTotalBytes,
                            CellsDownloaded = _nCellsDownloaded,
                            BytesDownloaded = _nBytesDownloaded,
                            CellsInstalled = _nCellsInstalled,
                            BaseCellsInstalled = _nBaseCellsInstalled,
                            UpdateCellsInstalled = _nUpdateCellsInstalled,
                            BytesDownloadedPerSecond = _nBytesPerSecond
                        };
                        _output.Report(dcp);
                    }
                }
            }

            internal void InstallComplete(DownloadItem download)
            {
                Interlocked.Increment(ref _nCellsInstalled);
                if (download.Version.IsBase)
                {
                    Interlocked.Increment(ref _nBaseCellsInstalled);
                }
                else
                {
                    Interlocked.Increment(ref _nUpdateCellsInstalled);
                }
                // Every installation forces a report so the installed counts are never held back
                // by throttling.
                Report(true);
            }
        }
    }
}
