/*
 * Carries the items selected and deselected in one selection change, with typed filtering of each
 * list and a readable summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velnotro.Abstractions.Services;

public class SelectionChangedEvent
{
	/// <summary>
	/// Empty arrays rather than nulls let the filters and ToString run without null checks.
	/// </summary>
	public SelectionChangedEvent()
	{
		Selections = Array.Empty<object>();
		Deselections = Array.Empty<object>();
	}

	/// <summary>
	/// Both collections are stored as passed, not copied, and a null argument stays null.
	/// </summary>
	public SelectionChangedEvent(IReadOnlyCollection<object> new_selections, IReadOnlyCollection<object> deselections)
	{
		Selections = new_selections;
		Deselections = deselections;
	}

	public IReadOnlyCollection<object> Selections { get; set; }

	public IReadOnlyCollection<object> Deselections { get; set; }

	/// <summary>
	/// Filters with an is check and then casts, so items of other types are skipped;
	/// SelectionsT&lt;string&gt;() over {"a", 3} yields only "a".
	/// </summary>
	public IEnumerable<T> SelectionsT<T>() => Selections.Where(o => o is T).Select(o => (T)o);

	public IEnumerable<T> DeselectionsT<T>() => Deselections.Where(o => o is T).Select(o => (T)o);

	public override string ToString()
	{
		// string.Join uses each item's ToString, and null items become empty strings.
		string selectedItems = string.Join(", ", Selections);
		string deselectedItems = string.Join(", ", Deselections);

		return $"Selections: {selectedItems} Deselections: {deselectedItems}";
	}
}
