/*
 * Holds one sellable catalogue unit read from XML. The XElement constructor fills its fields,
 * durations and sub-units. IsSoldFor and PriceFor look up a duration by its month count. GetXml
 * writes the unit back with the same element names but omits pro-rata durations, so a
 * read-then-write round trip can drop them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class UnitOfSale
    {
        public string ID { get; set; }
        public string SapIpn { get; set; }
        public string CatalogueNumber { get; set; }
        public string Title { get; set; }
        public string Usage { get; set; }
        public string UnitType { get; set; }
        public GeographicLimit GeographicLimit { get; set; }
        public List<Duration> Durations { get; set; }
        public ForSaleStatus ForSaleStatus { get; set; }
        public List<string> SubUnits { get; set; }

        public UnitOfSale() { }
        /// <summary>
        /// Each child read through .Value must be present; a missing element makes Element return
        /// null and the read throw NullReferenceException.
        /// </summary>
        public UnitOfSale(XElement el)
        {
            ID = el.Element("ID").Value;
            SapIpn = el.Element("SAPIPN").Value;
            CatalogueNumber = el.Element("CatalogueNumber").Value;
            Title = el.Element("Title").Value;
            Usage = el.Element("Usage").Value;
            UnitType =  el.Element("UnitType").Value;
            GeographicLimit = new GeographicLimit(el.Element("GeographicLimit"));
            this.Durations = el
                .Elements("Duration")
                .Select(d => new Duration(d))
                .ToList();
            // Parsing ignores case, so "yes" or "forsale" both give ForSale; an unknown name
            // throws ArgumentException.
            ForSaleStatus = (ForSaleStatus) Enum.Parse(typeof(ForSaleStatus), el.Element("Status").Value, true);
            // SubUnit must exist even when empty; its Unit children become the list in document
            // order.
            this.SubUnits = el.Element("SubUnit")
                .Elements("Unit")
                .Select(u => u.Value)
                .ToList();
        }

        /// <summary>
        /// Matches exact month counts only: with durations of 3 and 12, IsSoldFor(6) is false.
        /// </summary>
        public bool IsSoldFor(int requested)
        {
            return Durations.Any(d => d.Months == requested);
        }

        /// <summary>
        /// Takes the first duration whose month count equals the argument; IsSoldFor tells whether
        /// one exists.
        /// </summary>
        public Price PriceFor(int duration)
        {
            return Durations.FirstOrDefault(p => p.Months == duration).Price;
        }

        internal XElement GetXml()
        {
            return new XElement("UnitOfSale",
                new XElement("ID", ID),
                new XElement("SAPIPN", SapIpn),
                new XElement("CatalogueNumber", CatalogueNumber),
                new XElement("Title", Title),
                new XElement("Usage", Usage),
                new XElement("UnitType", UnitType.ToString()),
                GeographicLimit.GetXml(),
                Durations.Where(d => !d.ProRata).Select(d => d.GetXml()),
                new XElement("Status", ForSaleStatus.ToString()),
                new XElement("SubUnit",
                    SubUnits.Select(s => new XElement("Unit", s))));
        }
    }
}
