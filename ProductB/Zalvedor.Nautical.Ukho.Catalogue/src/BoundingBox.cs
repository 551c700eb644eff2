/*
 * Holds a coverage box's four limits, read from child elements of an XML element and written back
 * by GetXml under a BoundingBox element in north, south, east, west order.
 */
using System.Globalization;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    /// <summary>
    /// Coverage limits in degrees.
    /// </summary>
    public class BoundingBox
    {
        public double NorthLimit { get; set; }
        public double SouthLimit { get; set; }
        public double EastLimit { get; set; }
        public double WestLimit { get; set; }

        /// <summary>
        /// Leaves every limit at 0 until the properties are set.
        /// </summary>
        public BoundingBox()
        {
        }

        /// <summary>
        /// The explicit casts throw if any limit element is missing or not a number; they use XML
        /// number rules, so the current culture does not change how values parse.
        /// </summary>
        public BoundingBox(XElement el)
        {
            NorthLimit = (double)el.Element("NorthLimit");
            SouthLimit = (double)el.Element("SouthLimit");
            EastLimit = (double)el.Element("EastLimit");
            WestLimit = (double)el.Element("WestLimit");
        }

        internal XElement GetXml()
        {
            // The three sections handle positive, negative and zero values, so 0 writes "0"
            // instead of the empty string "#.#" would give, and 0.5 writes ".5".
            var format = "#.#######;-#.#######;0";
            // Values round to seven decimals, so -12.34567891 writes "-12.3456789".
            return new XElement("BoundingBox",
                new XElement("NorthLimit", NorthLimit.ToString(format, CultureInfo.InvariantCulture)),
                new XElement("SouthLimit", SouthLimit.ToString(format, CultureInfo.InvariantCulture)),
                new XElement("EastLimit", EastLimit.ToString(format, CultureInfo.InvariantCulture)),
                new XElement("WestLimit", WestLimit.ToString(format, CultureInfo.InvariantCulture)));
        }
    }
}
