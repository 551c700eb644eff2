/*
 * Point overlay data: one Position with a name, a note, a symbol string and a chart visibility
 * flag.
 */
using Zalvedor.Core.Geo;
using System;

namespace Velnotro.OverlayModel
{
    public class PointAnnotation : IOverlay
    {
        public OverlayType Type
        {
            get { return OverlayType.Point; }
        }
        public Guid Id { get; set; }
        public int ZOrder { get; set; }
        public string Name { get; set; }
        public bool ShowOnChart { get; set; }
        public SPoint Position { get; set; }
        public string Note { get; set; }
        public string Symbol { get; set; }
    }
}
