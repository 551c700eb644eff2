using System.Collections.Generic;
using System.Linq;

namespace Zalvedor.Nautical.Ucsx.CataloguePricing
{
    /// <summary>
    /// One line of a basket: a cell or a unit of sale, for a licence period in months.
    /// </summary>
    public class BasketItem
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int? Period { get; set; }
        public decimal? RRP { get; set; }
        public string Currency { get; set; }
        public long? Scale { get; set; }
        public ItemStatus Status { get; set; }
        public IntendedUsage IntendedUsage { get; set; }
        public List<BasketItem> SubItems { get; set; } = new List<BasketItem>();

        public BasketItem()
        {
        }

        /// <summary>
        /// Copies the item and its sub-items, so changing the copy leaves the original as it was.
        /// </summary>
        public BasketItem(BasketItem other)
        {
            Name = other.Name;
            Description = other.Description;
            Period = other.Period;
            RRP = other.RRP;
            Currency = other.Currency;
            Scale = other.Scale;
            Status = other.Status;
            IntendedUsage = other.IntendedUsage;
            SubItems = other.SubItems.Select(s => new BasketItem(s)).ToList();
        }
    }

    public enum ItemStatus
    {
        Unchanged,
        Ignored,
        UnknownItem,
        Suppressed,
        NotForSale,
        PromotedToUnit
    }

    /// <summary>
    /// The navigational purpose, the third character of a cell name.
    /// </summary>
    public enum IntendedUsage
    {
        Unknown,
        Overview,
        General,
        Coastal,
        Approach,
        Harbour,
        Berthing
    }
}
