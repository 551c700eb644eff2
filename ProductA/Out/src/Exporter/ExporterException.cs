namespace Out.Exporter
{
    using System;

    /// <summary>
    /// The exception.
    /// </summary>
    [Serializable]
    public class ExporterException : Exception
    {
        /// <summary>
        /// Gets the error message.
        /// </summary>
        public string ErrorMessage
        {
            // Returns the same text as Message. The exception keeps no separate copy of the
            // message.
            get
            {
                return this.Message;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExporterException"/> class.
        /// </summary>
        /// <param name="errorMessage">
        /// The error message.
        /// </param>
        public ExporterException(string errorMessage) : base(errorMessage)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExporterException"/> class.
        /// </summary>
        /// <param name="errorMessage">
        /// The error message.
        /// </param>
        /// <param name="innerEx">
        /// The inner exception.
        /// </param>
        public ExporterException(string errorMessage, Exception innerEx) : base(errorMessage, innerEx)
        {
        }
    }
}
