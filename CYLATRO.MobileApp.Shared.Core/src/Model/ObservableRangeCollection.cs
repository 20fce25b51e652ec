using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace CYLATRO.MobileApp.Shared.Core.Model;

/// <inheritdoc cref="ObservableCollection{T}" />
/// <summary>
///     A collection of <see cref="T" /> items that can be bound to in XAML
/// </summary>
public class ObservableRangeCollection<T> : ObservableCollection<T>, INotifyCollection
{
    private const string CountName = "Count";

    //Based on .NET type's name
    private const string IndexerName = "Item[]";

    /// <inheritdoc cref="ObservableCollection{T}" />
    /// <summary>
    ///     Initializes an instance of the
    ///     <see cref="T:CYLATRO.MobileApp.Shared.Core.Model.ObservableRangeCollection`1" />
    ///     class
    /// </summary>
    public ObservableRangeCollection()
    {
    }

    /// <inheritdoc cref="ObservableCollection{T}" />
    /// <summary>
    ///     Initializes an instance of the
    ///     <see cref="T:CYLATRO.MobileApp.Shared.Core.Model.ObservableRangeCollection`1" />
    ///     class that contains elements copied from the specified collection and has sufficient capacity
    ///     to accommodate the number of elements copied.
    /// </summary>
    public ObservableRangeCollection(IEnumerable<T> collection)
        : base(collection)
    {
    }

    /// <summary>
    ///     Adds a range of items to the end of the list using the specified notification mode
    /// </summary>
    /// <param name="collection">The collection of items to add</param>
    /// <param name="notificationMode">The notification setting to use (defaults to <see cref="NotifyCollectionChangedAction.Add" />)</param>
    public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add)
    {
        switch (notificationMode)
        {
            case NotifyCollectionChangedAction.Add:
            case NotifyCollectionChangedAction.Reset:

                if (collection == null)
                {
                    throw new ArgumentNullException(nameof(collection));
                }

                // A plain sequence is copied once so it can be counted and reported in the event;
                // an ICollection is used as it is.
                if (collection is not ICollection<T> countable)
                {
                    if (!collection.Any())
                    {
                        return;
                    }

                    // The copy is made before the items are added, so the event arguments list the
                    // same items that were inserted.
                    countable = new List<T>(collection);
                }
                else if (countable.Count == 0)
                {
                    return;
                }

                // Throws if a CollectionChanged handler is changing the collection while this
                // change is being raised.
                CheckReentrancy();

                var startIndex = Count;

                foreach (var item in countable)
                {
                    // Writing to Items directly skips the per-item events; one combined
                    // notification follows.
                    Items.Add(item);
                }

                // Count and the indexer are reported before the collection event, in both modes.
                NotifyProperties(true);

                if (notificationMode == NotifyCollectionChangedAction.Reset)
                {
                    NotifyCollectionReset();
                    return;
                }

                // The start index is the old Count, e.g. adding 3 items to 5 gives index 5.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, countable as IList ?? countable.ToList(), startIndex));

                break;
            default:
                throw new ArgumentException("Mode must be either Add or Reset for AddRange.", nameof(notificationMode));
        }
    }

    /// <summary>
    ///     Clear all items from the list
    /// </summary>
    protected override void ClearItems()
    {
        // Clearing an empty collection raises no Reset event.
        if (Count > 0)
        {
            base.ClearItems();
        }
    }

    /// <summary>
    ///     Removes range
    /// </summary>
    /// <param name="collection">The collection of items to remove</param>
    /// <param name="notificationMode">The notification setting to use (defaults to <see cref="NotifyCollectionChangedAction.Remove" />)</param>
    public virtual void RemoveRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Remove)
    {
        switch (notificationMode)
        {
            case NotifyCollectionChangedAction.Remove:
            case NotifyCollectionChangedAction.Reset:
                if (collection == null)
                {
                    throw new ArgumentNullException(nameof(collection));
                }

                if (Count == 0)
                {
                    return;
                }

                if (collection is ICollection<T> countable && countable.Count == 0)
                {
                    return;
                }

                // Plain sequences are tested here as well, because only an ICollection has a cheap
                // Count.
                if (!collection.Any())
                {
                    return;
                }

                CheckReentrancy();

                if (notificationMode == NotifyCollectionChangedAction.Reset)
                {
                    foreach (var item in collection)
                    {
                        // In Reset mode missing items are ignored and only one Reset event is
                        // raised.
                        Items.Remove(item);
                    }

                    NotifyCollectionReset();

                    NotifyProperties(true);

                    return;
                }

                var changes = new Dictionary<int, List<T>>();

                foreach (var item in collection)
                {
                    // Only the first matching item is removed for each entry, so duplicates need
                    // repeated entries.
                    var index = IndexOf(item);

                    if (index < 0)
                    {
                        continue;
                    }

                    Items.RemoveAt(index);

                    // Removals at the start index of an existing group are merged into one
                    // event. Removing the items at 2, then 2 again after the shift, gives one
                    // event of two items at index 2.
                    if (!changes.TryGetValue(index, out var previousChanges))
                    {
                        changes[index] = new List<T>
                        {
                            item
                        };
                    }
                    else
                    {
                        // ReSharper disable once PossibleNullReferenceException
                        previousChanges.Add(item);
                    }
                }

                // When everything is removed, one Reset replaces the separate Remove events.
                if (Count == 0)
                {
                    NotifyCollectionReset();
                }
                else
                {
                    foreach (var change in changes)
                    {
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, change.Value, change.Key));
                    }
                }

                NotifyProperties(true);

                break;
            default:
                throw new ArgumentException("Mode must be either Remove or Reset for RemoveRange.", nameof(notificationMode));
        }
    }

    /// <summary>
    ///     Clears the current collection and replaces it with the specified item.
    /// </summary>
    public void Replace(T item) => ReplaceRange(new[]
    {
        item
    }, true);

    /// <summary>
    ///     Clears the current collection and replaces it with the specified collection.
    /// </summary>
    public void ReplaceRange(IEnumerable<T> collection, bool reset = true)
    {
        if (collection == null)
        {
            throw new ArgumentNullException(nameof(collection));
        }

        // IList is needed because the non-reset path reads items by index.
        if (collection is not IList<T> list)
        {
            if (!collection.Any())
            {
                // An empty replacement clears the collection, which raises Reset only if there
                // were items.
                Clear();
                return;
            }

            list = new List<T>(collection);
        }
        else if (list.Count == 0)
        {
            Clear();
            return;
        }

        CheckReentrancy();

        if (reset)
        {
            // The old items are dropped silently; AddRange then raises Count, indexer and one
            // Reset.
            Items.Clear();
            AddRange(list, NotifyCollectionChangedAction.Reset);
        }
        else
        {
            var oldCount = Count;
            var newCount = list.Count;

            var max = Math.Max(Count, newCount);

            for (var i = 0; i < max; i++)
            {
                // Positions present in both lists are replaced only where the items differ, each
                // with its own Replace event.
                if (i < Count && i < newCount)
                {
                    var oldItem = this[i];
                    var newItem = list[i];

                    if (!Equals(oldItem, newItem))
                    {
                        Items[i] = newItem;

                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, newItem, oldItem, i));
                    }
                }
                else if (Count > newCount)
                {
                    var removed = new Stack<T>();

                    // Removal runs backwards so the indexes ahead stay valid; the stack then gives
                    // the items back in their original order.
                    for (var j = Count - 1; j >= i; j--)
                    {
                        removed.Push(this[j]);
                        Items.RemoveAt(j);
                    }

                    // Old 5 items and new 3 give one Remove of 2 items starting at index 3.
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed.ToList(), i));
                    break;
                }
                else
                {
                    var added = new List<T>();

                    // New items past the old end are added together in a single Add event at the
                    // old Count.
                    for (var j = i; j < list.Count; j++)
                    {
                        var item = list[j];

                        Items.Add(item);

                        added.Add(item);
                    }

                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, i));
                    break;
                }
            }

            // Count is reported only if the length changed; the indexer is always reported.
            NotifyProperties(Count != oldCount);
        }
    }

    private void NotifyProperties(bool count = true)
    {
        if (count)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(CountName));
        }

        // WPF-style binding listens for "Item[]" to refresh indexer bindings.
        OnPropertyChanged(new PropertyChangedEventArgs(IndexerName));
    }

    /// <summary>
    ///     Notifies listeners that the collection has been reset.
    /// </summary>
    public void NotifyCollectionReset() => OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
}
