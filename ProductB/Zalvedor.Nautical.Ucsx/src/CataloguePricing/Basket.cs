/*
 * Holds a provider's priced basket items together with the catalogue week and date they were
 * priced against, in the currency given at construction.
 */
namespace Zalvedor.Nautical.Ucsx.CataloguePricing
{
    using System.Collections.Generic;
    using System.Linq;

    using Zalvedor.Nautical.Ucsx.Model;

    public class Basket
    {        
        public string Provider { get; }
        public WeekNumber CatalogueWeek { get; set; }
        public System.DateTime CatalogueDate { get; set; }

        public List<BasketItem> Items { get; set; }
     
        /// <summary>
        /// Only items with an RRP are summed; an empty or unpriced basket gives 0, not null.
        /// </summary>
        public decimal? Total => this.Items.Where(i => i.RRP.HasValue).Sum(i => i.RRP.Value);

        public string Currency { get; }

        public Basket(string provider, string currency)
        {
            this.Provider = provider;
            this.Currency = currency;

            this.Items = new List<BasketItem>();
        }
    }
}
