/*
 * Builds an electronic publication entry from a catalogue XML element and writes it back out. The
 * base constructor reads the shared ShortName and Metadata fields first, and this constructor then
 * reads the edition, file, size, hash, keyword and update fields from the same Metadata child.
 * GetXml rebuilds the element under the root name ElectronicPublications and emits the optional
 * update elements only when they hold a value. A parsed entry therefore serializes back with the
 * same optional elements, except that an empty LastUpdateWeekNumber is dropped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class AENPPublication : DigitalProduct
    {
        public string EditionNumber { get; set; }
        public DateTimeOffset EditionDate { get; set; }
        public string PublicationFileName { get; set; }
        public string EditionName { get; set; }
        public long ProductDownloadSizeKB { get; set; }
        public string PublicationHash { get; set; }
        public DateTimeOffset? LastUpdateDate { get; set; }
        public string LastUpdateWeekNumber { get; set; }

        public AENPPublication(XElement el)
            : base(el)
        {
            var metadata = el.Element("Metadata");

            EditionNumber = metadata.Element("EditionNumber").Value;
            // EditionDate is day-first. For example, "05/03/2021" gives 5 March 2021 at midnight
            // with a zero offset, because AssumeUniversal applies when the text has no offset. Any
            // other layout throws FormatException.
            EditionDate = DateTimeOffset.ParseExact(metadata.Element("EditionDate").Value, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
            PublicationFileName = metadata.Element("PublicationFileName").Value;
            EditionName = metadata.Element("EditionName").Value;
            // The explicit conversion parses with XmlConvert, so the text must be an integer. A
            // missing element throws ArgumentNullException.
            ProductDownloadSizeKB = (long) metadata.Element("ProductDownloadSizeKB");
            PublicationHash = metadata.Element("PublicationHash").Value;
            var lastUpdateDateElement = metadata.Element("LastUpdateDate");
            if (lastUpdateDateElement != null)
            {
                // LastUpdateDate uses the year-first layout "yyyy-MM-dd", unlike the day-first
                // EditionDate, and GetXml writes it back the same way.
                LastUpdateDate = DateTimeOffset.ParseExact(lastUpdateDateElement.Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
            }
            // An absent element becomes an empty string rather than null, and GetXml treats an
            // empty string as absent.
            LastUpdateWeekNumber = metadata.Element("LastUpdateWeekNumber")?.Value ?? "";

            var searchKeywordsElement = metadata.Element("SearchKeywords");
            SearchKeywords = searchKeywordsElement?.Elements("Keyword").Select(e => e.Value).ToList();
            // Keywords become an empty list when absent, so GetXml can enumerate them without a
            // null check. An empty list is written as an empty SearchKeywords element.
            if (SearchKeywords == null)
            {
                SearchKeywords = new List<string>();
            }
        }

        internal override XElement GetXml()
        {
            // XElement ignores null content, which is how the optional LastUpdate elements are
            // left out.
            return new XElement("ElectronicPublications",
                new XElement("ShortName", ShortName),
                new XElement("Metadata",
                    new XElement("DatasetTitle", DatasetTitle),
                    GeographicLimit.GetXml(),
                    new XElement("SAP_IPN", SapIpn),
                    new XElement("CatalogueNumber", CatalogueNumber),
                    Status.GetXml(),
                    new XElement("EditionNumber", EditionNumber),
                    new XElement("EditionDate", EditionDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)),
                    new XElement("PublicationFileName", PublicationFileName),
                    new XElement("EditionName", EditionName),
                    new XElement("ProductDownloadSizeKB", ProductDownloadSizeKB),
                    new XElement("PublicationHash", PublicationHash),
                    new XElement("SearchKeywords", SearchKeywords.Select(k => new XElement("Keyword", k))),
                    LastUpdateDate.HasValue ? new XElement("LastUpdateDate", LastUpdateDate.Value.ToString("yyyy-MM-dd")) : null,
                    !String.IsNullOrEmpty(LastUpdateWeekNumber) ? new XElement("LastUpdateWeekNumber", LastUpdateWeekNumber) : null,
                    new XElement("eNPCategory")
                ));
        }
    }
}
