using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ucsx.CataloguePricing
{
    /// <summary>
    /// A unit of sale from the catalogue's &lt;Prices&gt;: &lt;Price&gt;&lt;Name/&gt;&lt;Title/&gt;&lt;ForSale/&gt;
    /// &lt;RRP Months="12" Currency="USD"&gt;100.00&lt;/RRP&gt;…&lt;/Price&gt;.
    /// </summary>
    public class UnitOfSale
    {
        public string Name { get; private set; }
        public string Title { get; private set; }
        public bool ForSale { get; private set; }

        private readonly List<(int Months, string Currency, decimal Rrp)> _prices;

        public UnitOfSale(XElement price)
        {
            Name = price.ChildValue("Name");
            Title = price.ChildValue("Title");
            ForSale = price.ChildBoolValue("ForSale");
            _prices = price.Elements("RRP").Select(e => ((int)e.Attribute("Months"), (string)e.Attribute("Currency"),
                decimal.Parse(e.Value, CultureInfo.InvariantCulture))).ToList();
        }

        /// <summary>
        /// The price for a licence period, or null when the unit is not sold for that period.
        /// </summary>
        internal (string Currency, decimal Rrp)? PriceFor(int months)
        {
            foreach (var p in _prices.Where(p => p.Months == months))
            {
                return (p.Currency, p.Rrp);
            }
            return null;
        }
    }
}
