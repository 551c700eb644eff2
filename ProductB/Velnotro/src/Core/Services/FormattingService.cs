/*
 * Turns navigation quantities into display strings, using invariant-culture number formats and
 * choosing precision by magnitude. Invalid values get a fixed fallback text: empty for bearing and
 * distance, "invalid m" for depth and height, "? kn" for speed. Heights reuse the depth rules.
 */
using Velnotro.Abstractions;
using Velnotro.Abstractions.Services;
using Zalvedor.Core.Geo;
using System;
using System.Globalization;

namespace Velnotro.Core.Services
{
    public class FormattingService : IFormattingService
    {
        public FormattingService(ISettingsService settings)
        {
            
        }

        public string FormatBearing(Bearing brg)
        {
            // Rounded to whole degrees and zero-padded to three digits: 5.4° becomes "005° T".
            if (brg.IsValid)
                return brg.ToDegrees().ToString("F0", CultureInfo.InvariantCulture).PadLeft(3, '0') + "° T";
            return string.Empty;
        }

        public string FormatDepth(Distance depth)
        {
            if (!depth.IsValid)
                return "invalid m";
            // Above 20 m, whole metres with a group separator; at or below, truncated (not
            // rounded) to one decimal: 12.37 becomes "12.3m".
            var metres = depth.ToMetres();
            if (metres > 20)
                return metres.ToString("N0", CultureInfo.InvariantCulture) + "m";
            return ((Math.Truncate(metres * 10) / 10)).ToString("N1", CultureInfo.InvariantCulture) + "m";

        }

        public string FormatHeight(Distance height) => FormatDepth(height);

        public string FormatDistance(Distance length)
        {
            if (!length.IsValid)
                return string.Empty;

            // The default-unit Value() sets the thresholds: under 0.1 the distance is shown in
            // whole metres, under 10 with two decimals, under 100 with one, otherwise whole;
            // 12.345 gives "12.3 M".
            var nm = length.Value();
            if (nm < 0.1)
            {
                return (length.Value(Distance.Units.Metres).ToString("N0", CultureInfo.InvariantCulture) + " m");
            }
            else if (nm < 10)            
                return (nm.ToString("N2", CultureInfo.InvariantCulture) + " M");
            else if (nm < 100)
                return (nm.ToString("N1", CultureInfo.InvariantCulture) + " M");
            else
                return (nm.ToString("N0", CultureInfo.InvariantCulture) + " M");

        }

        public string FormatETAForChartLabel(DateTimeOffset arrivalTime)
        {
            // Converted to UTC before formatting; this format call passes no culture, unlike the
            // others.
            return arrivalTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm Z");
        }

        public string FormatPosition(SPoint value)
        {
            return PositionFormat.ToString(value, PositionFormat.MilliMinutes);
        }

        public string FormatSpeed(Speed speed)
        {
            if (speed.IsValid)
                return speed.Value().ToString("N1", CultureInfo.InvariantCulture) + " kn";
            return "? kn";
        }

        public string FormatDuration(TimeSpan duration)
        {
            // Under an hour shows minutes and seconds (90 s gives "1 minutes 30 seconds"); from 24
            // hours on, minutes are dropped (26.5 h gives "1 days 2 hours").
            if (duration == TimeSpan.Zero)
                return "Zero minutes";
            if (duration.TotalHours < 1)
                return $"{duration.Minutes} minutes {duration.Seconds} seconds";
            if (duration.TotalHours < 24)
                return $"{duration.Hours} hours {duration.Minutes} minutes";
            return $"{duration.Days} days {duration.Hours} hours";
        }
    }
}
