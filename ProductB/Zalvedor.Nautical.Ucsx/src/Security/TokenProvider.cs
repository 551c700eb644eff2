using System.Threading.Tasks;

namespace Zalvedor.Nautical.Ucsx.Security
{
    /// <summary>
    /// Implementations of this class fetch client tokens that can be used with UCS authentication
    /// to communicate with UCS servers.
    /// </summary>
    public abstract class TokenProvider
    {
        /// <summary>
        /// Get a token asynchronously.
        /// </summary>
        /// <returns>A task that returns the client token.</returns>
        public abstract Task<ClientToken> GetToken();
    }
}
