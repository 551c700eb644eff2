/*
 * Stored under "RouteOverview"; RouteId has no default and starts null.
 */
namespace Velnotro.Settings;

[Setting("RouteOverview")]
public class RouteOverviewSettings
{
    public string RouteId { get; set; }
}
