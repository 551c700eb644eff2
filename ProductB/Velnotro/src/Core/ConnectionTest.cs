/*
 * Checks whether the configured service can be reached, and sorts the outcome into success, a
 * captive-portal redirect or failure. Perform gets a client from the factory, times the test and
 * logs the result. DoTest sends the request through its own client that does not follow redirects,
 * copying only the timeout from the passed client. A 204 reply also triggers a clock-skew check
 * against the server's Date header.
 */
using Velnotro.Abstractions.Services;
using Serilog;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Velnotro.Core
{
    public record ConnectionTest(ISettingsService SettingsService, IHttpClientFactory HttpClientFactory) : IConnectionTest
    {
        public async Task<ConnectionTestResult> Perform()
        {
            var client = HttpClientFactory.CreateClient();

            // The stopwatch covers the whole DoTest call, so the logged latency includes
            // connection setup and not just server time.
            var sw = Stopwatch.StartNew();

            var res = await DoTest(client, SettingsService.VelnotroServiceUrl);

            if (!res.Succeeded)
                Log.Warning("Connection test returned {result}", res.Result);
            else
            {
                sw.Stop();

                Log.Information("Connection test succeeded. Latency {latency}ms", sw.ElapsedMilliseconds);
            }

            return res;
        }

        /// <summary>
        /// Any status other than 204 or 302, and any exception, ends in Failed, and exceptions are
        /// written only to trace output.
        /// </summary>
        internal static async Task<ConnectionTestResult> DoTest(HttpClient client, string licensingUrl)
        {
            try
            {
                // Redirects are not followed, so a 302 reaches the status check below instead of
                // being replaced by the page it points to.
                HttpClientHandler handler = new()
                {
                    AllowAutoRedirect = false
                };

                var url = $"{licensingUrl}/api/v1/hello";

                using var noRedirectClient = new HttpClient(handler) { Timeout = client.Timeout };
                using var res = await noRedirectClient.GetAsync(url);

                if (res.StatusCode == HttpStatusCode.NoContent)
                {
                    var serverTime = res.Headers.Date;

                    if (serverTime.HasValue)
                    {
                        var clientTime = DateTimeOffset.Now;

                        // Subtracting the two values compares points in time, so the local and
                        // server offsets cancel out. 0.25 hours is 15 minutes: a 20-minute gap
                        // (0.33) warns and a 10-minute gap does not.
                        if (Math.Abs((clientTime - serverTime.Value).TotalHours) > 0.25)
                            Log.Warning("Clock skew detected. Server time is {serverTime}, computer's UTC time is {computerTime}.",
                                serverTime.Value.UtcDateTime,
                                clientTime);
                    }

                    return new(ConnectionTestResult.ResultType.Success);
                }

                if (res.StatusCode == HttpStatusCode.Found)
                {
                    // Possibly a redirect to the Network Admission page
                    // Get the redirect location out of the response headers
                    return new(ConnectionTestResult.ResultType.Portal, res.Headers.Location!.AbsoluteUri);
                }
            }
            catch (WebException e)
            {
                Trace.WriteLine(e.ToString());
            }
            catch (HttpRequestException e)
            {
                Trace.WriteLine(e.ToString());
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }

            return new(ConnectionTestResult.ResultType.Failed);
        }
    }
}
