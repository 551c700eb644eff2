/*
 * Groups coverage polygons into one extent and offers a combined bounding rectangle, an
 * intersection test and an XML round trip. The XML form is a Coverages element with one Coverage
 * child per polygon. The bounding rectangle is built lazily by unioning the polygons' rectangles.
 */
using Zalvedor.Core.Geo;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ucsx.Model
{
    public class Extent
    {
        readonly private CoveragePolygon[] _areas;

        /// <summary>
        /// The union is cached only while it is non-empty, so an extent with no polygons, or only
        /// empty ones, repeats the loop on every read.
        /// </summary>
        public CylRect BoundingCylRect
        {
            get
            {
                if (_boundingCylRect.IsEmpty)
                {
                    foreach (var area in _areas)
                    {
                        _boundingCylRect = _boundingCylRect.Union( area.BoundingCylRect );
                    }
                }

                return _boundingCylRect;
            }
        }

        public Extent( IEnumerable<CoveragePolygon> areas )
        {
            // Copied to an array, so later changes to the source sequence do not affect this
            // extent.
            _areas = areas.ToArray();
        }

        public IEnumerable<CoveragePolygon> Polygons
        {
            get { return _areas; }
        }

        private CylRect _boundingCylRect = CylRect.Empty;

        /// <summary>
        /// True as soon as any polygon's exterior-based area intersects the other area; an extent
        /// with no polygons returns false.
        /// </summary>
        public bool Intersects( GeoArea_Rhumb other )
        {
            return _areas.Any( a => a.Area.Intersects( other ) );
        }

        public XElement ToXElement()
        {
            return new XElement("Coverages", _areas.Select(a => a.ToXElement()));
        }

        public static Extent FromXElement( XElement xElement )
        {
            return new Extent( xElement.Elements("Coverage").Select(CoveragePolygon.FromXElement) );
        }
    }
}
