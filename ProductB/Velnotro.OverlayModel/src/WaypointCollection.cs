/*
 * A read-only waypoint view over a list shared with subclasses through the protected Waypoints
 * property. Indexing and enumeration pass straight to that list, and the IRoute Waypoints member
 * returns this same object. Subclasses can supply their own list through the protected
 * constructor.
 */
using System.Collections;

namespace Velnotro.OverlayModel
{
	public abstract class WaypointCollection<TWaypoint, TLeg>
		: IRoute<TWaypoint, TLeg>, IReadOnlyList<TWaypoint>
	{
		public WaypointCollection()
		: this(new List<TWaypoint>())
		{

		}

		protected WaypointCollection(IList<TWaypoint> list)
		{
			Waypoints = list;
		}

		public int Count => Waypoints.Count;

		public TWaypoint this[int index] => Waypoints[index];

		IReadOnlyList<TWaypoint> IRoute<TWaypoint, TLeg>.Waypoints => this;

		protected IList<TWaypoint> Waypoints { get; }

		public IEnumerator<TWaypoint> GetEnumerator()
		{
			return Waypoints.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Waypoints.GetEnumerator();
		}

		public abstract IReadOnlyList<TLeg> Legs { get; }
	}
}
