using System;

namespace Zalvedor.Nautical.Ucsx.Security
{
    /// <summary>
    /// Represents exceptions that occur when a client token is not valid for use.
    /// </summary>
    [Serializable]
    public class InvalidTokenException : Exception
    {
        internal InvalidTokenException()
        {
        }

        internal InvalidTokenException(string message) : base(message)
        {
        }

        internal InvalidTokenException(string message, Exception inner) : base(message, inner)
        {
        }

        protected InvalidTokenException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
