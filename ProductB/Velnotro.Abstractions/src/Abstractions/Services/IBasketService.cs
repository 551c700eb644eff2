/*
 * Describes a basket of order items, each keyed by item type and catalogue number, with add,
 * update, remove, clear, listing and lookup.
 */
using System.Collections.Generic;
using Zalvedor.Nautical.Ukho.Catalogue;

namespace Velnotro.Abstractions.Services;

public enum BasketType
{
	Avcs,
	Aenp,
	Adp
}

public enum BasketAction
{
	Added,
	Updated,
	Removed,
	Repriced
}

public interface IBasketService<TOrderItem, TItemType>
	where TItemType : struct
{
	int TotalItems { get; }
	void Clear(BasketType? type);

	void Add(TItemType type, string catalogueNumber, int duration, bool included = true);
	/// <summary>
	/// Unlike Add and Remove, Update identifies the item by DigitalProductType rather than
	/// TItemType.
	/// </summary>
	void Update(DigitalProductType productType, string catalogueNumber, int duration, bool included = true);
	void Remove(TItemType type, string catalogueNumber);

	IEnumerable<TOrderItem> Items(TItemType type);

	bool TryGetBasketItem(TItemType type, string catalogueNumber, out TOrderItem item);

	/// <summary>
	/// Default interface method: returns true when TryGetBasketItem finds an item and discards the
	/// item, so implementers only supply the lookup.
	/// </summary>
	public bool IsInBasket(TItemType type, string catalogueNumber)
	{
		return TryGetBasketItem(type, catalogueNumber, out _);
	}
}
