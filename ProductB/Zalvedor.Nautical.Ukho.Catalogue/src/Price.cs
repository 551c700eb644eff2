/*
 * Currency and recommended retail price read from a Price element. Enum.Parse on Currency is
 * case-sensitive and throws on an unknown name, and RRP must be an XML decimal.
 */
using System;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public class Price
    {
        public Currency Currency { get; set; }
        public decimal RRP { get; set; }

        public Price()
        {
        }

        public Price(Currency currency, decimal rRP)
        {
            this.Currency = currency;
            RRP = rRP;
        }

        public Price(XElement el)
        {
            Currency = (Currency)Enum.Parse(typeof(Currency), el.Element("Currency").Value);
            RRP = (decimal)el.Element("RRP");
        }
    }
}
