using System;

namespace Zalvedor.Nautical.Ucsx.Security
{
    /// <summary>
    /// Represents exceptions that occur getting a client token for authentication between 
    /// a client and a server.
    /// </summary>
    [Serializable]
    public class TokenUnavailableException : Exception
    {
        internal TokenUnavailableException()
        {
        }

        internal TokenUnavailableException(string message) : base(message)
        {
        }

        internal TokenUnavailableException(string message, Exception inner) : base(message, inner)
        {
        }

        protected TokenUnavailableException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
