/*
 * Stores a ring of latitude/longitude points read from Position elements, keeping their order, and
 * writes them back with a fixed number format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class Polygon
    {
        public class Point
        {
            public double lat { get; set; }

            public double lon { get; set; }

            public Point()
            {
            }

            public Point(double lat, double lon)
            {
                this.lat = lat;
                this.lon = lon;
            }
        }

        public List<Point> Positions { get; set; }

        public Polygon()
        {
        }

        public Polygon(XElement polygonElement)
        {
            // The double conversions use XmlConvert, so values need a dot as the decimal separator
            // whatever the culture. A missing latitude or longitude attribute throws
            // ArgumentNullException.
            Positions = polygonElement.Elements("Position").Select(p => new Point((double)p.Attribute("latitude"), ((double)p.Attribute("longitude")))).ToList();
        }

        /// <summary>
        /// Digits past the seventh are rounded. For example, 1.23456789 is written as "1.2345679".
        /// </summary>
        internal XElement GetXml()
        {
            // Writes up to 7 decimals and drops trailing zeros, so 51.5000000 becomes "51.5". The
            // invariant culture's decimal separator is used.
            return new XElement("Polygon", Positions.Select(p => new XElement("Position", new XAttribute("latitude", p.lat.ToString("0.#######", CultureInfo.InvariantCulture)), new XAttribute("longitude", p.lon.ToString("0.#######", CultureInfo.InvariantCulture)))));
        }
    }
}
