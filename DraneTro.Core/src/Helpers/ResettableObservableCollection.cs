using System.Collections.Specialized;

namespace DraneTro.Core.Helpers;

/// <summary>
/// ObservableCollection that can replace all of its items with a single Reset notification.
/// </summary>
public class ResettableObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
{
    public ResettableObservableCollection() { }
    public ResettableObservableCollection(IEnumerable<T> items) : base(items) { }

    /// <summary>Silently replaces all items and fires a single Reset event.</summary>
    public void ReplaceAll(IEnumerable<T> items)
    {
        // Throws if a CollectionChanged handler is modifying the collection, as the base methods
        // do.
        CheckReentrancy();
        // Writing to Items skips the per-item Add and Remove events, so bound views rebuild once.
        Items.Clear();
        foreach (var item in items)
            Items.Add(item);
        OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(Count)));
        // "Item[]" is the name bindings watch for indexer changes.
        OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Item[]"));
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
}
