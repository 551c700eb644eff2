/*
 * Read-only route view whose waypoint and leg types implementers choose.
 */
namespace Velnotro.OverlayModel;

public interface IRoute<TWaypoint, TLeg>
{
    IReadOnlyList<TWaypoint> Waypoints { get; }

    IReadOnlyList<TLeg> Legs { get; }
}
