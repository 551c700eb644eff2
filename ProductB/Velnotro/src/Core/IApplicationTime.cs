using System;
using System.ComponentModel;

namespace Velnotro.Core
{
    public interface IApplicationTime : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the current UTC date-time - this is the time that the entire application is using
        /// </summary>
        DateTimeOffset CurrentTime { get; }
        /// <summary>
        /// Gets or sets the time that the application should be using - if null, then use the system time,
        /// otherwise use this value
        /// </summary>
        DateTimeOffset? ConfiguredTime { get; set; }
        /// <summary>
        /// Gets a value indicating whether to use the system time (true), or a configured time (false)
        /// </summary>
        bool IsTimeSet { get; }
        /// <summary>
        /// Passes a DateTimeOffset as its argument, so listeners need not read CurrentTime
        /// separately.
        /// </summary>
        event EventHandler<DateTimeOffset> Tick;
    }
}
