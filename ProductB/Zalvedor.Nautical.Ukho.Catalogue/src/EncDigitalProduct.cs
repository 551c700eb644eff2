/*
 * Parses an ENC cell entry from catalogue XML and writes it back under an ENC root. After the base
 * constructor reads the shared fields, this constructor reads scale, unit, folios, usage, edition
 * and update numbers, issue dates and an optional CD pair from the same Metadata child. Elements
 * are looked up by name, so their order in the input does not matter. GetXml writes them in one
 * fixed order and emits the optional ones only when they are set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class EncDigitalProduct : DigitalProduct
    {
        public long Scale { get; set; }
        public string Unit { get; set; }
        public string DSNM { get; set; }
        public IntendedUsage Usage { get; set; }
        public int Edition { get; set; }
        public int Update { get; set; }
        public DateTimeOffset BaseIssueDate { get; set; }
        public DateTimeOffset? LastUpdateIssueDate { get; set; }
        public int? LastReissueUpdate { get; set; }
        public List<string> Folios { get; set; }
        /// <summary>
        /// CD pairs the CD/Base value with the CD/Update value, and the latter is stored as Weekly.
        /// </summary>
        public (int Base, int Weekly)? CD { get; set; }

        public EncDigitalProduct()
        {
        }

        public EncDigitalProduct(XElement el)
            : base(el)
        {
            var metadata = el.Element("Metadata");

            // The explicit conversions throw ArgumentNullException when the element is missing and
            // FormatException when its text is not a number.
            Scale = (long)metadata.Element("Scale");

            var unitElement = metadata.Element("Unit");
            if (unitElement != null)
            {
                Unit = unitElement.Element("ID").Value;
            }
            else
            {
                // Without a Unit element the unit defaults to the short name. GetXml always writes
                // Unit, so a round trip adds the element explicitly.
                Unit = ShortName;
            }
            DSNM = metadata.Element("DSNM").Value;
            // Each Folio contributes its ID text, and no Folio elements give an empty list.
            Folios = metadata.Elements("Folio").Select(f => f.Element("ID").Value).ToList();
            // Enum.Parse accepts either a member name or its number. GetXml writes the number, so
            // a name in the input comes back as an integer.
            Usage = (IntendedUsage)Enum.Parse(typeof(IntendedUsage), metadata.Element("Usage").Value);
            Edition = (int)metadata.Element("Edtn");
            Update = (int)metadata.Element("UPDN");
            // Base_isdt is required and year-first. For example, "2021-03-05" is 5 March 2021 at
            // offset zero.
            BaseIssueDate = DateTimeOffset.ParseExact(metadata.Element("Base_isdt").Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
            var lastReissueUpdate = metadata.Element("Last_reissue_UPDN");
            if (lastReissueUpdate != null)
                LastReissueUpdate = (int)lastReissueUpdate;
            var lastUpdateIssueDate = metadata.Element("Last_update_isdt");
            if (lastUpdateIssueDate != null)
                LastUpdateIssueDate = DateTimeOffset.ParseExact(lastUpdateIssueDate.Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
            var cdElement = metadata.Element("CD");
            if (cdElement != null)
                CD = ((int)cdElement.Element("Base"), (int)cdElement.Element("Update"));
        }

        internal override XElement GetXml()
        {
            return new XElement("ENC",
                new XElement("ShortName", ShortName),
                new XElement("Metadata",
                    new XElement("DatasetTitle", DatasetTitle),
                    new XElement("Scale", Scale),
                    GeographicLimit.GetXml(),
                    Folios.Select(f => new XElement("Folio", new XElement("ID", f))),
                    new XElement("SAP_IPN", SapIpn),
                    new XElement("CatalogueNumber", CatalogueNumber),
                    Status.GetXml(),
                    new XElement("Unit", new XElement("ID", Unit)),
                    new XElement("DSNM", DSNM),
                    new XElement("Usage", (int)Usage),
                    new XElement("Edtn", Edition),
                    new XElement("Base_isdt", BaseIssueDate.ToString("yyyy-MM-dd")),
                    new XElement("UPDN", Update),
                    LastUpdateIssueDate.HasValue ? new XElement("Last_update_isdt", LastUpdateIssueDate.Value.ToString("yyyy-MM-dd")) : null,
                    LastReissueUpdate.HasValue ? new XElement("Last_reissue_UPDN", LastReissueUpdate.Value) : null,
                    CD.HasValue ? new XElement("CD", new XElement("Base", CD.Value.Base), new XElement("Update", CD.Value.Weekly)) : null
                ));

        }
    }
}
