/*
 * Records one replaced item. The element text is the ID and its year-first date attribute is the
 * replacement date, and GetXml writes the same shape back.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class Replaces
    {
        public string ID { get; set; }
        public DateTimeOffset Date { get; set; }

        public Replaces()
        {
        }

        public Replaces(XElement el)
        {
            // A missing date attribute throws NullReferenceException.
            Date = DateTimeOffset.ParseExact(el.Attribute("date").Value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
            ID = el.Value;
        }

        internal XElement GetXml()
        {
            return new XElement("Replaces", new XAttribute("date", Date.ToString("yyyy-MM-dd")), ID);
        }
    }
}
