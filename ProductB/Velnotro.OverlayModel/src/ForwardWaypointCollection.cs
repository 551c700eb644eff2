/*
 * Presents a waypoint list's legs as a read-only list with one leg per consecutive pair, each read
 * from the earlier waypoint through GetLeg. For example, three waypoints give two legs, taken from
 * waypoints 0 and 1.
 */
using System.Collections;

namespace Velnotro.OverlayModel
{
	public abstract class ForwardWaypointCollection<TWaypoint, TLeg>
		: WaypointCollection<TWaypoint, TLeg>, IReadOnlyList<TLeg>
	{
		public override IReadOnlyList<TLeg> Legs => this;

		/// <summary>
		/// The guard makes an empty waypoint list report zero legs.
		/// </summary>
		int IReadOnlyCollection<TLeg>.Count => Waypoints.Count > 0 ? Waypoints.Count - 1 : 0;

		IEnumerator<TLeg> IEnumerable<TLeg>.GetEnumerator()
		{
			for (int i = 0; i < Count - 1; ++i)
			{
				yield return GetLeg(Waypoints[i]);
			}
		}

		TLeg IReadOnlyList<TLeg>.this[int index]
		{
			get
			{
				if (index >= Waypoints.Count - 1)
					throw new IndexOutOfRangeException($"No leg at index {index}");

				return GetLeg(Waypoints[index]);
			}
		}

		public abstract TLeg GetLeg(TWaypoint previous);
	} 
}
