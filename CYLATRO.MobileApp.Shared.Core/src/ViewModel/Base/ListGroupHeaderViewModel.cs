/*
 * Presents a collapsible group of item view models that a list can bind to as one header with its
 * children. Subclasses load items through SetItems, which stores the full set in _expandedItems.
 * The observable _items then holds either that set or nothing, depending on Collapsed, and is
 * rebuilt on the main thread whenever either one changes. ToggleCommand flips Collapsed. Every
 * change to _items is re-raised as this object's own CollectionChanged, so a binding sees the
 * header itself as the collection, and the IList members forward to that visible collection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Base
{
    [ExcludeFromCodeCoverage]
    public abstract class ListGroupHeaderViewModel<TItemViewModelType> : BaseViewModel, IList<TItemViewModelType>, IListGroupHeaderViewModel, INotifyCollectionChanged where TItemViewModelType : BaseViewModel
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public RelayCommand ToggleCommand { get; }
        public ObservableCollection<TItemViewModelType> Items => _items;
        public System.Action<bool> CollapsedChanged { get; set; }
        
        /// <summary>
        /// _items is the visible collection, and _expandedItems keeps the full set so that
        /// expanding can restore it after a collapse has emptied _items.
        /// </summary>
        private readonly ObservableRangeCollection<TItemViewModelType> _items;
        private IList<TItemViewModelType> _expandedItems;
        private bool _collapsed;
        
        public bool Collapsed
        {
            get => _collapsed;
            set
            {
                // Set returns false when the value is unchanged, so assigning the current state
                // causes no rebuild and no callback. After disposal the field still changes, but
                // the items and CollapsedChanged are left alone.
                if (!Set(ref _collapsed, value) || IsDisposed)
                {
                    return;
                }

                UpdateItemsAccordingToCollapsedState();
                CollapsedChanged?.Invoke(Collapsed);
            }
        }
        
        public int Count => Items.Count;
        public bool IsReadOnly => ((ICollection<TItemViewModelType>) Items).IsReadOnly;
        public TItemViewModelType this[int index] {
            get => Items[index];
            set => Items[index] = value;
        }

        protected ListGroupHeaderViewModel(IBaseViewModelParams parameters) : base(parameters)
        {
            _items = new ObservableRangeCollection<TItemViewModelType>();
            _items.CollectionChanged += Items_CollectionChanged;
            ToggleCommand = CreateCommand(ExecuteToggleCommand, nameof(ToggleCommand));
        }

        public abstract void UpdateItems();
        
        /// <summary>
        /// Detaches from _items before the base disposal clears the controls and may call
        /// OnDisappearing, so no further collection changes are forwarded.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_items != null)
            {
                _items.CollectionChanged -= Items_CollectionChanged;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Replaces the full item set. While the group is collapsed the visible list stays empty,
        /// and the new set appears on the next expand.
        /// </summary>
        protected void SetItems(IList<TItemViewModelType> newItems)
        {
            _expandedItems = newItems;
            UpdateItemsAccordingToCollapsedState();
        }

        private void UpdateItemsAccordingToCollapsedState()
        {
            // _items raises CollectionChanged for bound views, so it is changed on the main
            // thread. Collapsed is read inside the dispatched action, so the state at the moment
            // it runs decides the outcome.
            MainThreadDispatcher.Invoke(() =>
            {
                if (Collapsed)
                {
                    _items.Clear();
                    return;
                }

                _items.ReplaceRange(_expandedItems, true);
            });
        }

        private void ExecuteToggleCommand()
        {
            // Goes through the property setter, so a real change both rebuilds _items and fires
            // CollapsedChanged.
            MainThreadDispatcher.Invoke(() => Collapsed = !Collapsed);
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Re-raises the event with this header as sender and the original arguments, so
            // observers of the header see every item change.
            MainThreadDispatcher.Invoke(() => CollectionChanged?.Invoke(this, e));
        }

        /// <summary>
        /// These members change only the visible _items, never _expandedItems, so a later collapse
        /// and expand, or a SetItems call, replaces whatever was added or removed here.
        /// </summary>
        public virtual void Add(TItemViewModelType item) => Items.Add(item);
        public void Clear() => Items.Clear();
        public bool Contains(TItemViewModelType item) => Items.Contains(item);
        public void CopyTo(TItemViewModelType[] array, int arrayIndex) => Items.CopyTo(array, arrayIndex);
        public bool Remove(TItemViewModelType item) => Items.Remove(item);
        IEnumerator IEnumerable.GetEnumerator() => ((IEnumerable) Items).GetEnumerator();
        public IEnumerator<TItemViewModelType> GetEnumerator() => Items.GetEnumerator();
        public int IndexOf(TItemViewModelType item) => Items.IndexOf(item);
        public void Insert(int index, TItemViewModelType item) => Items.Insert(index, item);
        public void RemoveAt(int index) => Items.RemoveAt(index);
        /// <summary>
        /// For an object of another type this returns -1 instead of throwing.
        /// </summary>
        public int IndexOf(object item) => item is TItemViewModelType vm ? IndexOf(vm) : -1;
    }
}
