/*
 * The configured time; null makes ApplicationTimeService follow the live clock.
 */
using Velnotro.Settings;


namespace Velnotro.Core.Settings;

[Setting("Time")]
public class TimeOptions
{
    public DateTimeOffset? Time { get; set; }
}
