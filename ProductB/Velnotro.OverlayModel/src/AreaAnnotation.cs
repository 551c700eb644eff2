/*
 * Area overlay data: an outline given by the ordered Vertices list, with a classification, note
 * and property bag. Vertices and Properties start as empty objects, so they can be filled without
 * null checks.
 */
using Zalvedor.Core.Geo;

namespace Velnotro.OverlayModel
{
	public class AreaAnnotation : IOverlay
	{
		public enum AreaClassification
		{
			Safe,
			Unsafe,
			Advisory,
			Warning,
			Interest,
		}


		public OverlayType Type => OverlayType.Area;
		public Guid Id { get; set; }
		public string Name { get; set; }
		public int ZOrder { get; set; }
		public AreaClassification Classification { get; set; }
		public string Note { get; set; }
		public bool ShowOnChart { get; set; }

		public List<SPoint> Vertices { get; set; } = new List<SPoint>();

		public PropertyBag Properties { get; set; } = new PropertyBag();
	} 
}
