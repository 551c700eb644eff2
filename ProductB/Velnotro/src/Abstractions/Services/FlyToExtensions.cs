/*
 * Flies the view to the bounding rectangle of a route's waypoints.
 */
using Velnotro.OverlayModel;

namespace Velnotro.Abstractions.Services;

public static class FlyToExtensions
{
    public static void FlyToRoute(this IFlyTo flyTo, RouteLine route)
    {
        // Starts empty and grows by each waypoint position; a route without waypoints passes the
        // empty rectangle.
        var result = Zalvedor.Core.Geo.CylRect.Empty;
        foreach (var waypoint in route.Waypoints)
        {
            result = result.Union(waypoint.Position);
        }

        flyTo.FlyToBounds(result);
    }
}
