using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ucsx.CataloguePricing
{
    /// <summary>
    /// The units of sale of a catalogue by name; empty when the catalogue has no prices.
    /// </summary>
    public class Pricing
    {
        private readonly Dictionary<string, UnitOfSale> _units;

        public Pricing()
        {
            _units = new Dictionary<string, UnitOfSale>();
        }

        public Pricing(XElement prices)
        {
            _units = prices.Elements("Price").Select(p => new UnitOfSale(p)).ToDictionary(u => u.Name);
        }

        public bool IsAUnitOfSale(string name)
        {
            return name != null && _units.ContainsKey(name);
        }

        public UnitOfSale GetUnit(string name)
        {
            return _units[name];
        }
    }
}
