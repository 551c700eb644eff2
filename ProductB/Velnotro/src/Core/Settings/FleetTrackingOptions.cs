/*
 * Fleet tracking settings with defaults: a fixed base API address, no vessel group name and two
 * days of history.
 */
using Velnotro.Settings;

namespace Velnotro.Core.Settings;

[Setting("FleetTracking")]
public class FleetTrackingOptions
{
    public string BaseUri { get; set; } = "https://sensordata.zalvedor.com/api";
    public string VesselGroupName { get; set; } = string.Empty;
    public int HistoryInDays { get; set; } = 2;
}
