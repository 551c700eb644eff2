using System;

namespace Velnotro.Core.Exceptions
{
    /// <summary>
    /// Represents an error that activation of a license has failed.
    /// </summary>
    public class VelnotroActivationException : Exception
    {
        /// <summary>
        /// Initialises a new instance.
        /// </summary>
        /// <param name="errorMessage">Error description.</param>
        public VelnotroActivationException(string errorMessage) : base(errorMessage)
        { }
    }
}
