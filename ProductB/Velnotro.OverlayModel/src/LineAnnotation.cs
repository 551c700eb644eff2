/*
 * Line overlay data: one segment from Start to End, with a name, a note and a chart visibility
 * flag.
 */
using Zalvedor.Core.Geo;
using System;

namespace Velnotro.OverlayModel
{
	public class LineAnnotation : IOverlay
	{
		public OverlayType Type
		{
			get { return OverlayType.Line; }
		}
		public Guid Id { get; set; }
		public int ZOrder { get; set; }
		public string Name { get; set; }
		public SPoint Start { get; set; }
		public SPoint End { get; set; }
		public string Note { get; set; }
		public bool ShowOnChart { get; set; }
	} 
}
