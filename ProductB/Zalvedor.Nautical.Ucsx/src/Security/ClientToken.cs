namespace Zalvedor.Nautical.Ucsx.Security
{
    /// <summary>
    /// Encapsulates a token used on the UCS client side to fetch information from a
    /// UCS server.
    /// </summary>
    public class ClientToken
    {
        private string _token;

        /// <summary>
        /// The token text is kept as given and returned unchanged by ToString, so that is the value
        /// sent to the server.
        /// </summary>
        public ClientToken(string token)
        {
            _token = token;
        }

        /// <summary>
        /// Gets the name of the authentication scheme with which this client token is
        /// associated.
        /// </summary>
        public virtual string Scheme => "UCS-token";

        public override string ToString()
        {
            return _token;
        }
    }
}
