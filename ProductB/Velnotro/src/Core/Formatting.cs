/*
 * Formats byte counts and remaining times as short readable strings, with numbers in the current
 * culture.
 */
using System.Globalization;

namespace Velnotro.Core;

public static class Formatting
{
    public static string DescribeDownloadSize(long downloadSizeInBytes)
    {
        if (downloadSizeInBytes == 0) return "0KB";

        // Nonzero sizes under 1024 bytes show as 1KB, never 0KB.
        if (downloadSizeInBytes < 1024) return "1KB";

        var roundedDownloadSizeInKilobytes = Math.Round(downloadSizeInBytes / 1024.0, MidpointRounding.AwayFromZero);
        // Switches to MB only above 1024 rounded KB, so 1,048,576 bytes is exactly 1024 and stays
        // "1024KB".
        if (roundedDownloadSizeInKilobytes > 1024)
        {
            var roundedDownloadSizeInMegabytes = downloadSizeInBytes / (1024 * 1024.0);
            // Under 5MB one decimal shows, e.g. 3,145,728 bytes gives 3.0MB.
            return roundedDownloadSizeInMegabytes >= 5
                ? string.Format(CultureInfo.CurrentCulture, "{0:f0}MB", roundedDownloadSizeInMegabytes)
                : string.Format(CultureInfo.CurrentCulture, "{0:f1}MB", roundedDownloadSizeInMegabytes);
        }
        return string.Format(CultureInfo.CurrentCulture, "{0:f0}KB", roundedDownloadSizeInKilobytes);
    }

    public static string DescribeTimeRemaining(TimeSpan eta)
    {
        if (eta == TimeSpan.Zero)
        {
            return string.Empty;
        }

        var minutes = eta.TotalMinutes;

        // 111 minutes rounds to about 2 hours; 110 or fewer stay in minutes.
        if (minutes > 110)
        {
            var hoursRemaining = (int)Math.Round(minutes / 60);
            return $"about {hoursRemaining:N0} hours remaining";
        }

        var minutesRemaining = (int)Math.Round(minutes);

        // 20 seconds rounds to 0 minutes, giving the less-than-a-minute text.
        return minutesRemaining < 1
            ? "less than 1 minute remaining"
            : minutesRemaining == 1 ? "about 1 minute remaining" : $"about {minutesRemaining:N0} minutes remaining";
    }
}
