/*
 * Truncating date helpers: drop sub-second ticks, jump to the month's last day, or zero the
 * seconds while keeping Kind or offset.
 */
namespace Velnotro.Core;

public static class DateExtensions
{
    // Misses ticks ...7192008
    public static DateTime Normalise(this DateTime dt) => dt.AddTicks(-(dt.Ticks % TimeSpan.TicksPerSecond));

    public static DateTime LastDayOfMonth(this DateTime dt) => new(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));

    /// <summary>
    /// Milliseconds and ticks are dropped too.
    /// </summary>
    public static DateTime NormaliseMinutes(this DateTime a) => new(a.Year, a.Month, a.Day, a.Hour, a.Minute, 0, a.Kind);

    public static DateTimeOffset NormaliseMinutes(this DateTimeOffset dto) => new(dto.DateTime.NormaliseMinutes(), dto.Offset);
}
