/*
 * Wraps a response whose headers have been read and reads its body on demand. The body is either
 * buffered into an internal MemoryStream or copied into a caller's stream, both through one
 * chunked loop that reports progress. Header-derived values such as LastModified, WeekNumber and
 * the MD5 digests are worked out on each access.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.Client
{
    internal class UcsHttpResponse : IUcsResponse, IDisposable
    {
        object Lock = new object();
        MemoryStream _responseStream;

        public HttpStatusCode StatusCode => Response.StatusCode;

        public HttpResponseMessage Response { get; set; }

        /// <summary>
        /// Buffers the whole body on the first call, without progress or cancellation. Later calls
        /// return the same MemoryStream, positioned wherever the last reader left it.
        /// </summary>
        public async Task<Stream> GetBody() {
            if (_responseStream == null) {
                await ReadResponseAsync(CancellationToken.None, null);
            }

            if (_responseStream == null)
                throw new InvalidOperationException("No body available for the request");
            return _responseStream;
        }


        internal UcsHttpResponse(HttpResponseMessage wr) {
            Response = wr;
        }

        public void ThrowIfItFailed() {
            if ((int)StatusCode >= 400) {
                Response.EnsureSuccessStatusCode();
            }
        }

        public async Task<Stream> GetUnzippedBody() {
            // For the two zip media types only the first entry is extracted, into a new
            // MemoryStream rewound to 0; other types return the buffered body as is.
            if (Response.Content.Headers.ContentType.MediaType == "application/zip" || Response.Content.Headers.ContentType.MediaType == "application/x-zip-compressed") {
                var zip = new ZipArchive(await GetBody());
                var uflStream = zip.Entries.FirstOrDefault().Open();
                var memStream = new MemoryStream();
                uflStream.CopyTo(memStream);
                memStream.Position = 0L;
                return memStream;
            }
            return await GetBody();
        }

        public DateTime? LastModified {
            get {
                if (Response != null && Response.Content.Headers.LastModified.HasValue) {
                    return Response.Content.Headers.LastModified.Value.UtcDateTime;
                }
                return null;
            }
        }

        public WeekNumber WeekNumber {
            get {
                if (Response != null && Response.Headers.Contains("X-CS-Week-Number")) {
                    var values = Response.Headers.GetValues("X-CS-Week-Number");
                    if (values.Any()) {
                        // Only the first header value is parsed, with '/' as the separator.
                        return WeekNumber.Parse(values.First(), '/');
                    }
                }
                return null;
            }
        }

        public async Task ReadResponseAsync(CancellationToken ct, IProgress<RequestProgress> progresser) {
            if (_responseStream == null) {
                var ms = new MemoryStream();
                await InternalReadResponseWithProgressAsync(ms, ct, progresser).ConfigureAwait(false);

                ms.Position = 0;
                _responseStream = ms;
            }
        }
        public async Task ReadResponseToStreamAsync(Stream s, CancellationToken ct, IProgress<RequestProgress> progresser) {
            if (s.CanSeek) {
                // Writing from the end of a seekable destination lets a partial file grow,
                // matching the Range start that ServerMethods derives from the held length.
                s.Seek(0L, SeekOrigin.End);
            }
            await InternalReadResponseWithProgressAsync(s, ct, progresser).ConfigureAwait(false);

            if (s.CanSeek) {
                s.Position = 0L;
            }
            // An empty buffer marks the body as consumed, so a later GetBody returns it instead of
            // reading the content again.
            _responseStream = new MemoryStream();
        }

        private async Task InternalReadResponseWithProgressAsync(Stream destination, CancellationToken ct, IProgress<RequestProgress> progresser) {
            const int BUF_SIZE = 128 * 1024;
            var buf = new byte[BUF_SIZE];

            // With Content-Range bytes 1000-4999/5000, startPos is 1000 and respSize is 5000 −
            // 1000 = 4000, so progress runs from 1000 to 5000. Without it, progress runs from 0 to
            // Content-Length, or to 0 when that is absent.
            var respSize = Response.Content.Headers.ContentLength.GetValueOrDefault(0);
            var crhv = Response.Content.Headers.ContentRange;
            var startPos = 0L;
            if (crhv != null) {
                if (crhv.HasRange) {
                    startPos = crhv.From.GetValueOrDefault(0L);
                }
                if (crhv.HasLength) {
                    respSize = crhv.Length.GetValueOrDefault(0L) - startPos;
                }
            }

            var pos = startPos;
            progresser?.Report(new RequestProgress(0L, pos, startPos + respSize));
            var strm = await Response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            while (true) {
                var read = await strm.ReadAsync(buf, 0, BUF_SIZE, ct).ConfigureAwait(false);
                if (read == 0)
                    break;

                destination.Write(buf, 0, read);
                pos += read;

                progresser?.Report(new RequestProgress(read, pos, startPos + respSize));
            }
        }

        /// <summary>
        /// Redirects and 304 count as success; only codes of 400 and up fail.
        /// </summary>
        public bool Success => Response != null && (int)Response.StatusCode < 400;

        public long? Length => Response.Content.Headers.ContentLength;

        public string DigestMd5 {
            get {
                if (Response.Headers.TryGetValues("Digest", out IEnumerable<string> digestValues)) {
                    string entireDigest = digestValues.First();
                    // Only an md5= value is accepted, and it is rendered as uppercase hex without
                    // dashes. Any other Digest value throws, and no header gives an empty string.
                    if (entireDigest.StartsWith("md5=")) {
                        var base64Value = entireDigest.Substring(4);
                        var md5 = Convert.FromBase64String(base64Value);
                        return BitConverter.ToString(md5).Replace("-", "");
                    }
                    throw new Exception("Invalid digest");
                }
                return String.Empty;
            }
        }
        public string ContentMd5 {
            get {
                // Same hex form, taken from the first Content-MD5 value.
                if (Response.Content.Headers.TryGetValues("Content-MD5", out IEnumerable<string> digestValues)) {
                    var base64Value = digestValues.First();
                    var md5 = Convert.FromBase64String(base64Value);
                    return BitConverter.ToString(md5).Replace("-", "");
                }
                return String.Empty;
            }
        }

        public void EnsureSuccess() {
            if (!Success) {
                // This throws HttpRequestException for a failing code; the
                // InvalidOperationException below is reached only when there is no Response.
                Response?.EnsureSuccessStatusCode();
                throw new InvalidOperationException("Request failed");
            }
        }

        public void Dispose() {
            _responseStream?.Dispose();
            Response?.Dispose();
        }
    }
}
