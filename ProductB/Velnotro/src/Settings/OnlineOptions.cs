/*
 * Stored under "Online"; enabled by default, auto-updating every four hours.
 */
namespace Velnotro.Settings;

[Setting("Online")]
public record OnlineOptions
{
    public bool Enabled { get; set; } = true;

    public TimeSpan AutoUpdateInterval { get; set; } = TimeSpan.FromHours(4);
}
