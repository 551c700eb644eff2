/*
 * Represents a selectable UTC offset, where a null offset means local time. A static constructor
 * precomputes instances every 15 minutes from -12 to +14 hours, and these back Zero, Options and
 * For. For returns the cached instance whose whole-minute key matches the offset and otherwise
 * creates a new one. ToString formats the offset for display.
 */
using System;
using System.Collections.Generic;

namespace Velnotro.Core
{
    /// <summary>
    /// A selectable field for UTC times
    /// </summary>
    public class UTCOffset
    {
        private static Dictionary<int, UTCOffset> _minsToOffset;
        private static UTCOffset _local;

        public UTCOffset(TimeSpan? span)
        {
            this.Offset = span;
        }

        static UTCOffset()
        {
            _minsToOffset = new Dictionary<int, UTCOffset>();
            _local = new UTCOffset(null);
            // The range from -720 to +840 minutes in inclusive 15-minute steps gives 105 entries.
            for (TimeSpan ts = MinSpan; ts <= MaxSpan; ts += TimeSpan.FromMinutes(15))
            {
                _minsToOffset.Add((int)ts.TotalMinutes, new UTCOffset(ts));
            }

        }


        public static UTCOffset Local { get { return _local; } }
        /// <summary>
        /// 0 is one of the 15-minute steps, so this key is always present.
        /// </summary>
        public static UTCOffset Zero { get { return _minsToOffset[0]; } }


        public static IEnumerable<UTCOffset> Options { get { return _minsToOffset.Values; } }

        public static TimeSpan MinSpan { get { return TimeSpan.FromHours(-12); } }

        public static TimeSpan MaxSpan { get { return TimeSpan.FromHours(+14); } }

        public TimeSpan? Offset { get; }

        public string Description { get { return ToString(); } }


        public override string ToString()
        {
            if (Offset == null)
                return "Local";
            // The int cast truncates fractional minutes.
            var minutes = (int)Offset.Value.TotalMinutes;
            if (minutes == 0)
                return "UTC";
            var sign = minutes < 0 ? "-" : "+";
            minutes = Math.Abs(minutes);
            var hours = minutes / 60;
            var remainingmins = minutes % 60;
            // For -330 minutes the sign is "-", hours 5 and remaining minutes 30, giving UTC-5:30;
            // +120 gives UTC+2.
            if (Math.Abs(minutes) % 60 == 0)
                return $"UTC{sign}{hours:0}";
            else
                return $"UTC{sign}{hours:0}:{remainingmins:00}";
        }

        public static UTCOffset For(TimeSpan? offset)
        {

            if (offset == null)
                return Local;
            var minutes = (int)offset.Value.TotalMinutes;
            // 330 minutes is cached, but 7 minutes is not and falls through to a new instance.
            if (_minsToOffset.TryGetValue(minutes, out var val))
                return val;

            return new UTCOffset(offset);

        }
    }
}
