using System;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet
{
    /// <summary>
    /// An exchange set could not be built.
    /// </summary>
    [Serializable]
    public class ExchangeSetCreationException : Exception
    {
        public ExchangeSetCreationException(string message) : base(message)
        {
        }

        public ExchangeSetCreationException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// An exchange set could not be read or imported.
    /// </summary>
    [Serializable]
    public class ExchangeSetImportException : Exception
    {
        public ExchangeSetImportException(string message) : base(message)
        {
        }

        public ExchangeSetImportException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
