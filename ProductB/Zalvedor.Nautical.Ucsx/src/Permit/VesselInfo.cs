/*
 * Holds a vessel's identifier and its customer identifier and converts them to and from a
 * VesselInfo XML element. The Stream overload reads the document root, and the string overload
 * parses an element; both then use the XElement reader.
 */
using System.IO;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ucsx.Permit
{
    public class VesselInfo
    {
        public string VesselId { get; set; }

        public string CustomerId { get; set; }

        public static VesselInfo ReadXml( Stream s )
        {
            return ReadXml( XDocument.Load(s).Root);
        }

        public static VesselInfo ReadXml( string xml )
        {
            return ReadXml( XElement.Parse(xml) );
        }

        /// <summary>
        /// Element returns null for a missing child, so reading .Value throws
        /// NullReferenceException when VesselId or CustomerId is absent.
        /// </summary>
        public static VesselInfo ReadXml( XElement el)
        {
            return new VesselInfo()
            {
                VesselId = el.Element( "VesselId" ).Value,
                CustomerId = el.Element( "CustomerId" ).Value
            };
        }

        /// <summary>
        /// Writes CustomerId before VesselId; ReadXml looks elements up by name, so the order does
        /// not matter when reading back.
        /// </summary>
        public XElement GetXml()
        {
            return new XElement( "VesselInfo",
                new XElement( "CustomerId", CustomerId ),
                new XElement( "VesselId", VesselId ) );
        }
    }
}
