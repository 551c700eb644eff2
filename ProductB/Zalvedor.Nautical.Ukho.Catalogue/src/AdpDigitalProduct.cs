/*
 * Shared base for ADP products that add only an edition number, an edition date and optional
 * keywords to the common fields. Subclass constructors overwrite _productElementName after this
 * constructor has run. GetXml reads the field at call time, so the output root element carries the
 * subclass name.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public abstract class AdpDigitalProduct : DigitalProduct
    {
        /// <summary>
        /// Root element name used by GetXml. It defaults to DigitalProduct and is replaced in
        /// subclass constructors.
        /// </summary>
        protected string _productElementName;

        public string EditionNumber { get; set; }
        public DateTimeOffset EditionDate { get; set; }

        public AdpDigitalProduct(XElement el)
                : base(el)
        {
            _productElementName = "DigitalProduct";

                var metadata = el.Element("Metadata");

                EditionNumber = metadata.Element("EditionNumber").Value;
                EditionDate = DateTimeOffset.ParseExact(metadata.Element("EditionDate").Value, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);

                var searchKeywords = metadata.Element("SearchKeywords");
                // Unlike AENPPublication, SearchKeywords stays null when the element is absent.
                // GetXml then omits SearchKeywords entirely instead of writing an empty element.
                SearchKeywords = searchKeywords?.Elements("Keyword").Select(e => e.Value).ToList();
        }

        internal override XElement GetXml()
        {
            return new XElement(_productElementName,
                new XElement("ShortName", ShortName),
                new XElement("Metadata",
                    new XElement("DatasetTitle", DatasetTitle),
                    GeographicLimit.GetXml(),
                    new XElement("SAP_IPN", SapIpn),
                    new XElement("CatalogueNumber", CatalogueNumber),
                    Status.GetXml(),
                    new XElement("EditionNumber", EditionNumber),
                    new XElement("EditionDate", EditionDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)),
                    SearchKeywords == null ? null : new XElement("SearchKeywords", SearchKeywords.Select(k => new XElement("Keyword", k)))
                ));
        }
    }
}
