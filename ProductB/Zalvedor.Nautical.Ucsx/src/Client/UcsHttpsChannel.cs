/*
 * Turns each UcsRequest into an HttpRequestMessage relative to the base address and sends it.
 * Along the way it adds user-agent products, Authorization from the TokenManager when the token
 * rule allows, If-Modified-Since, a POST body and the extra headers. 401s and successful responses
 * go back to the base class loop; thrown errors are retried here up to MaxRetries attempts.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Globalization;
using System.IO;
using Zalvedor.Nautical.Ucsx.Security;
using System.Collections.Generic;

namespace Zalvedor.Nautical.Ucsx.Client
{
    class UcsHttpsChannel : UcsChannelBase
    {
        private Uri _baseAddress;
        private readonly IHttpClientFactory _hcf;

        public UcsHttpsChannel(string endpointAddress, IHttpClientFactory hcf, TokenProvider tokenProvider) : base(tokenProvider) {
            // Normalised to exactly one trailing slash so relative paths resolve beneath the base
            // path: .../api and .../api// both become .../api/, and Catalog/Get then lands at
            // .../api/Catalog/Get.
            _baseAddress = new Uri(endpointAddress.Trim('/') + "/");
            _hcf = hcf;

        }

        /// <summary>
        /// Each access creates a new client from the factory with a two-minute timeout.
        /// </summary>
        HttpClient Client => SetupHttpClient();

        private HttpClient SetupHttpClient() {
            var hc = _hcf.CreateClient("");
            hc.Timeout = TimeSpan.FromMinutes(2d);
            hc.BaseAddress = _baseAddress;
            return hc;
        }

        static readonly Lazy<string> UcsxVersion = new Lazy<string>(() => Assembly.GetExecutingAssembly().GetName().Version.ToString());
        /// <summary>
        /// If reading the entry assembly throws, as when there is none, the value is null and only
        /// the library's own product goes in User-Agent.
        /// </summary>
        static readonly Lazy<Tuple<string, string>> UserAgent = new Lazy<Tuple<string, string>>(() => {
            try {
                var calling = Assembly.GetEntryAssembly().GetName();
                return Tuple.Create(calling.Name, calling.Version.ToString());
            }
            catch {
                return null;
            }
        });

        private async Task<HttpRequestMessage> CreateHttpRequest(UcsRequest request) {
            var process = new UriBuilder();
            var pathBuilder = new StringBuilder();

            pathBuilder.Append(request.ActionPath);
            // For CatalogGet this gives Catalog/Get/{provider}?ApiVersion=0.2&qid={guid}; the
            // invariant culture keeps the decimal point a dot on any locale.
            if (request.Parameters.Any()) {
                pathBuilder.Append("/");
                pathBuilder.Append(String.Join("/", request.Parameters));
            }
            process.Path = pathBuilder.ToString();
            process.Query = String.Format(CultureInfo.InvariantCulture, "ApiVersion={0}{1}",
                request.ApiVersion, String.Join("", request.QueryStringParameters.Select(p =>
                    string.Format(CultureInfo.InvariantCulture, "&{0}={1}", p.Key, p.Value))));


            // Only the path and query of the builder's URI are used, with the leading slash
            // dropped so they resolve against the base address.
            var hrm = new HttpRequestMessage(new HttpMethod(request.Method),
                process.Uri.PathAndQuery.TrimStart('/'));
            hrm.Headers.UserAgent.Add(new ProductInfoHeaderValue("Zalvedor.Ucsx", UcsxVersion.Value));
            if (UserAgent.Value != null) hrm.Headers.UserAgent.Add(new ProductInfoHeaderValue(UserAgent.Value.Item1, UserAgent.Value.Item2));

            if (request.UseToken != TokenRequired.No) {
                // A Yes request always asks for a token; an IfPossible one asks only while the
                // last fetch has not failed. After a failure such calls go without Authorization
                // until a fetch made for a Yes request or a refresh succeeds.
                if (request.UseToken == TokenRequired.Yes || !TokenHolder.TokenUnavailable) {
                    try {
                        // don't get a token if the call is IfPossible and no token exists
                        var token = await TokenHolder.GetToken();
                        if (token != null) {
                            hrm.Headers.Authorization = new AuthenticationHeaderValue(token.Scheme, token.ToString());
                        }
                    }
                    catch (TokenUnavailableException) {
                        if (request.UseToken == TokenRequired.Yes) {
                            // Don't swallow the error if a token is required
                            throw;
                        }
                        // continue with null token
                    }
                }
            }

            if (request.IfModifiedSince.HasValue) {
                // new DateTimeOffset uses the value's Kind, so a UTC date keeps its instant and an
                // unspecified one is read as local time.
                hrm.Headers.IfModifiedSince = new DateTimeOffset(request.IfModifiedSince.Value);
            }
            // PostData on any verb other than POST is ignored.
            if (hrm.Method == HttpMethod.Post && request.PostData != null) {
                hrm.Content = MakeContent(request.PostData);
            }
            foreach (var h in request.Headers) {
                // Range headers should be [bytes=start-end]. Since our additional
                // request headers are strings and our client only sends valid headers, no parsing is done here.
                hrm.Headers.Add(h.Key, h.Value);
            }
            return hrm;
        }

        /// <summary>
        /// A string becomes StringContent with its default encoding and media type; any type not
        /// listed throws NotImplementedException.
        /// </summary>
        private HttpContent MakeContent(object postData) {
            if (postData == null) {
                return new StreamContent(Stream.Null);
            }
            if (postData is Stream postStream) {
                // A retry builds the request again, so a seekable body is sent from its start
                // each time, not from where the last send left it.
                if (postStream.CanSeek) postStream.Position = 0;
                return new StreamContent(postStream);
            } else if (postData is string postString) {
                return new StringContent(postString);
            } else if (postData is byte[] postBytes) {
                return new ByteArrayContent(postBytes);
            } else if (postData is IEnumerable<KeyValuePair<string, string>> formContent) {
                return new FormUrlEncodedContent(formContent);
            }
            throw new NotImplementedException("Unrecognised postdata type");
        }

        internal override async Task<IUcsResponse> ExecuteAsync_Internal(UcsRequest request, CancellationToken cancellationToken) {
            // Rebuilt on each attempt because an HttpRequestMessage can be sent only once.
            for (int retry = 0; true; /* nothing */) {
                try {
                    var hrm = await CreateHttpRequest(request);
                    var msgPrm = hrm.Headers.Authorization != null ? "present" : "n/a";
                    Extensions.DebugLog("{0}: HttpsChannel: starting async request {1}\n(tok {2})\n(thr {3}, retry {4})", DateTime.UtcNow, request.ActionPath, msgPrm, Thread.CurrentThread.ManagedThreadId, retry);

                    // ResponseHeadersRead returns once headers arrive; UcsHttpResponse reads the
                    // body later and owns the message.
                    var wr = await Client.SendAsync(hrm, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    if (wr.StatusCode == System.Net.HttpStatusCode.Unauthorized) {
                        // Returned, not thrown, so the base class can refresh the token and retry.
                        return new UcsHttpResponse(wr);
                    }
                    if ((int)wr.StatusCode >= 400) {
                        try {
                            wr.EnsureSuccessStatusCode();
                        }
                        finally {
                            wr.Dispose();
                        }
                    }
                    Extensions.DebugLog("{0}: HttpsChannel: got response {1} to {2}", DateTime.UtcNow, (int)wr.StatusCode, request.ActionPath, Thread.CurrentThread.ManagedThreadId);
                    return new UcsHttpResponse(wr);
                }
                catch {
                    // Any exception counts, including a required token that could not be fetched.
                    // After the fifth failure, or once cancellation is requested, it is rethrown;
                    // between attempts there is a fixed 500 ms wait.
                    if (++retry == MaxRetries || cancellationToken.IsCancellationRequested) {
                        throw;
                    }
                    await Task.Delay(500);
                }
            }
        }
    }
}
