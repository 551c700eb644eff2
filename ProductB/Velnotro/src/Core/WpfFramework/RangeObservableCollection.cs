/*
 * An ObservableCollection with batch operations that raise one Reset notification instead of one
 * event per item, and that forwards PropertyChanged from items implementing INotifyPropertyChanged
 * through ChildElementPropertyChanged. The _suppressNotification flag is shared: the batch methods
 * set it, and OnCollectionChanged then skips raising CollectionChanged but still hooks and unhooks
 * items. Item handlers are managed in OnCollectionChanged for Add and Remove, and in ClearItems
 * for clears.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;

namespace Velnotro.Core.WpfFramework
{
  public class RangeObservableCollection<T> :
    ObservableCollection<T>
  {
    public delegate void ChildElementPropertyChangedEventHandler(ChildElementPropertyChangedEventArgs e);

    public event ChildElementPropertyChangedEventHandler ChildElementPropertyChanged;

    /// <summary>
    /// This is true only while a batch method is running.
    /// </summary>
    private bool _suppressNotification = false;

    public class ChildElementPropertyChangedEventArgs : EventArgs
    {
      public object ChildElement { get; set; }
      public string PropertyName { get; set; }
      public ChildElementPropertyChangedEventArgs(object item, string propertyName)
      {
        ChildElement = item;
        PropertyName = propertyName;
      }
    }

    void OnChildElementPropertyChanged(object childelement, string propertyName)
    {
      if (ChildElementPropertyChanged != null)
        ChildElementPropertyChanged(new ChildElementPropertyChangedEventArgs(childelement, propertyName));
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
      System.ComponentModel.INotifyPropertyChanged convertedItem = null;

      // Only the CollectionChanged event is suppressed. ObservableCollection raises the Count and
      // indexer PropertyChanged events separately, so those still fire for each item in a batch.
      if (!_suppressNotification)
        base.OnCollectionChanged(e);

      // Add and Remove change item subscriptions here; ClearItems unhooks items before a clear.
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          // Batch adds reach this point while suppressed, so their items are still hooked. A Reset
          // has no NewItems, and no Reset case exists here.
          foreach (var item in e.NewItems)
          {
            convertedItem = item as System.ComponentModel.INotifyPropertyChanged;
            if (convertedItem != null)
              convertedItem.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(convertedItem_PropertyChanged);
          }
          break;
        case NotifyCollectionChangedAction.Remove:
          foreach (var item in e.OldItems)
          {
            convertedItem = item as System.ComponentModel.INotifyPropertyChanged;
            if (convertedItem != null)
              convertedItem.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(convertedItem_PropertyChanged);
          }
          break;
      }
    }

    private void convertedItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      OnChildElementPropertyChanged(sender, e.PropertyName);
    }

    protected override void ClearItems()
    {
      // CheckReentrancy runs before any item is unhooked, so a clear rejected inside a
      // CollectionChanged handler leaves every item's subscription intact.
      CheckReentrancy();
      foreach (var item in Items)
      {
        var convertedItem = item as System.ComponentModel.INotifyPropertyChanged;
        if (convertedItem != null)
          convertedItem.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(convertedItem_PropertyChanged);
      }
      // The base clear raises a Reset that carries no OldItems, which is why items are unhooked
      // above rather than in OnCollectionChanged.
      base.ClearItems();
    }

    public void AddRange(IEnumerable<T> list)
    {
      if (list == null)
        throw new ArgumentNullException("list");

      _suppressNotification = true;

      foreach (T item in list)
      {
        Add(item);
      }
      _suppressNotification = false;
      // Adding 100 items this way raises one CollectionChanged event instead of 100.
      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    public void SetRange(IEnumerable<T> list)
    {
      if (list == null)
        throw new ArgumentNullException("list");

      _suppressNotification = true;

      // Clear runs while suppressed, so its own Reset is swallowed too, and ClearItems still
      // unhooks the old items.
      Clear();
      foreach (T item in list)
      {
        Add(item);
      }
      _suppressNotification = false;
      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    public void InsertRangeAfter(T after, IEnumerable<T> list)
    {
      if (list == null)
        throw new ArgumentNullException("list");

      if (after == null)
        throw new ArgumentNullException("after");

      _suppressNotification = true;
      // IndexOf returns -1 when after is not in the collection, so index becomes 0 and the items
      // are inserted at the start.
      var index = IndexOf(after) + 1;
      // Each item is inserted at the same index, so reversing keeps the order: inserting [a, b]
      // after x inserts b and then a, which gives x, a, b.
      foreach (T item in list.Reverse())
      {
        Insert(index, item);
      }
      _suppressNotification = false;
      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
  }
}
