/*
 * Weather display settings: opacity 0.5 and a three-hour interval by default.
 */
using Velnotro.Settings;

namespace Velnotro.Core.Settings;

[Setting("Weather")]
public class WeatherOptions
{
    public double WeatherOpacity { get; set; } = 0.5;
    public double WeatherIntervalInHours = 3;
}
