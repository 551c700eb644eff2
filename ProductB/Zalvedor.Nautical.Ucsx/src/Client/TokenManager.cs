/*
 * Caches one token from a TokenProvider and lets only one fetch run at a time through a
 * single-slot SemaphoreSlim, so concurrent callers that find no token wait for that fetch instead
 * of starting their own. A failed fetch leaves the cache empty and sets TokenUnavailable, which
 * UcsHttpsChannel reads to skip optional tokens.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Zalvedor.Nautical.Ucsx.Security;

namespace Zalvedor.Nautical.Ucsx.Client
{
    class TokenManager
    {
        TokenProvider _provider;
        ClientToken _currentToken;
        SemaphoreSlim _lock = new SemaphoreSlim(1);

        public TokenManager(TokenProvider provider) {
            _provider = provider;
        }

        public bool HasToken => _currentToken != null;

        public bool TokenUnavailable { get; private set; }

        internal async Task<ClientToken> GetToken() {
            var token = _currentToken;
            if (token == null) {
                try {
                    await _lock.WaitAsync();
                    // Checked again under the lock, so a caller that waited while another fetched
                    // returns the new token without fetching again.
                    if (_currentToken == null) {
                        return (await RefreshToken_Internal()); ;
                    }
                    token = _currentToken;
                }
                finally {
                    _lock.Release();
                }
            }
            return token;
        }

        private async Task<ClientToken> RefreshToken_Internal() {
            // Cleared first, so after a failure no stale token is returned and the next GetToken
            // fetches again.
            _currentToken = null;
            try {
                _currentToken = await _provider.GetToken();
                TokenUnavailable = false;
                return _currentToken;
            }
            catch (Exception e) {
                TokenUnavailable = true;
                throw new TokenUnavailableException("An error occurred while getting a UCS access token", e);
            }
        }

        /// <summary>
        /// Guarded by the lock; skips the fetch if another caller already replaced the token.
        /// </summary>
        internal async Task RefreshToken() {
            // Read before waiting, so the check below sees whether the token changed while this
            // caller queued.
            var rejected = _currentToken;
            await _lock.WaitAsync();
            try {
                if (_currentToken == rejected) {
                    await RefreshToken_Internal();
                }
            }
            finally {
                _lock.Release();
            }
        }
    }
}
