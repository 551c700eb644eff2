/*
 * Issues requests to the remote service through one IUcsChannel and turns the responses into
 * results: status values, provider lists, catalogue and notice files on disk, and downloaded item
 * packages. Each operation builds a request with ServerMethods, runs it on the channel and then
 * branches on the HTTP status code. Catalogue, permit and supplement updates create a fresh
 * updater per call and pass this client to it, and that updater sends its own requests through the
 * internal Channel property. Single item downloads can resume from a partly written working file
 * and check it against an MD5 value taken from a preliminary request. Batch downloads read one zip
 * response and split it into a stream package for each item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;
using System.Threading.Tasks;
using System.IO.Compression;
using System.Net.Http;
using Zalvedor.Nautical.Ucsx.Client;
using Zalvedor.Nautical.Ucsx.Download;
using Zalvedor.Nautical.Ucsx.Model;
using Zalvedor.Nautical.Ucsx.Permit;
using Zalvedor.Nautical.Ucsx.Security;
using Zalvedor.Nautical.Ucsx.Store;
using Zalvedor.Nautical.Ucsx.Supplements;
using Zalvedor.Nautical.Ucsx.CellCatalogue;

namespace Zalvedor.Nautical.Ucsx
{
    public class UcsClient
    {
        /// <summary>
        /// Set only in the constructors and shared by every operation on this client, including the
        /// updaters it creates.
        /// </summary>
        private IUcsChannel _channel;

        /// <summary>
        /// Internal so that updaters in this assembly can send requests over the same channel.
        /// </summary>
        internal IUcsChannel Channel => _channel;

        /// <summary>
        /// Static and forwarded to ServerMethods, so a change here affects requests built by every
        /// client in the process.
        /// </summary>
        public static Boolean DisableBlobCDN {
            get => ServerMethods.DisableBlobCDN;
            set => ServerMethods.DisableBlobCDN = value;
        }

        public UcsClient(String endpointAddress, IHttpClientFactory httpClientFactory, TokenProvider tokenProvider) : this(new UcsHttpsChannel(endpointAddress, httpClientFactory, tokenProvider))
        {
        }

        public UcsClient(IUcsChannel channel) {
            _channel = channel;
        }

        /// <summary>
        /// EnsureSuccess is not called, so error statuses are turned into a status value: 204 gives
        /// OK, 504 gives NoConnection, and every other code, a 200 included, gives
        /// ConnectionInterrupted.
        /// </summary>
        public async Task<ClientStatus> CheckStatus() {
            using (IUcsResponse resp = await _channel.ExecuteAsync(ServerMethods.Hello(), CancellationToken.None))
            {
                if (resp.StatusCode == HttpStatusCode.NoContent) {
                    return ClientStatus.OK;
                } else if (resp.StatusCode == HttpStatusCode.GatewayTimeout) {
                    return ClientStatus.NoConnection;
                } else
                {
                    return ClientStatus.ConnectionInterrupted;
                }
            }
        }

        public async Task<List<IProvider>> GetAvailableProviders() {
            using (IUcsResponse resp = await _channel.ExecuteAsync(ServerMethods.ProviderList(), CancellationToken.None))
            {
                resp.EnsureSuccess();
                // The body is unzipped before parsing, and every Provider element at any depth of
                // the document becomes one provider.
                XDocument doc = XDocument.Load(await resp.GetUnzippedBody());

                return doc.Descendants("Provider").Select(Provider.ReadProviderElement).ToList();
            }
        }

        public async Task<Boolean> UpdateCatalogueAsync(Guid provider, CatalogueStore store) {
            var updater = new CatalogueUpdater(this);
            return await updater.UpdateCatalogueAsync(store, provider);
        }

        public async Task<DateTime> GetNewestCatalogueUpdateDate(Guid provider) {
            return await GetNewestCatalogueUpdateDate(provider, null);
        }

        /// <summary>
        /// The result is the later of since and the server's Last-Modified; for example, with since
        /// T and Last-Modified T+2h the result is T+2h, and with Last-Modified T−1h it is T.
        /// </summary>
        public async Task<DateTime> GetNewestCatalogueUpdateDate(Guid provider, DateTime? since) {
            IUcsResponse resp = await _channel.ExecuteAsync(ServerMethods.CatalogCheck(provider, since), CancellationToken.None);
            resp.EnsureSuccess();

            // On 304 the caller's date is returned unchanged; if since is null, since.Value throws
            // InvalidOperationException.
            if (resp.StatusCode == HttpStatusCode.NotModified) {
                return since.Value;
            }

            if (since.HasValue) {
                return resp.LastModified.Value > since.Value ? resp.LastModified.Value : since.Value;
            } else {
                return resp.LastModified.Value;
            }
        }

        public async Task<Boolean> UpdatePermits(Guid provider, PermitStore store) {
            var updater = new PermitUpdater(this);
            return await updater.UpdatePermitsAsync(store, provider);
        }

        public async Task<Boolean> UpdateSupplements(SupplementsStore store, String supplementName) {
            var updater = new SupplementsUpdater(this);
            return await updater.UpdateSupplementsAsync(store, supplementName);
        }

        public async Task<CatalogueDownloadResult> DownloadCatalogueDiffAsync(Guid provider, DateTime haveDate, String outputDirectoryPath) {
            using (IUcsResponse resp = await Channel.ExecuteAsync(ServerMethods.CatalogGet(provider, haveDate), CancellationToken.None))
            {
                resp.EnsureSuccess();
                // A 304 means nothing is newer than haveDate, and it is reported as a failure
                // result with no file written.
                if (resp.StatusCode == HttpStatusCode.NotModified)
                {
                    return CatalogueDownloadResult.Failure;
                }

                String fullOutputPath = await SaveDownloadedCatalogueToDisk(resp, outputDirectoryPath);

                CatalogueDownloadResult result = new CatalogueDownloadResult() {
                    Success = true,
                    DownloadPath = fullOutputPath,
                };

                return result;
            }
        }

        public async Task<CatalogueDownloadResult> DownloadCatalogueAsync(Guid provider, String weekNumber, String outputDirectoryPath) {
            using (IUcsResponse resp = await Channel.ExecuteAsync(ServerMethods.CatalogGetByWeek(provider, weekNumber), CancellationToken.None))
            {
                resp.EnsureSuccess();
                // For a download by week, a 204 is the status that means there is no catalogue to
                // return.
                if (resp.StatusCode == HttpStatusCode.NoContent)
                {
                    return CatalogueDownloadResult.Failure;
                }

                String fullOutputPath = await SaveDownloadedCatalogueToDisk(resp, outputDirectoryPath);

                CatalogueDownloadResult result = new CatalogueDownloadResult() {
                    Success = true,
                    DownloadPath = fullOutputPath,
                };

                return result;
            }
        }

        public async Task<CatalogueDownloadResult> DownloadAenpCatalogueAsync(String outputDirectoryPath, String currentlyHeldWeek = "") {
            // Apart from EnsureSuccess no status is checked, so any successful response is written
            // to disk as a catalogue.
            using (IUcsResponse resp = await Channel.ExecuteAsync(ServerMethods.AENPCatalogueGet(currentlyHeldWeek), CancellationToken.None))
            {
                resp.EnsureSuccess();

                String fullOutputPath = await SaveDownloadedCatalogueToDisk(resp, outputDirectoryPath);

                CatalogueDownloadResult result = new CatalogueDownloadResult()
                {
                    Success = true,
                    DownloadPath = fullOutputPath,
                };

                return result;
            }
        }

        public async Task<Boolean> DownloadLatestNavAreaWarningFileAsync(String outputFilePath, DateTime? lastUpdatedDateTime = null) {
            using (IUcsResponse resp = await Channel.ExecuteAsync(ServerMethods.NavAreaWarningsGet(lastUpdatedDateTime), CancellationToken.None))
            {
                resp.EnsureSuccess();
                // A 304 returns false and leaves any existing file at outputFilePath untouched.
                if (resp.StatusCode == HttpStatusCode.NotModified)
                {
                    return false;
                }

                using (var remote = await resp.GetBody())
                {
                    // File.Create truncates an existing file, so the previous copy is replaced by
                    // the new body.
                    using (Stream local = File.Create(outputFilePath))
                    {
                        remote.CopyTo(local);
                    }
                }
                return true;
            }
        }

        public async Task<Boolean> DownloadLatestPaperChartCatalogueAsync(String outputFilePath, DateTime? lastUpdatedDateTime = null) {
            using (IUcsResponse resp = await Channel.ExecuteAsync(ServerMethods.PaperChartsCatalogGet(lastUpdatedDateTime), CancellationToken.None))
            {
                resp.EnsureSuccess();
                // Same flow as the warning file: 304 returns false, otherwise the body replaces
                // the file at outputFilePath.
                if (resp.StatusCode == HttpStatusCode.NotModified)
                {
                    return false;
                }

                using (var remote = await resp.GetBody())
                {
                    using (Stream local = File.Create(outputFilePath))
                    {
                        remote.CopyTo(local);
                    }
                }
                return true;
            }
        }

        public async Task<Boolean> DownloadLatestAenpChapterFileAsync(String outputFilePath, DateTime? lastUpdatedDateTime = null) {
            using (IUcsResponse resp = await Channel.ExecuteAsync(ServerMethods.AENPChapterGet(lastUpdatedDateTime), CancellationToken.None))
            {
                resp.EnsureSuccess();
                // Same flow again: 304 returns false and the file is left as it was, otherwise the
                // body overwrites it.
                if (resp.StatusCode == HttpStatusCode.NotModified)
                {
                    return false;
                }

                using (var remote = await resp.GetBody())
                {
                    using (Stream local = File.Create(outputFilePath))
                    {
                        remote.CopyTo(local);
                    }
                }
                return true;
            }
        }

        private async Task<String> SaveDownloadedCatalogueToDisk(IUcsResponse response, String outputPath) {
            // CreateDirectory does nothing if the folder already exists, so repeated downloads
            // into one folder work.
            Directory.CreateDirectory(outputPath);

            String fileName;

            if (response is UcsHttpResponse httpResponse)
            {
                // The file name is the last segment of the request URI path, for example
                // "/files/abc.zip" gives "abc.zip"; responses of other types fall back to
                // "catalogue.zip".
                fileName = Path.GetFileName(httpResponse.Response.RequestMessage.RequestUri.LocalPath);
            }
            else
            {
                fileName = "catalogue.zip";
            }
            String fullOutputPath = Path.Combine(outputPath, fileName);
            using (var remote = await response.GetBody()) {
                // An existing file with the same name is overwritten.
                using (var local = File.Create(fullOutputPath)) {
                    remote.CopyTo(local);
                }
            }
            return fullOutputPath;
        }        

        /// <summary>
        /// Downloads a whole item into a stream package; cancellation is checked before the request
        /// and again after the body has been read.
        /// </summary>
        internal async Task<DownloadedStreamPackage> DownloadAsync(DownloadItem download, CancellationToken ct, IProgress<RequestProgress> requestProgress) {
            Extensions.DebugLog("{1}: starting download of {0}", download, DateTime.UtcNow);
            ct.ThrowIfCancellationRequested();

            using (IUcsResponse resp = await Channel.ExecuteAsync(ServerMethods.DataDownload(download, null), ct).ConfigureAwait(false))
            {
                resp.EnsureSuccess();

                // The body is read here, with progress reported, before GetBody is used to build
                // the package.
                await resp.ReadResponseAsync(ct, requestProgress).ConfigureAwait(false);

                ct.ThrowIfCancellationRequested();

                Extensions.DebugLog("{1}: completed download of {0}", download, DateTime.UtcNow);
                var package = new DownloadedStreamPackage(download, await resp.GetBody());
                return package;
            }
        }

        /// <summary>
        /// Resumes from a working file named after the item: with BytesSize 1000, an existing file
        /// of 400 bytes is continued from offset 400, one of 1200 bytes is deleted and fetched
        /// again from 0, and one of exactly 1000 bytes needs no data request.
        /// </summary>
        internal async Task<DownloadedFilePackage> DownloadAsync(DownloadItem download, String workingDir, CancellationToken ct, IProgress<RequestProgress> requestProgress) {
            Extensions.DebugLog("{1}: starting download of {0}", download, DateTime.UtcNow);
            ct.ThrowIfCancellationRequested();

            long fileLength = 0;
            String workingFileName = Path.Combine(workingDir, download.FileName);
            FileInfo workingFile = new FileInfo(workingFileName);
            if (workingFile.Exists) {
                fileLength = workingFile.Length;
            }

            if (fileLength > download.BytesSize)
            {
                //Damaged file
                workingFile.Delete();
                fileLength = 0;
            }

            String expectedMd5;

            // The preliminary request supplies the expected hash; the Digest MD5 value is
            // preferred and Content-MD5 is used when it is empty.
            using (IUcsResponse headResp = await Channel.ExecuteAsync(ServerMethods.DataDownloadCheck(download), ct).ConfigureAwait(false)) {
                headResp.EnsureSuccess();
                expectedMd5 = headResp.DigestMd5;

                if (string.IsNullOrEmpty(expectedMd5)) {
                    expectedMd5 = headResp.ContentMd5;
                }
            }

            if (fileLength != download.BytesSize) {
                UcsRequest downloader = ServerMethods.DataDownload(download, fileLength);

                using (IUcsResponse getResp = await Channel.ExecuteAsync(downloader, ct).ConfigureAwait(false)) {
                    getResp.EnsureSuccess();

                    ct.ThrowIfCancellationRequested();

                    if (fileLength < download.BytesSize) {
                        Directory.CreateDirectory(workingDir);

                        using (var fs = File.OpenWrite(workingFileName)) {
                            await getResp.ReadResponseToStreamAsync(fs, ct, requestProgress).ConfigureAwait(false);
                        }
                    }
                }
            } else {
                // When the file is already complete, progress is still reported once as fully
                // done, so listeners see the item finish.
                requestProgress.Report(new RequestProgress(fileLength, fileLength, fileLength));
            }

            var package = new DownloadedFilePackage(download, workingFileName);

            String md5 = package.Md5;

            // A file is checked only when the server gave a hash; with neither value present it is
            // returned unverified.
            if (!string.IsNullOrEmpty(expectedMd5)) {
                if (md5 != expectedMd5) {
                    package.Complete();
                    // On a mismatch Complete is called on the package before the exception is
                    // thrown, and the working file is not deleted here.
                    throw new Exception(String.Format("Hashes do not match. '{0}', expected: {1}, actual {2}", workingFileName, expectedMd5, md5));
                }

                Extensions.DebugLog("{1}: completed download of {0}", download, DateTime.UtcNow);
            }
            return package;
        }

        /// <summary>
        /// Fetches all items in one request whose response body is a zip archive, then passes each
        /// item to packageAction in turn.
        /// </summary>
        internal async Task DownloadMany(IEnumerable<DownloadItem> downloads, CancellationToken ct, Action<DownloadedStreamPackage> packageAction, IProgress<RequestProgress> requestProgress) {
            Extensions.DebugLog("{1}: starting batch download of {0}", String.Join(", ", downloads), DateTime.UtcNow);
            ct.ThrowIfCancellationRequested();

            using (IUcsResponse resp = await Channel.ExecuteAsync(ServerMethods.DownloadMany(downloads), ct).ConfigureAwait(false)) {
                resp.EnsureSuccess();
                await resp.ReadResponseAsync(ct, requestProgress).ConfigureAwait(false);

                ct.ThrowIfCancellationRequested();

                Stream zipStream = await resp.GetBody();
                using (var zs = new ZipArchive(zipStream)) {
                    // Entries are paired with downloads by position, so the nth entry is treated
                    // as the nth item, and unpaired extras on either side are ignored.
                    foreach (var ze in zs.Entries.Zip(downloads, Tuple.Create)) {
                        // Each entry is copied to its own memory stream so that the package stays
                        // readable after the archive is disposed.
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = ze.Item1.Open()) {
                            await s.CopyToAsync(ms).ConfigureAwait(false);
                        }
                        // Rewound so packageAction reads the entry from its first byte.
                        ms.Position = 0;
                        var package = new DownloadedStreamPackage(ze.Item2, ms);
                        packageAction(package);
                    }
                }
            }
        }
    }
}   //end namespace Zalvedor.Nautical.Ucsx
