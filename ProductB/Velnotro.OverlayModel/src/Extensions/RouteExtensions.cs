/*
 * Extension helpers that read a route's Waypoints list by position, treating each consecutive pair
 * of waypoints as one leg.
 */
namespace Velnotro.OverlayModel.Extensions;

public static class RouteExtensions
{
    /// <summary>
    /// Yields each consecutive pair in order: 4 waypoints give (0,1), (1,2), (2,3), while 0 or 1
    /// waypoint gives nothing.
    /// </summary>
    public static IEnumerable<(Waypoint from, Waypoint to)> Legs(this RouteLine routeLine)
    {
        for (var n = 0; n < routeLine.Waypoints.Count - 1; n++)
            yield return (routeLine.Waypoints[n], routeLine.Waypoints[n + 1]);
    }

    /// <summary>
    /// Returns -1 when no waypoint carries the leg.
    /// </summary>
    public static int LegIndex(this RouteLine route, RouteLeg leg) => route.Waypoints.FindIndex(wp => wp.Leg == leg);

    public static int WaypointIndex(this RouteLine route, Waypoint wp) => route.Waypoints.FindIndex(w => w == wp);

    public static int LastWaypointIndex(this RouteLine route) => route.Waypoints.Count - 1;

    /// <summary>
    /// Reads the Leg of the second-to-last waypoint, so fewer than two waypoints throws.
    /// </summary>
    public static RouteLeg LastLeg(this RouteLine route) => route.Waypoints[^ 2].Leg;

    public static RouteLeg FirstLeg(this RouteLine route) => route.Waypoints[0].Leg;

    public static Waypoint LastWaypoint(this RouteLine route) => route.Waypoints[^1];

    public static Waypoint FirstWaypoint(this RouteLine route) => route.Waypoints[0];
}
