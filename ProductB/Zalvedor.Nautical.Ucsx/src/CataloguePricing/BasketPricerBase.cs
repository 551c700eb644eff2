using System.Collections.Generic;
using Zalvedor.Nautical.Ucsx.CellCatalogue;

namespace Zalvedor.Nautical.Ucsx.CataloguePricing
{
    /// <summary>
    /// Turns a basket into priced items against a catalogue.
    /// </summary>
    public abstract class BasketPricerBase<T> where T : ICatalogue
    {
        protected T _catalogue;

        protected BasketPricerBase(T catalogue)
        {
            _catalogue = catalogue;
        }

        public abstract Basket AugmentBasket(Basket basket);

        /// <summary>
        /// Items that are sold as they stand (status Unchanged) get the unit's price for their
        /// period; every other item, and one sold for no such period, has no price.
        /// </summary>
        protected void UpdatePrices(List<BasketItem> items)
        {
            foreach (var item in items)
            {
                item.RRP = null;
                item.Currency = null;
                if (item.Status != ItemStatus.Unchanged || !item.Period.HasValue || !_catalogue.Pricing.IsAUnitOfSale(item.Name))
                {
                    continue;
                }
                var price = _catalogue.Pricing.GetUnit(item.Name).PriceFor(item.Period.Value);
                if (price.HasValue)
                {
                    item.Currency = price.Value.Currency;
                    item.RRP = price.Value.Rrp;
                }
            }
        }
    }
}
