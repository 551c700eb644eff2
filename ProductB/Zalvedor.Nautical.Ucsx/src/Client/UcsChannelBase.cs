/*
 * ExecuteAsync wraps a subclass's single send in up to MaxRetries attempts. A 401 on a token-using
 * request triggers a token refresh, any other unsuccessful response is tried again, and a success
 * returns at once. After the last attempt a 401 becomes InvalidTokenException and other failures
 * are raised by EnsureSuccess.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Zalvedor.Nautical.Ucsx.Security;

namespace Zalvedor.Nautical.Ucsx.Client
{
    abstract class UcsChannelBase : IUcsChannel
    {
        internal UcsChannelBase(TokenProvider prov) {
            SetTokenProvider(prov);
        }

        /// <summary>
        /// A new TokenManager drops any cached token and TokenUnavailable state.
        /// </summary>
        protected void SetTokenProvider(TokenProvider prov) {
            TokenHolder = new TokenManager(prov);
        }

        protected TokenManager TokenHolder { get; private set; }

        internal abstract Task<IUcsResponse> ExecuteAsync_Internal(UcsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// No delay before the first retry, then 0.5 × 2^nRetry seconds, so 2 s, 4 s and 8 s for
        /// retries 2 to 4.
        /// </summary>
        protected TimeSpan RetryDelay(int nRetry) {
            if (nRetry == 1)
                return TimeSpan.Zero;
            return TimeSpan.FromSeconds(0.5 * (1 << nRetry));
        }

        protected int MaxRetries => 5;


        async Task<IUcsResponse> IUcsChannel.ExecuteAsync(UcsRequest request, CancellationToken cancellationToken) {
            var nRetries = 0;
            IUcsResponse resp = null;

            while (nRetries < MaxRetries) {
                if (nRetries > 0) {
                    await Task.Delay(RetryDelay(nRetries)).ConfigureAwait(false);
                }
                // With UcsHttpsChannel the only unsuccessful result returned here is a 401; its
                // thrown errors pass straight out of this loop.
                resp = await ExecuteAsync_Internal(request, cancellationToken).ConfigureAwait(false);
                if (request.UseToken != TokenRequired.No && resp.StatusCode == HttpStatusCode.Unauthorized) {
                    // when we get 401s we might need to try a new token
                    await TokenHolder.RefreshToken();
                } else {
                    if (resp.Success) {
                        return resp;
                    }
                }
                nRetries++;
            }
            if (request.UseToken != TokenRequired.No && resp.StatusCode == HttpStatusCode.Unauthorized) {
                throw new InvalidTokenException("UCS didn't accept the application's security token");
            }
            resp.EnsureSuccess();
            throw new InvalidOperationException("No response retrieved");
        }
    }
}
