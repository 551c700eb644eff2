using Velnotro.Abstractions.Services;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.Immutable;

namespace Velnotro.Core.Services;

/// <summary>
/// Implements the object selection semantics of WPF views. It contains a set of items selected by the user and
/// allows other code to append to that set. Objects may be added to or removed from the set.
/// When the set is mutated an event is fired informing listeners of the objects added and removed.
/// </summary>
/// <remarks>
/// Messages are used over events to reduce coupling between this object and listeners.
/// The mutations and the messages are done on the calling thread, so handlers are expected to be quick.
/// The set's implementation is based upon ImmutableList.
/// </remarks>
public class SelectionService : IVelnotroSelectionService
{
    /// <summary>
    /// Each mutation replaces this reference with a new list. Readers therefore get a snapshot that
    /// is never changed under them.
    /// </summary>
    private ImmutableList<object> _storage = ImmutableList<object>.Empty;

    public SelectionService(IMessenger messenger)
    {
        Messenger = messenger;
    }

    private IMessenger Messenger { get; }

    /// <summary>
    /// Use setter as a mutator which checks for a not empty delta between old collection value and new
    /// to raise the SelectionChangedMessage. If the delta is empty, then nothing happens.
    /// </summary>
    private void Mutate(Func<ImmutableList<object>, ImmutableList<object>> func)
    {
        var oldValue = _storage;
        var newValue = func(_storage);
        // The same instance means the list never changed
        if (!ReferenceEquals(oldValue, newValue))
        {
            // The delta is computed with set semantics. Reordering the list or duplicating an item
            // already present produces no message.
            var added = new HashSet<object>(newValue);
            added.ExceptWith(oldValue);
            var removed = new HashSet<object>(oldValue);
            removed.ExceptWith(newValue);

            if (added.Count > 0 || removed.Count > 0)
            {
                // Order is important here. The mutation must be recorded and avaialble BEFORE any event with details about the mutation is fired.
                _storage = newValue;
                Messenger?.Send(new SelectionChangedEvent(added, removed));
            }
        }
    }

    public IEnumerable<T> OfType<T>() where T : class
    {
        // Items that are not T are skipped.
        return SelectedItems.OfType<T>();
    }

    public IReadOnlyCollection<object> SelectedItems => _storage;

    public bool AnySelected => _storage.Count > 0;

    public bool IsSelected<T>(T item) where T : class
    {
        return SelectedItems.Contains(item);
    }

    public bool OneSelected
    {
        get
        {
            using var e = SelectedItems.GetEnumerator();
            // Be more efficient than Count() if we can help it
            return e.MoveNext() && !e.MoveNext();
        }
    }

    public bool TryGetOnlySelection<T>(out T selectedItem) where T : class
    {
        // Only succeeds when exactly one item is selected and that item is a T.
        if (SelectedItems.FirstOrDefault() is T t && OneSelected)
        {
            selectedItem = t;
            return true;
        }
        selectedItem = null!;
        return false;
    }

    /// <summary>
    /// Clears the selection.
    /// </summary>
    public void DeSelectAll()
    {
        Mutate(list => list.Clear());
    }

    public void Select<T>(T item, bool select = true) where T : class
    {
        if (item == null)
        {
            throw new ArgumentNullException(nameof(item));
        }

        Mutate(underlying =>
        {
            // Selecting an item that is already selected, or deselecting one that is not, returns
            // the same list instance. Mutate then sends nothing.
            if (IsSelected(item) != select)
            {
                if (select)
                {
                    underlying = underlying.Add(item);
                }
                else
                {
                    underlying = underlying.Remove(item);
                }
            }
            return underlying;
        });
    }

    /// <summary>
    /// Deselect what's there and select the new item.
    /// Semantically equivalent to
    /// CurrentSelection.DeSelectAll();
    /// CurrentSelection.Select(item);
    /// but you can't do that with Add and Remove mutators, well not in a sequential manner. Threading can
    /// get in the way.
    /// </summary>
    /// <param name="item">What to select.</param>
    public void SelectOnly<T>(T item) where T : class
    {
        if (item == null)
        {
            throw new ArgumentNullException(nameof(item));
        }

        // The new list is built whatever the old one held. If the old selection was already just
        // this item, the set delta is empty and no message is sent.
        Mutate(_ => ImmutableList<object>.Empty.Add(item));
    }

    /// <summary>
    /// Change the selection by adding and removing items.
    /// </summary>
    /// <param name="addedItems">The items to add to the selection.</param>
    /// <param name="removedItems">The items to remove from the selection.</param>
    /// <exception cref="ArgumentNullException">Thrown if any item in either collection is null.</exception>
    public void UpdateSelection<T>(IEnumerable<T> addedItems, IEnumerable<T> removedItems) where T : class
    {
        Mutate(underlying =>
        {
            // These checks run inside the mutator, before _storage is replaced. A null therefore
            // leaves the selection unchanged.
            if (addedItems.Any(i => i == null))
            {
                throw new ArgumentNullException(nameof(addedItems), "Null object added to selection");
            }

            if (removedItems.Any(i => i == null))
            {
                throw new ArgumentNullException(nameof(removedItems), "Null object removed from selection");
            }

            // Only items of type T are kept. Anything selected that is not a T is dropped from the
            // selection. Union also removes duplicates.
            object[] src = [
                .. underlying
                .Where(i => i is T)
                .Select(i => (T)i)
                .Except(removedItems)
                .Union(addedItems)
                .Select(i => (object)i)];

            return underlying.Clear().AddRange(src);
        });
    }
}
