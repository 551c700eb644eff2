/*
 * Wraps a route with a schema number for its .route file. Deserialization goes through the
 * constructor, matching parameter route to property Route.
 */
using System.Reflection;

namespace Velnotro.OverlayModel.Serialization
{
	[Obfuscation(Feature = "obfuscation,stringencryption,controlflow,necrobit,antitamp,hidemethods",
		ApplyToMembers = true, Exclude = true)]
	public class RouteFile
	{
		public RouteFile(RouteLine route)
		{
			Route = route;
		}

		public int Schema { get; set; } = 1;
		public RouteLine Route { get; set; }
	}
}
