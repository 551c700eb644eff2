/*
 * Reads the ADP metadata fields directly from a Metadata element into settable properties. A
 * missing required element throws NullReferenceException at .Value, and EditionDate must be
 * day-first.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class AdpMetadata : IMetadata
    {
        public AdpMetadata(XElement el)
        {
            DatasetTitle = el.Element("DatasetTitle").Value;

            // The Metadata element itself is passed, so BoundingBox and Polygon are looked up as
            // its direct children. DigitalProduct, by contrast, passes the GeographicLimit child.
            GeographicLimit = new GeographicLimit(el);

            SAP_IPN = el.Element("SAP_IPN").Value;
            CatalogueNumber = el.Element("CatalogueNumber").Value;

            Status = new Status(el.Element("Status"));

            EditionNumber = el.Element("EditionNumber").Value;
            EditionDate = DateTimeOffset.ParseExact(el.Element("EditionDate").Value, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
        }

        public string DatasetTitle { get; set; }
        public GeographicLimit GeographicLimit { get; set; }
        public string SAP_IPN { get; set; }
        public string CatalogueNumber { get; set; }
        public Status Status { get; set; }
        public string EditionNumber { get; set; }
        public DateTimeOffset EditionDate { get; set; }
    }
}
