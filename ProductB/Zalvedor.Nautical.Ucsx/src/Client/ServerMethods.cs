/*
 * Builds a UcsRequest for each UCS service call, setting the verb, action path, API version and
 * token rule, and turning the call's arguments into extra path segments. Every builder goes
 * through BuildRequest or BuildPostRequest, which add the blob headers, and most then add a qid
 * query value. PermitsGet and DataDownload can also add byte-range headers through AddRangeHeader,
 * so a partly fetched file resumes. Nothing is sent here: UcsHttpsChannel turns these descriptions
 * into HTTP messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvedor.Nautical.Ucsx.Model;
using Zalvedor.Nautical.Ucsx.Download;

namespace Zalvedor.Nautical.Ucsx.Client
{
    static class ServerMethods
    {
        /// <summary>
        /// When set, requests built afterwards carry x-cs-blob-nocdn: true; requests already built
        /// keep the headers they got.
        /// </summary>
        internal static bool DisableBlobCDN { get; set; }

        internal static UcsRequest Hello() =>
            BuildRequest("GET", "Hello", 0.1m, TokenRequired.No);

        #region Catalogs
        internal static UcsRequest CatalogGet(Guid providerId, DateTime? mostRecent) {
            var req = BuildRequest("GET", "Catalog/Get", 0.2m, TokenRequired.IfPossible, providerId.ToString());
            // A null date sends no If-Modified-Since, so the full catalog is asked for. With a
            // date the server may answer 304 Not Modified, which UcsHttpResponse.Success accepts
            // because it is below 400.
            req.IfModifiedSince = mostRecent;
            // AddQid stores a new GUID as the qid query value. The channel rebuilds the message
            // from this same object on every retry, so all attempts share that qid.
            req.AddQid();
            return req;
        }

        internal static UcsRequest CatalogGetByWeek(Guid providerId, string weekNumber) {
            var req = BuildRequest("GET", "Catalog/GetByWeek", 0.1m, TokenRequired.IfPossible, providerId.ToString(), weekNumber);
            req.AddQid();
            return req;
        }

        internal static UcsRequest CatalogCheck(Guid providerId, DateTime? mostRecent)
        {
            // HEAD on the same path as CatalogGet returns headers only, so a caller can learn from
            // LastModified or a 304 whether the catalog changed without downloading it; the API
            // version here is 0.1, against 0.2 for the GET.
            var req = BuildRequest("HEAD", "Catalog/Get", 0.1m, TokenRequired.IfPossible, providerId.ToString());
            req.IfModifiedSince = mostRecent;
            req.AddQid();
            return req;
        }
        #endregion

        #region Supplements
        internal static UcsRequest CheckSupplement(
           Guid providerId, string supplementName, WeekNumber mostRecent = null)
        {
            return SupplementRequest("HEAD", providerId, supplementName, mostRecent);
        }
        internal static UcsRequest GetSupplement(Guid providerId, string supplementName, WeekNumber mostRecent = null)
        {
            return SupplementRequest("GET", providerId, supplementName, mostRecent);
        }

        /// <summary>
        /// CheckSupplement and GetSupplement differ only in the verb passed here. Without a week
        /// the path ends at the supplement name; with one, the week's string form with its
        /// character at index 4 removed becomes a third segment.
        /// </summary>
        private static UcsRequest SupplementRequest(
           string verb, Guid providerId, string supplementName, WeekNumber mostRecent)
        {
            UcsRequest req;
            if (mostRecent == null) {
                req = BuildRequest(verb, "Catalog/GetSupplement", 0.1m, TokenRequired.IfPossible, providerId.ToString(), supplementName);
            } else {
                req = BuildRequest(verb, "Catalog/GetSupplement", 0.1m, TokenRequired.IfPossible, providerId.ToString(), supplementName, mostRecent.ToString().Remove(4, 1));
            }
            req.AddQid();
            return req;
        }
        #endregion

        #region Permits
        internal static UcsRequest PermitsGetInfo(Guid providerId, DateTime? mostRecent, bool allVesselPermits) {
            // allVesselPermits becomes the literal segment true or false. With TokenRequired.Yes,
            // a token that cannot be fetched fails the request instead of sending it without
            // Authorization.
            var req = BuildRequest("GET", "Permit/GetPermitInfo", 0.2m, TokenRequired.Yes, providerId.ToString(), allVesselPermits ? "true" : "false");
            req.IfModifiedSince = mostRecent;
            req.AddQid();
            return req;
        }

        internal static UcsRequest PermitsCheck(Guid providerId, string userPermit) {
            var req = BuildRequest("HEAD", "Permit/GetPermit", 0.2m, TokenRequired.Yes, providerId.ToString(), userPermit);
            req.AddQid();
            return req;
        }

        internal static UcsRequest PermitsGet(Guid providerId, string userPermit, long? fileLength = null) {
            var req = BuildRequest("GET", "Permit/GetPermit", 0.2m, TokenRequired.Yes, providerId.ToString(), userPermit);
            req.AddQid();
            // Zero or no length fetches the whole file. A positive length is the first byte
            // wanted, so with 1000 bytes already held the request asks for bytes=1000-, and
            // ReadResponseToStreamAsync appends to the end of the held file.
            if (fileLength.HasValue && fileLength.Value > 0) {
                AddRangeHeader(req, fileLength.Value);
            }
            return req;
        }
        #endregion

        #region CA Downloads
        internal static UcsRequest AENPCatalogueGet(string currentlyHeldWeek) {
            var req = BuildRequest("GET", "Aenp/GetCatalogue", 0.2m, TokenRequired.No, currentlyHeldWeek);
            req.AddQid();
            return req;
        }

        internal static UcsRequest NavAreaWarningsGet(DateTime? lastUpdatedDateTime) {
            var req = BuildRequest("GET", "NavAreaWarning/GetLatestNavAreaWarningFile", 0.2m, TokenRequired.Yes);
            req.IfModifiedSince = lastUpdatedDateTime;
            req.AddQid();
            return req;
        }

        internal static UcsRequest PaperChartsCatalogGet(DateTime? lastUpdatedDateTime) {
            var req = BuildRequest("GET", "Catalog/GetPaperChartsCatalog", 0.2m, TokenRequired.No);
            req.IfModifiedSince = lastUpdatedDateTime;
            req.AddQid();
            return req;
        }

        public static UcsRequest AENPChapterGet(DateTime? lastUpdatedDateTime) {
            var req = BuildRequest("GET", "Aenp/GetLatestAenpChapterFile", 0.2m, TokenRequired.Yes);
            req.IfModifiedSince = lastUpdatedDateTime;
            req.AddQid();
            return req;
        }

        internal static UcsRequest AENPPermitsGet(DateTime? mostRecent, string userPermit) {
            var req = BuildRequest("GET", "Aenp/GetPermits", 0.2m, TokenRequired.Yes, userPermit);
            req.IfModifiedSince = mostRecent;
            req.AddQid();
            return req;
        }

        internal static UcsRequest ADPPermitsGet(DateTime? mostRecent, string userPermit) {
            var req = BuildRequest("GET", "Adp/GetPermits", 0.2m, TokenRequired.Yes, userPermit);
            req.IfModifiedSince = mostRecent;
            req.AddQid();
            return req;
        }
        #endregion

        #region Downloads

        internal static UcsRequest DataDownload(DownloadItem downloadItem, long? fileLength = null) {
            // Segments in order are provider, cell name, edition, update, 1 for a base version or
            // 0 otherwise, and format, e.g.
            // Data/Download/{provider}/{cell}/{edition}/{update}/1/{format}. Unlike the catalog
            // and permit calls, no qid is added.
            var req = BuildRequest("GET", "Data/Download", 0.1m, TokenRequired.Yes,
                downloadItem.Provider.ToString(),
                downloadItem.CellName,
                downloadItem.VersionNumber.EditionNo,
                downloadItem.VersionNumber.UpdateNo,
                downloadItem.Version.IsBase ? 1 : 0,
                downloadItem.Format);

            if (fileLength.HasValue && fileLength.Value > 0) {
                AddRangeHeader(req, fileLength.Value);
            }
            return req;
        }

        internal static UcsRequest DataDownloadCheck(DownloadItem downloadItem) {
            // Same path as DataDownload but HEAD and never a Range header, so callers get headers
            // such as Length without the body.
            return BuildRequest("HEAD", "Data/Download", 0.1m, TokenRequired.Yes,
                downloadItem.Provider.ToString(),
                downloadItem.CellName,
                downloadItem.VersionNumber.EditionNo,
                downloadItem.VersionNumber.UpdateNo,
                downloadItem.Version.IsBase ? 1 : 0,
                downloadItem.Format);
        }

        /// <summary>
        /// One POST covers many items. The body holds one CSV line per item
        /// (cell,edition,update,1-or-0,format), and the first item's provider is the only path
        /// segment, so providers of later items are not sent. An empty sequence makes First throw
        /// InvalidOperationException.
        /// </summary>
        internal static UcsRequest DownloadMany(IEnumerable<DownloadItem> downloadItems) {

            var items = downloadItems.ToList();
            var prov = downloadItems.First().Provider;
            var csv = new System.Text.StringBuilder();
            foreach (var item in items) {
                var line = string.Join(",",
                    item.CellName,
                    item.VersionNumber.EditionNo,
                    item.VersionNumber.UpdateNo,
                    item.Version.IsBase ? 1 : 0,
                    item.Format);
                csv.AppendLine(line);
            }
            return BuildPostRequest("Data/DownloadMany", 0.2m, TokenRequired.Yes, csv.ToString(), new object[] { prov });
        }
        #endregion

        internal static UcsRequest ProviderList() =>
            BuildRequest("GET", "Provider/List", 0.1m, TokenRequired.Yes);

        #region Other methods

        /// <summary>
        /// Trim('/') lets callers write the path with or without slashes at either end, since the
        /// channel adds its own separators. Each parameter is converted with ToString here, so a
        /// null one throws NullReferenceException before anything is sent; the channel joins the
        /// results with '/'.
        /// </summary>
        private static UcsRequest BuildRequest(string method, string controllerPath, decimal apiVersion, TokenRequired useToken, params object[] parameters) {
            controllerPath = controllerPath.Trim('/');
            var ret = new UcsRequest {
                ActionPath = controllerPath,
                Parameters = parameters.Select(o => o.ToString()).ToArray(),
                Method = method,
                ApiVersion = apiVersion,
                UseToken = useToken
            };
            ret.Headers.Add("x-cs-blob-mode", "direct");
            if (DisableBlobCDN) ret.Headers.Add("x-cs-blob-nocdn", "true");
            return ret;
        }

        private static UcsRequest BuildPostRequest(string controllerPath, decimal apiVersion, TokenRequired useToken, object postData, params object[] parameters) {
            controllerPath = controllerPath.Trim('/');
            var ret = new UcsRequest {
                ActionPath = controllerPath,
                Parameters = parameters.Select(o => o.ToString()).ToArray(),
                Method = "POST",
                PostData = postData,
                ApiVersion = apiVersion,
                UseToken = useToken
            };
            ret.Headers.Add("x-cs-blob-mode", "direct");
            if (DisableBlobCDN) ret.Headers.Add("x-cs-blob-nocdn", "true");
            return ret;
        }

        /// <summary>
        /// Puts the same value in Range and x-ms-range. With only a start it is open-ended, e.g.
        /// 1000 gives bytes=1000-, and an end of 4999 would give bytes=1000-4999. Headers is a
        /// Dictionary, so a second call on one request throws ArgumentException.
        /// </summary>
        private static void AddRangeHeader(UcsRequest req, long startByte, long? endByte = null) {
            var rangeValue = $"bytes={startByte}-";
            if (endByte.HasValue) {
                rangeValue += endByte.ToString();
            }
            req.Headers.Add("Range", rangeValue);
            req.Headers.Add("x-ms-range", rangeValue);
            // x-ms-range and x-ms-version headers are needed because we can't otherwise handle ranges on blobs using our standard http client.
            req.Headers.Add("x-ms-version", "2011-08-18");
        }
        #endregion
    }
}
