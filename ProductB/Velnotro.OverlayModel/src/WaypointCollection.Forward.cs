/*
 * Returns the Leg stored on each leg's starting waypoint.
 */
namespace Velnotro.OverlayModel
{
	public sealed class WaypointCollection : ForwardWaypointCollection<Waypoint, RouteLeg>
	{
		public override RouteLeg GetLeg(Waypoint previous)
		{
			return previous.Leg;
		}
	}

}
