/*
 * Turns list-control selection-change event arguments into additions and removals on the selection
 * service. Both public overloads read AddedItems and RemovedItems and pass them to one private
 * core. The core keeps items of type TItem that pass the filter, maps them with getSelection, and
 * forwards the two sequences.
 */
using System.Collections;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Velnotro.Abstractions.Services;

public static class SelectionServiceExtensions
{
    public static void UpdateSelection<TItem, TSelection>(this IVelnotroSelectionService selectionService,
        SelectionChangeEventArgs args,
        Func<TItem, TSelection> getSelection, Func<TItem, bool> filter) where TSelection : class
    {
        UpdateSelection(selectionService, args.AddedItems, args.RemovedItems, getSelection, filter);
    }

    public static void UpdateSelection<TItem, TSelection>(this IVelnotroSelectionService selectionService,
        SelectionChangedEventArgs args,
        Func<TItem, TSelection> getSelection, Func<TItem, bool> filter) where TSelection : class
    {
        UpdateSelection(selectionService, args.AddedItems, args.RemovedItems, getSelection, filter);
    }

    private static void UpdateSelection<TItem, TSelection>(this IVelnotroSelectionService selectionService,
        IEnumerable added,
        IEnumerable removed,
        Func<TItem, TSelection> getSelection,
        Func<TItem, bool> filter) where TSelection : class
    {
        // OfType<TSelection> drops null results of getSelection as well as results of another
        // type. The queries are lazy, so the filter and mapping run only when the selection
        // service enumerates them.
        var toAdd = added.OfType<TItem>()
            .Where(filter)
            .Select(getSelection)
            .OfType<TSelection>();
        var toRemove = removed.OfType<TItem>()
            .Where(filter)
            .Select(getSelection)
            .OfType<TSelection>();
        selectionService.UpdateSelection(toAdd, toRemove);
    }
}
