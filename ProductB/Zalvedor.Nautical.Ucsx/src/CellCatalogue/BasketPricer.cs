/*
 * Prices a basket against a cell catalogue: each item is copied and classified by whether its name
 * is a cell, a unit of sale or neither, and cells that belong to a multi-cell or differently named
 * unit are gathered under one unit item. A resolver built from the catalogue's cells supplies each
 * unit's cells. The base class's UpdatePrices runs last on the finished list, which is returned in
 * a new basket stamped with the catalogue's week and date.
 */
namespace Zalvedor.Nautical.Ucsx.CellCatalogue
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CataloguePricing;
    using Model;

    public class BasketPricer : CataloguePricing.BasketPricerBase<Catalogue>
    {
        private readonly UnitResolver _unitResolver;

        public BasketPricer(Catalogue cat) 
            : base(cat)
        {
            _unitResolver = new UnitResolver(cat);
        }

        /// <summary>
        /// Items are handled in input order and a unit item is created on first use, so a unit
        /// named directly earlier in the basket also collects later cells of that unit as
        /// sub-items.
        /// </summary>
        public override Basket AugmentBasket(Basket basket)
        {
            var augmentedItems = new List<BasketItem>();
            foreach (var newItem in basket.Items)
            {
                var item = new BasketItem(newItem);
                // Ignored items are kept but lose their price and currency.
                if (item.Status == ItemStatus.Ignored)
                {
                    item.RRP = null;
                    item.Currency = null;
                    augmentedItems.Add(item);
                    continue;
                }

                var cat_cell = this._catalogue.GetCell(item.Name);
                if (cat_cell == null)
                {
                    // A name that is not a cell but is a unit of sale stays as that unit; its
                    // sub-items are reset to Unchanged and its status follows the unit's ForSale
                    // flag.
                    if (this._catalogue.Pricing.IsAUnitOfSale(item.Name))
                    {
                        //possible replaced unit
                        foreach (var subItem in item.SubItems)
                        {
                            subItem.Status = ItemStatus.Unchanged;
                        }

                        var uos = this._catalogue.Pricing.GetUnit(item.Name);
                        var status = uos.ForSale ? ItemStatus.Unchanged : ItemStatus.NotForSale;
                        item.Status = status;
                        item.Description = uos.Title;
                        augmentedItems.Add(item);
                        continue;
                    }

                    item.Status = ItemStatus.UnknownItem;
                    augmentedItems.Add(item);
                    continue;
                }

                item.Description = cat_cell.Title;
                item.Scale = cat_cell.Scale;
                item.IntendedUsage = GetIntendedUsage(cat_cell.Name);

                if (cat_cell.Suppressed)
                {
                    item.Status = ItemStatus.Suppressed;
                    augmentedItems.Add(item);
                }
                else if (this._catalogue.Pricing.IsAUnitOfSale(cat_cell.Unit))
                {
                    var uos = this._catalogue.Pricing.GetUnit(cat_cell.Unit);
                    var cellNames = this._unitResolver.ResolveUnitCells(uos.Name);

                    // True when the unit has at least two cells; an unknown unit resolves to no
                    // cells and counts as single.
                    var sales_cells = cellNames.Skip(1).Any();
                    var named_cell = uos.Name == cat_cell.Name;
                    var status = uos.ForSale ? ItemStatus.Unchanged : ItemStatus.NotForSale;

                    // For example, unit U with cells A and B: whichever of A or B is seen first
                    // creates U with that cell's period, and both become PromotedToUnit sub-items
                    // of it.
                    if (sales_cells || !named_cell)
                    {
                        //unit has more than one, so build this into a unit of sale
                        var unitItem = augmentedItems.FirstOrDefault(i => i.Name == uos.Name);
                        if (unitItem == null)
                        {
                            unitItem = new BasketItem
                            {
                                Name = uos.Name,
                                Period = item.Period,
                                Description = uos.Title,
                                Status = status
                            };

                            augmentedItems.Add(unitItem);
                        }

                        item.Status = ItemStatus.PromotedToUnit;
                        item.Description = cat_cell.Title; // set the title here incase the unit is promoted for another reason
                    
                        unitItem.SubItems.Add(item);
                    }
                    else
                    {
                        //normal items
                        augmentedItems.Add(item);
                        item.Status = status;
                        item.Description = uos.Title;
                    }
                }
                else 
                {
                    item.Status = ItemStatus.NotForSale;
                    augmentedItems.Add(item);
                }
            }

            //if promoted to unit, make sure the period is max of all cells,
            //(the above will just take the first)
            foreach (var i in augmentedItems.Where(i => i.SubItems.Any(s => s.Status == ItemStatus.PromotedToUnit)))
            {
                // Unit items take the largest period among their promoted sub-items, with nulls
                // counting as 0; periods 3 and 12 give 12.
                var maxPeriod = i.SubItems.Where(i=>i.Status == ItemStatus.PromotedToUnit).Max(i => i.Period);
                i.Period = Math.Max(maxPeriod ?? 0, i.Period ?? 0);
            }

            UpdatePrices(augmentedItems);

            return new Basket(basket.Provider, basket.Currency) {
                Items = augmentedItems,
                CatalogueWeek = this._catalogue.WeekNumber,
                CatalogueDate = this._catalogue.UpdateDate
            };
        }

        /// <summary>
        /// Only eight-character names are read; the third character is parsed as a digit, so
        /// AB512345 gives usage value 5, and a non-digit leaves res at 0, giving the member with
        /// value 0.
        /// </summary>
        private IntendedUsage GetIntendedUsage(string cellName)
        {
            if (cellName.Length != 8)
            {
                return IntendedUsage.Unknown;
            }

            int.TryParse(cellName.Substring(2, 1), out var res);
            return (IntendedUsage?)res ?? IntendedUsage.Unknown;    
        }
    }
}
