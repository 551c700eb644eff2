using System.Collections.Generic;

namespace Velnotro.Abstractions.Services;

/// <summary>
/// A class capable of maintaining a "selection" of GUI objects. A "selected" object is considered special in some way.
/// There can be more than one selected object.
/// </summary>
public interface IVelnotroSelectionService
{
	/// <summary>
	/// Returns the selected items
	/// </summary>
	IReadOnlyCollection<object> SelectedItems { get; }

	/// <summary>
	/// Returns just the selected items that are of a particular type.
	/// </summary>
	/// <typeparam name="T">The type</typeparam>
	/// <returns>The enumerable of matching items</returns>
	IEnumerable<T> OfType<T>() where T : class;

	/// <summary>
	/// DeSelects all items
	/// </summary>
	void DeSelectAll();

	/// <summary>
	/// DeSelects all items and selects the given item
	/// </summary>
	void SelectOnly<T>(T item) where T : class;

	/// <summary>
	/// Change the selected items by adding new and removing old items
	/// </summary>
	void UpdateSelection<T>(IEnumerable<T> addedItems, IEnumerable<T> removedItems) where T : class;

	/// <summary>
	/// Selected or deselected an item
	/// </summary>
	/// <param name="item">The item to select or deselect</param>
	/// <param name="select">on (true) if you want to select the item. off (false) if you want to deselect</param>
	void Select<T>(T item, bool select = true) where T : class;

	/// <summary>
	/// Returns true if there is just a single selected item. False otherwise
	/// </summary>
	bool OneSelected { get; }

	/// <summary>
	/// Tries to get the only selected item matching a certain type
	/// </summary>
	/// <typeparam name="T">The type</typeparam>
	/// <param name="selectedItem">The single selection (out)</param>
	/// <returns>True if there was a single selected item of the given type</returns>
	bool TryGetOnlySelection<T>(out T selectedItem) where T : class;

	/// <summary>
	/// True is anything is selected
	/// </summary>
	bool AnySelected { get; }

	/// <summary>
	/// True if the given item is selected
	/// </summary>
	bool IsSelected<T>(T item) where T : class;
}
