/*
 * Holds an optional bounding box and a list of polygons, read from the children of the given
 * element and written back under a GeographicLimit element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class GeographicLimit
    {
        public BoundingBox BoundingBox { get; set; }
        public List<Polygon> Polygons { get; set; }

        public GeographicLimit()
        {
        }

        public GeographicLimit(XElement el)
        {
            var boundingBoxElement = el.Element("BoundingBox");
            if (boundingBoxElement != null)
            {
                BoundingBox = new BoundingBox(boundingBoxElement);
            }
            // After this constructor Polygons is a list, which is empty when there are no Polygon
            // children.
            Polygons = el.Elements("Polygon").Select(p => new Polygon(p)).ToList();
        }

        internal XElement GetXml()
        {
            var el = new XElement("GeographicLimit");
            if (BoundingBox != null)
            {
                el.Add(BoundingBox.GetXml());
            }
            // With neither a bounding box nor polygons, the result is an empty GeographicLimit
            // element.
            if (Polygons.Any())
            {
                el.Add(Polygons.Select(p => p.GetXml()));
            }

            return el;
        }
    }
}
