/*
 * A route waypoint: a position, a name, a comment, an optional ETA and turn radius, and the leg
 * that starts here. Name reads null until first set, and any set after that turns null into an
 * empty string.
 */
using Zalvedor.Core.Geo;

namespace Velnotro.OverlayModel
{
	/// <summary>
	/// A simple class that declares a position in 3 space (lon,lat and alt) as well as
	/// a name and comment for annotation.
	/// </summary>
	public class Waypoint
	{
		private string _name;
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value ?? string.Empty;
			}
		}

		public SPoint Position { get; set; }
		public string Comment { get; set; } = string.Empty;
		public DateTimeOffset? ETA { get; set; }
		public Distance? TurnRadius { get; set; }
		public RouteLeg Leg { get; set; }
		public bool InsertedByRouteOptimization { get; set; }

        public PropertyBag Properties { get; set; } = new PropertyBag();

		/// <summary>
		/// The name "WaypointComment", in any letter case, goes to Comment; every other name goes
		/// into Properties.
		/// </summary>
		public void SetValue(string name, string value)
		{
			if (name.Equals("WaypointComment", StringComparison.InvariantCultureIgnoreCase))
			{
				Comment = value;
				return;
			}
			
			Properties.SetValue(name, value);
		}

		/// <summary>
		/// Leg and Properties are cloned rather than shared, and a null Leg or Properties stays
		/// null.
		/// </summary>
		public Waypoint Clone()
		{
			return new Waypoint()
			{
				Name = Name,
				Comment = Comment,
				Position = Position,
				ETA = ETA,
				TurnRadius = TurnRadius,
				Leg = Leg?.Clone(),
                Properties = Properties?.Clone(),
				InsertedByRouteOptimization = InsertedByRouteOptimization,
			};
		}

		public override string ToString()
		{
			return $"\"{Name}\" ({Position})";
		}
	}
}
