/*
 * Parses a product's status block: a required ChartStatus with its date, plus optional
 * replacement, replaced-by, additional-coverage and cancellation details. Each optional list stays
 * null when its wrapper element is absent and becomes a list, possibly empty, when the wrapper is
 * present. GetXml writes a wrapper back only for non-null lists, so whether each optional block is
 * present survives a round trip.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class Status
    {
        public ChartStatus ChartStatus { get; set; }
        public DateTimeOffset Date { get; set; }
        public List<string> ReplacedBy { get; set; }
        public List<string> AdditionalCoverage { get; set; }
        public List<Replaces> ReplacesList { get; set; }
        public DateTimeOffset? ToBeCancelled { get; set; }

        public Status()
        {
        }

        public Status(XElement el)
        {
            var chartStatusElement = el.Element("ChartStatus");
            // Enum.TryParse also accepts a numeric string, so a number parses even if no member
            // has that value. Other unrecognized text throws ArgumentOutOfRangeException with
            // "Status" as the parameter name and the text as the message.
            if (Enum.TryParse(chartStatusElement.Value, out ChartStatus res))
            {
                ChartStatus = res;
            }
            else
            {
                throw new ArgumentOutOfRangeException("Status", chartStatusElement.Value);
            }
            // The status date comes from the ChartStatus date attribute, not from a child element.
            // A missing attribute throws NullReferenceException.
            Date = DateTimeOffset.ParseExact(chartStatusElement.Attribute("date").Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
            var replacedByList = el.Element("ReplacedByList");
            if (replacedByList != null)
                ReplacedBy = replacedByList.Elements("ReplacedBy").Select(e => e.Value).ToList();
            // The variable is reused here for the ReplacesList wrapper, which holds full Replaces
            // entries with dates rather than plain IDs.
            replacedByList = el.Element("ReplacesList");
            if (replacedByList != null)
                ReplacesList = replacedByList.Elements("Replaces").Select(r => new Replaces(r)).ToList();
            var additionalCoverage = el.Element("AdditionalCoverage");
            if (additionalCoverage != null)
                AdditionalCoverage = additionalCoverage.Elements("ID").Select(c => c.Value).ToList();
            var toBeCancelled = el.Element("ToBeCancelled");
            // ToBeCancelled stays null when the element is absent and is then omitted by GetXml.
            if(toBeCancelled != null)
                ToBeCancelled = DateTimeOffset.ParseExact(toBeCancelled.Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);

        }

        internal XElement GetXml()
        {
            return new XElement("Status",
                new XElement("ChartStatus",
                    new XAttribute("date", Date.ToString("yyyy-MM-dd")),
                    ChartStatus.ToString()
                ),
                ReplacedBy != null ? new XElement("ReplacedByList", ReplacedBy.Select(r => new XElement("ReplacedBy", r))) : null,
                ReplacesList != null ? new XElement("ReplacesList", ReplacesList.Select(r => r.GetXml())) : null,
                AdditionalCoverage != null ? new XElement("AdditionalCoverage", AdditionalCoverage.Select(c => new XElement("ID", c))) : null,
                ToBeCancelled != null ? new XElement("ToBeCancelled", ToBeCancelled.Value.ToString("yyyy-MM-dd")) : null);
        }
    }
}
