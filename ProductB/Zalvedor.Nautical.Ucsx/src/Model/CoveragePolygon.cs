/*
 * Models a coverage area as a list of rings, where the first ring is the exterior and any later
 * rings are holes. Rings can be built from space-separated "a,b" coordinate strings, and
 * ToXElement writes them back in the same form, one Vertices element per ring. The rhumb-line area
 * and the bounding rectangle are both derived from the exterior ring alone. The area is created
 * once and cached; the bounding rectangle is recomputed on each access.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Ucsx.Model
{
    public class CoveragePolygon
    {
        private List<List<SPoint>> _rings;
        /// <summary>
        /// Wraps the single exterior ring as a one-element ring sequence, so the polygon has no
        /// holes.
        /// </summary>
        public CoveragePolygon( IEnumerable<SPoint> exterior)
            : this(Enumerable.Repeat(exterior, 1))
        {
            
        }
        
        public CoveragePolygon(IEnumerable<IEnumerable<SPoint>> rings)
        {
            // Each ring is copied into its own list here, so the caller's sequences are enumerated
            // once, and any parse errors in lazily built rings are thrown at construction time.
            _rings = rings.Select( igp => igp.ToList() ).ToList();
        }

        /// <summary>
        /// Exterior uses First(), so a polygon built from zero rings throws when Exterior, Area or
        /// BoundingCylRect is read.
        /// </summary>
        public IList<SPoint> Exterior => _rings.First();
        public IEnumerable<IList<SPoint>> Holes => _rings.Skip( 1 );

        private GeoArea_Rhumb _gar;
        /// <summary>
        /// Created on first access from the exterior ring only, so holes do not affect area or
        /// intersection tests.
        /// </summary>
        public GeoArea_Rhumb Area => _gar ?? ( _gar = new GeoArea_Rhumb( Exterior ));

        /// <summary>
        /// Scans the exterior vertices in ICU units, starting from the first vertex's latitude and
        /// longitude, and returns CylRect.Empty when the exterior has no points; holes are ignored.
        /// </summary>
        public CylRect BoundingCylRect
        {
            get
            {
                if (!Exterior.Any())
                {
                    return CylRect.Empty;
                }

                int top = Exterior[0].GeodeticLatICU;
                int low = top;
                int left = Exterior[0].LonICU;
                int right = left;

                for (int i = 1; i < Exterior.Count; i++)
                {
                    var pt = Exterior[i];
                    top = Math.Max( top, pt.GeodeticLatICU );
                    low = Math.Min( low, pt.GeodeticLatICU );
                    left = Math.Max( left, pt.LonICU );
                    right = Math.Min( right, pt.LonICU );
                }

                return CylRect.FromICU( top, low, left, right );
            }
        }

        /// <summary>
        /// Each string is one ring, with vertices separated by single spaces and coordinates by
        /// commas, parsed with the invariant culture. For example, "10.5,20 11,21" gives two
        /// points, SPoint(10.5, 20) and SPoint(11, 21), in degrees; any values after the second in
        /// a vertex are ignored.
        /// </summary>
        public static CoveragePolygon FromRingCoordinateStrings(IEnumerable<string> rings)
        {
            var spaceArray = new char[] { ' ' };
            var commaArray = new char[] { ',' };

            return new CoveragePolygon(rings.Select( s => s.Split( spaceArray ).Select( gp =>
             {
                 var coords = gp.Split(commaArray).Select(coord => double.Parse(coord, CultureInfo.InvariantCulture)).ToArray();
                 return new SPoint(coords[0], coords[1], AngleUnits.Degrees);
             })));
        }

        /// <summary>
        /// Parses the text as XML and hands the element to the XElement overload.
        /// </summary>
        public static CoveragePolygon FromXElement( string coverage )
        {
            return FromXElement( XElement.Parse( coverage ) );
        }

        /// <summary>
        /// Each vertex is written as latitude then longitude, with at most five decimals and no
        /// trailing zeros: 10.123456 becomes "10.12346" and 20.0 becomes "20". The output is one
        /// Coverage element holding one Vertices element per ring.
        /// </summary>
        public XElement ToXElement()
        {
            return new XElement("Coverage", _rings.Select<List<SPoint>, XElement>( lgp => new XElement("Vertices", string.Join(" ", 
                lgp.Select<SPoint, string> (gp => string.Format(CultureInfo.InvariantCulture, "{0:0.#####},{1:0.#####}", gp.GeodeticLatDegs, gp.LonDegs)) )) ));
        }

        public static CoveragePolygon FromXElement( XElement xElement )
        {
            // Each Vertices element is read as one ring, in the order ToXElement writes them:
            // the exterior first, then any holes.
            return FromRingCoordinateStrings( xElement.Elements( "Vertices" ).Select( e => e.Value ) );
        }
    }
}
