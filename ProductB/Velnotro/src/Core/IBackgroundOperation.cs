using System;

namespace Velnotro.Core
{
    /// <summary>
    /// Provides a mechanism to indicate that an operation is executing in the background.
    /// </summary>
    public interface IBackgroundOperation
    {
        /// <summary>
        /// Gets a value indicating whether the operation is loading.
        /// </summary>
        bool IsLoading { get; }
        /// <summary>
        /// Gets a value indicating whether the operation has completed.
        /// </summary>
        bool IsCompleted { get; }
        /// <summary>
        /// Gets the exception that occured during the operation, if any.
        /// </summary>
        Exception Exception { get; }
    }
}
