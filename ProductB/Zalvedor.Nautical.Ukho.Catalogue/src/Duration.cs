/*
 * Value type that pairs a subscription length in months with its price, read from a Price element
 * and written back under a Duration wrapper.
 */
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public struct Duration
    {
        public int Months { get; set; }
        public Price Price { get; set; }

        internal bool ProRata { get; set; }

        public Duration(XElement el)
        {
            var price = el.Element("Price");

            // NumberOfMonths sits inside Price/Period. A missing Period throws
            // NullReferenceException.
            Months = (int)price.Element("Period").Element("NumberOfMonths");
            Price = new Price(price);
            ProRata = false;
        }

        /// <summary>
        /// ProRata is not written. A default Duration with a null Price writes empty Currency and
        /// RRP elements.
        /// </summary>
        internal XElement GetXml()
        {
            return new XElement("Duration",
                new XElement("Price",
                    new XElement("Period",
                        new XElement("NumberOfMonths", Months)),
                    new XElement("Currency", Price?.Currency),
                    new XElement("RRP", Price?.RRP)
                 ));
        }
    }
}
