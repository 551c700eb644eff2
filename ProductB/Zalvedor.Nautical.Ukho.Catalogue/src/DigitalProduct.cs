/*
 * Holds the fields that every catalogue product shares and reads them from a product element and
 * its Metadata child. Each subclass runs this constructor first, then reads its own fields and
 * supplies GetXml.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public abstract class DigitalProduct
    {

        internal abstract XElement GetXml();

        public string ShortName { get; set; }
        public string DatasetTitle { get; set; }
        public GeographicLimit GeographicLimit { get; set; }
        public string SapIpn { get; set; }
        public string CatalogueNumber { get; set; }
        public Status Status { get; set; }
        public List<string> SearchKeywords { get; set; }

        public DigitalProduct()
        {
        }

        /// <summary>
        /// ShortName, Metadata, DatasetTitle, SAP_IPN and CatalogueNumber must all be present, or
        /// .Value throws NullReferenceException.
        /// </summary>
        public DigitalProduct(XElement el)
        {
            ShortName = el.Element("ShortName").Value;
            var metadata = el.Element("Metadata");
            DatasetTitle = metadata.Element("DatasetTitle").Value;
            GeographicLimit = new GeographicLimit(metadata.Element("GeographicLimit"));
            SapIpn = metadata.Element("SAP_IPN").Value;
            CatalogueNumber = metadata.Element("CatalogueNumber").Value;
            Status = new Status(metadata.Element("Status"));
        }
    }
}
