using System;
using System.Threading;
using System.Threading.Tasks;
using Zalvedor.Nautical.Ucsx.Security;

namespace Zalvedor.Nautical.Ucsx.Client
{
    /// <summary>
    /// Holds one cached token for a channel and serialises fetching it through a single-slot
    /// semaphore.
    /// </summary>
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

        /// <summary>
        /// Double-checked: the null test is repeated under the lock so concurrent callers fetch
        /// only one token.
        /// </summary>
        internal async Task<ClientToken> GetToken() {
            if (_currentToken == null) {
                try {
                    await _lock.WaitAsync();
                    if (_currentToken == null) {
                        return (await RefreshToken_Internal()); ;
                    }
                }
                finally {
                    _lock.Release();
                }
            }
            return _currentToken;
        }

        private async Task<ClientToken> RefreshToken_Internal() {
            // Clears the token first, so a failed refresh leaves HasToken false instead of keeping
            // the rejected token.
            _currentToken = null;
            try {
                _currentToken = await _provider.GetToken();
                TokenUnavailable = false;
                return _currentToken;
            }
            catch (Exception e) {
                // Recorded so IfPossible requests can skip further token attempts until a refresh
                // succeeds.
                TokenUnavailable = true;
                throw new TokenUnavailableException("An error occurred while getting a UCS access token", e);
            }
        }

        /// <summary>
        /// Not guarded by the lock, so it can run alongside GetToken.
        /// </summary>
        internal async Task RefreshToken() {
            await RefreshToken_Internal();
        }
    }
}
