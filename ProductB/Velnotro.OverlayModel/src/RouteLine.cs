/*
 * Route overlay data: an ordered list of waypoints, each carrying the settings of the leg that
 * starts there, plus route-level draft values and a property bag. Clone deep-copies the waypoints
 * and properties but keeps the same Id, so Saver writes a clone to the same .route file as its
 * source.
 */
using Zalvedor.Core.Geo;
using System.Linq;

namespace Velnotro.OverlayModel
{
	/// <summary>
	/// A class that defines the 2D route line drawn on the chart, stretching between several sequential points.
	/// </summary>
	public class RouteLine : IOverlay
	{
		public RouteLine()
		{
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one sets a new Id and makes the route
        /// visible. A route built the other way has an empty Id, which Paths.Route rejects when
        /// saving or deleting.
        /// </summary>
        public RouteLine(IEnumerable<Waypoint> waypoints)
        {
            ShowOnChart = true;
            Id = Guid.NewGuid();
            Waypoints = waypoints.ToList();
        }

		public Guid Id { get; set; }
		public int ZOrder { get; set; }
		public string Name { get; set; } = string.Empty;
		public bool ShowOnChart { get; set; }

	    public Guid BasedOnRoute { get; set; }
		public string Comment { get; set; } = string.Empty;
		public List<Waypoint> Waypoints { get; set; } = new List<Waypoint>();
		public bool AutoRoute { get; set; }
		public bool Optimised { get; set; }
		public DateTime DistanceTablesDate { get; set; }
		public PropertyBag Properties { get; set; } = new PropertyBag();
		public Distance PlannedBowDraft { get; set; }
		public Distance PlannedAftDraft { get; set; }
		public OverlayType Type => OverlayType.RouteLine;

        public RouteLine Clone()
        {
            return new RouteLine()
            {
                Id = Id,
                ZOrder = ZOrder,
                Name = Name,
                ShowOnChart = ShowOnChart,
                BasedOnRoute = BasedOnRoute,
                Comment = Comment,
                Waypoints = Waypoints.Select(w=>w.Clone()).ToList(),
                AutoRoute = AutoRoute,
                Optimised = Optimised,
                DistanceTablesDate = DistanceTablesDate,
                Properties = Properties.Clone(),
                PlannedBowDraft = PlannedBowDraft, 
                PlannedAftDraft = PlannedAftDraft,
            };
        }
	}
}
