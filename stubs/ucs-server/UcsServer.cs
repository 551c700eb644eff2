// Stand-in for the chart service (UCS) that Zalvedor.Nautical.Ucsx calls. It listens on
// 127.0.0.1 at the host root and answers the client's endpoints from the files of a data folder and
// from the request (If-Modified-Since, Range, week numbers, DownloadMany order, the token):
//
//   tokens.txt                                   tokens accepted in "Authorization: UCS-token <t>", one a line
//   providers.xml                                Provider/List
//   catalogues/<provider>/*.xml                  full catalogues and XDT patches (root attribute FromDate);
//                                                each one's date is its Update/To
//   catalogues/<provider>/weeks/<week>.zip       Catalog/GetByWeek
//   supplements/<provider>/<name>/<yyyyww>       Catalog/GetSupplement, the newest week wins
//   permits/<provider>/<userPermit>.txt          Permit/GetPermitInfo and Permit/GetPermit (PERMIT.TXT)
//   data/<provider>/<cell>/<edition>/<update>/<format>.zip    Data/Download and Data/DownloadMany
//   files/<action path>                          any other GET (AENP catalogue, navarea warnings, ...)
//
// A file may have a "<file>.md5" beside it (hex), which is then sent as its stored digest instead of
// the digest of its content, as a blob store sends the MD5 it keeps for a blob.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using StandInHost;

namespace UcsServerStandIn
{
    /// <summary>
    /// Answers each request that LocalHttpHost hands to Handle. Handle records the method, path and
    /// any Range header, splits the path into unescaped segments and passes them to Answer. Answer
    /// checks the token, then maps the action to files under the data folder. Every body goes out
    /// through Send, which serves byte ranges and leaves the body off for HEAD; file bodies pass
    /// through SendFile first to get a Digest header. Any exception, including one from a path with
    /// too few segments, becomes a 500 whose body is the exception message. The response is closed
    /// whether or not the request succeeds.
    /// </summary>
    public sealed class UcsServer : LocalHttpHost
    {
        private readonly string _root;

        public UcsServer(string dataFolder, int port = 0) : base(port)
        {
            _root = Path.GetFullPath(dataFolder);
        }

        protected override void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            var resp = ctx.Response;
            try
            {
                var range = req.Headers["Range"];
                Record(req.HttpMethod + " " + req.Url.AbsolutePath + (range != null ? " Range=" + range : ""));
                var path = req.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                Answer(req, resp, path);
            }
            catch (Exception e)
            {
                resp.StatusCode = 500;
                Send(req, resp, Encoding.UTF8.GetBytes(e.Message), "text/plain");
            }
            finally
            {
                resp.Close();
            }
        }

        private void Answer(HttpListenerRequest req, HttpListenerResponse resp, string[] p)
        {
            var action = p.Length >= 2 ? p[0] + "/" + p[1] : p[0];
            if (action.Equals("Hello", StringComparison.OrdinalIgnoreCase))
            {
                resp.StatusCode = 204;
                return;
            }

            // Catalogues, weekly catalogues, supplements, the AENP catalogue and the paper chart
            // catalogue are open; a token sent with them is still checked.
            var open = action.StartsWith("Catalog/", StringComparison.OrdinalIgnoreCase)
                       || action.Equals("Aenp/GetCatalogue", StringComparison.OrdinalIgnoreCase);
            if (!TokenAccepted(req, !open))
            {
                resp.StatusCode = 401;
                return;
            }

            switch (action.ToLowerInvariant())
            {
                case "provider/list":
                    SendFile(req, resp, Path.Combine(_root, "providers.xml"), "application/xml");
                    return;
                case "catalog/get":
                    Catalogue(req, resp, p[2]);
                    return;
                case "catalog/getbyweek":
                    var week = Path.Combine(_root, "catalogues", p[2], "weeks", p[3] + ".zip");
                    if (!File.Exists(week))
                    {
                        resp.StatusCode = 204;
                        return;
                    }
                    SendFile(req, resp, week, "application/zip");
                    return;
                case "catalog/getsupplement":
                    Supplement(req, resp, p[2], p[3], p.Length > 4 ? p[4] : null);
                    return;
                case "permit/getpermitinfo":
                    PermitInfo(req, resp, p[2]);
                    return;
                case "permit/getpermit":
                    SendFile(req, resp, Path.Combine(_root, "permits", p[2], p[3] + ".txt"), "text/plain");
                    return;
                case "data/download":
                    SendFile(req, resp, CellFile(p[2], p[3], p[4], p[5], p[7]), "application/zip");
                    return;
                case "data/downloadmany":
                    DownloadMany(req, resp, p[2]);
                    return;
                default:
                    var file = Path.Combine(new[] { _root, "files" }.Concat(p).ToArray());
                    var since = IfModifiedSince(req);
                    if (File.Exists(file) && since.HasValue && since.Value >= Seconds(File.GetLastWriteTimeUtc(file)))
                    {
                        resp.StatusCode = 304;
                        return;
                    }
                    SendFile(req, resp, file, "application/octet-stream", File.Exists(file) ? Seconds(File.GetLastWriteTimeUtc(file)) : null);
                    return;
            }
        }

        private bool TokenAccepted(HttpListenerRequest req, bool required)
        {
            var auth = req.Headers["Authorization"];
            if (auth == null)
            {
                return !required;
            }
            const string scheme = "UCS-token ";
            var tokens = Path.Combine(_root, "tokens.txt");
            return auth.StartsWith(scheme, StringComparison.Ordinal) && File.Exists(tokens)
                   && File.ReadAllLines(tokens).Select(l => l.Trim()).Contains(auth.Substring(scheme.Length));
        }

        /// <summary>
        /// No If-Modified-Since: the newest full catalogue. A date at or after the newest
        /// catalogue date: 304. Otherwise the patch that starts from that date, or else the newest
        /// full catalogue. HEAD gives the newest date as Last-Modified.
        /// </summary>
        private void Catalogue(HttpListenerRequest req, HttpListenerResponse resp, string provider)
        {
            var folder = Path.Combine(_root, "catalogues", provider);
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml").Select(CatalogueFile.Read).ToList() : new List<CatalogueFile>();
            if (!files.Any())
            {
                resp.StatusCode = 404;
                return;
            }
            var newest = files.Max(f => f.To);
            var since = IfModifiedSince(req);
            if (since.HasValue && since.Value >= newest)
            {
                resp.StatusCode = 304;
                return;
            }
            if (req.HttpMethod == "HEAD")
            {
                resp.Headers.Add("Last-Modified", newest.ToString("R", CultureInfo.InvariantCulture));
                return;
            }
            var answer = files.Where(f => since.HasValue && f.From == since.Value).OrderBy(f => f.To).LastOrDefault()
                         ?? files.Where(f => f.From == null).OrderBy(f => f.To).LastOrDefault();
            if (answer == null)
            {
                resp.StatusCode = 404;
                return;
            }
            SendFile(req, resp, answer.Path, "application/xml", answer.To);
        }

        private sealed class CatalogueFile
        {
            public string Path;
            public DateTime To;
            public DateTime? From;

            public static CatalogueFile Read(string path)
            {
                var root = XDocument.Load(path).Root;
                var from = (string)root.Attribute("FromDate");
                return new CatalogueFile
                {
                    Path = path,
                    To = ParseDate(root.Descendants("Update").First().Element("To").Value),
                    From = from == null ? null : ParseDate(from)
                };
            }

            private static DateTime ParseDate(string s) =>
                DateTime.ParseExact(s, "yyyyMMddTHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
        }

        /// <summary>
        /// The newest week held for the supplement; 304 when the client's week is not older, 204
        /// when there is none. The week goes in X-CS-Week-Number as yyyy/ww.
        /// </summary>
        private void Supplement(HttpListenerRequest req, HttpListenerResponse resp, string provider, string name, string heldWeek)
        {
            var folder = Path.Combine(_root, "supplements", provider, name);
            var newest = Directory.Exists(folder) ? Directory.GetFiles(folder).Select(Path.GetFileName).Where(f => f.Length == 6 && f.All(char.IsDigit)).OrderBy(f => f).LastOrDefault() : null;
            if (newest == null)
            {
                resp.StatusCode = 204;
                return;
            }
            if (heldWeek != null && string.CompareOrdinal(newest, heldWeek) <= 0)
            {
                resp.StatusCode = 304;
                return;
            }
            resp.Headers.Add("X-CS-Week-Number", newest.Substring(0, 4) + "/" + newest.Substring(4, 2));
            SendFile(req, resp, Path.Combine(folder, newest), "application/octet-stream");
        }

        /// <summary>
        /// One PermitMetadata per permit file, dated by the file; 304 when If-Modified-Since is not
        /// older than the newest, 204 when there are none.
        /// </summary>
        private void PermitInfo(HttpListenerRequest req, HttpListenerResponse resp, string provider)
        {
            var folder = Path.Combine(_root, "permits", provider);
            var permits = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.txt").OrderBy(f => f, StringComparer.Ordinal).ToList() : new List<string>();
            if (!permits.Any())
            {
                resp.StatusCode = 204;
                return;
            }
            var lastUpdate = permits.Max(f => Seconds(File.GetLastWriteTimeUtc(f)));
            var since = IfModifiedSince(req);
            if (since.HasValue && since.Value >= lastUpdate)
            {
                resp.StatusCode = 304;
                return;
            }
            var doc = new XElement("PermitDirectory",
                new XAttribute("lastUpdate", XmlConvert.ToString(lastUpdate, XmlDateTimeSerializationMode.Utc)),
                permits.Select(f =>
                {
                    var userPermit = Path.GetFileNameWithoutExtension(f);
                    var date = XmlConvert.ToString(Seconds(File.GetLastWriteTimeUtc(f)), XmlDateTimeSerializationMode.Utc);
                    return new XElement("PermitMetadata",
                        new XAttribute("userPermit", userPermit),
                        new XAttribute("updateDate", date),
                        new XAttribute("modifiedDate", date),
                        new XAttribute("niceName", userPermit),
                        new XAttribute("permitHash", Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes(userPermit)))));
                }));
            Send(req, resp, Encoding.UTF8.GetBytes(doc.ToString()), "application/xml", lastUpdate);
        }

        private string CellFile(string provider, string cell, string edition, string update, string format) =>
            Path.Combine(_root, "data", provider, cell, edition, update, format + ".zip");

        /// <summary>
        /// The body has one line "cell,edition,update,base,format" per item; the zip holds one entry
        /// per line, in the order asked. A missing cell fails the whole request with 404.
        /// </summary>
        private void DownloadMany(HttpListenerRequest req, HttpListenerResponse resp, string provider)
        {
            string body;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var items = body.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).Select(l => l.Split(',')).ToList();
            var files = items.Select(i => CellFile(provider, i[0], i[1], i[2], i[4])).ToList();
            if (!items.Any() || files.Any(f => !File.Exists(f)))
            {
                resp.StatusCode = 404;
                return;
            }
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    for (int n = 0; n < items.Count; n++)
                    {
                        var entry = zip.CreateEntry($"{items[n][0]}_{items[n][1]}.{items[n][2]}_{items[n][4]}.zip");
                        using (var s = entry.Open())
                        {
                            var bytes = File.ReadAllBytes(files[n]);
                            s.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
                Send(req, resp, ms.ToArray(), "application/zip");
            }
        }

        private static DateTime? IfModifiedSince(HttpListenerRequest req)
        {
            var value = req.Headers["If-Modified-Since"];
            if (value == null)
            {
                return null;
            }
            return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        private static DateTime Seconds(DateTime utc) => new DateTime(utc.Ticks - utc.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);

        private void SendFile(HttpListenerRequest req, HttpListenerResponse resp, string path, string contentType, DateTime? lastModified = null)
        {
            if (!File.Exists(path))
            {
                resp.StatusCode = 404;
                return;
            }
            var bytes = File.ReadAllBytes(path);
            var md5 = File.Exists(path + ".md5") ? Convert.FromHexString(File.ReadAllText(path + ".md5").Trim()) : MD5.HashData(bytes);
            resp.Headers.Add("Digest", "md5=" + Convert.ToBase64String(md5));
            Send(req, resp, bytes, contentType, lastModified);
        }

        /// <summary>
        /// Sends the bytes, or with "Range: bytes=N-[M]" the part asked for as 206 with
        /// Content-Range; HEAD sends the headers alone.
        /// </summary>
        private static void Send(HttpListenerRequest req, HttpListenerResponse resp, byte[] bytes, string contentType, DateTime? lastModified = null)
        {
            long start = 0, end = bytes.Length - 1;
            var range = req.Headers["Range"];
            if (range != null && range.StartsWith("bytes=", StringComparison.Ordinal))
            {
                var parts = range.Substring(6).Split('-');
                start = long.Parse(parts[0], CultureInfo.InvariantCulture);
                if (parts.Length > 1 && parts[1].Length > 0)
                {
                    end = Math.Min(end, long.Parse(parts[1], CultureInfo.InvariantCulture));
                }
                if (start >= bytes.Length)
                {
                    resp.StatusCode = 416;
                    resp.Headers.Add("Content-Range", $"bytes */{bytes.Length}");
                    return;
                }
                resp.StatusCode = 206;
                resp.Headers.Add("Content-Range", $"bytes {start}-{end}/{bytes.Length}");
            }
            resp.ContentType = contentType;
            if (lastModified.HasValue)
            {
                resp.Headers.Add("Last-Modified", lastModified.Value.ToString("R", CultureInfo.InvariantCulture));
            }
            resp.ContentLength64 = end - start + 1;
            if (req.HttpMethod != "HEAD")
            {
                resp.OutputStream.Write(bytes, (int)start, (int)(end - start + 1));
            }
        }
    }
}
