/*
 * List view model for a service request that keeps a full item list and a filtered copy in step.
 * SetItems replaces or appends items on the main thread, runs the subclass hooks, can subscribe to
 * item property changes and raises the loading flags; items that get replaced are disposed.
 * Setting ItemFilter rebuilds FilteredItems from Items and clears the selection. Selection goes
 * through GetSelectedViewModel and SetSelectedViewModel, which subclasses override. The base only
 * raises notifications and guards against re-entrant sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Generic
{
    [ExcludeFromCodeCoverage]
    public abstract class ServiceRequestItemListViewModel<TItemViewModelType> : ServiceRequestListViewModel where TItemViewModelType : BaseViewModel
    {
        /// <summary>
        /// Null means no filtering, and FilteredItems then matches Items.
        /// </summary>
        private Func<TItemViewModelType, Boolean> _itemFilter;

        protected ServiceRequestItemListViewModel(IBaseViewModelParams parameters, IServiceRequest serviceRequest) : base(parameters, serviceRequest)
        {
            this.Items = new ObservableRangeCollection<TItemViewModelType>();
            this.FilteredItems = new ObservableRangeCollection<TItemViewModelType>();
        }

        public event Action<TItemViewModelType> OnSelectedItemChanged;
        

        public ObservableRangeCollection<TItemViewModelType> Items { get; }
        public ObservableRangeCollection<TItemViewModelType> FilteredItems { get; }

        public Func<TItemViewModelType, Boolean> ItemFilter
        {
            get { return this._itemFilter; }
            set
            {
                if (this.Set(ref this._itemFilter, value))
                    this.ItemFilterChanged();
            }
        }

        public BaseViewModel SelectedViewModelItem
        {
            get { return this.GetSelectedViewModel(); }
            set { this.SetSelectedViewModel(value); }
        }

        public TItemViewModelType SelectedItem
        {
            get { return this.GetSelectedViewModel(); }
            set { this.SetSelectedViewModel(value); }
        }

        public override IList GetItems()
        {
            return this.Items;
        }

        public override IList GetFilteredItems()
        {
            return this.FilteredItems;
        }

        public void InsertItem(Int32 index, TItemViewModelType item)
        {
            this.Items.Insert(index, item);
            // The item goes in at the same index in both lists without a check against ItemFilter.
            // Callers must make sure it belongs in the filtered view and that the index fits
            // there.
            this.FilteredItems.Insert(index, item);
        }

        public void RemoveItem(TItemViewModelType item)
        {
            this.Items.Remove(item);
            this.FilteredItems.Remove(item);
        }

        protected virtual bool IsListenToItemPropertyChangesEnabled() => false;
        protected virtual void ItemPropertyChanged(Object sender, PropertyChangedEventArgs e) { }


        /// <summary>
        /// The base keeps no selection, so SelectedItem reads as null unless this is overridden.
        /// </summary>
        protected virtual TItemViewModelType GetSelectedViewModel() => default(TItemViewModelType);

        private Boolean _isSetSelectedViewModelInProcess;
        private BaseViewModel _setSelectedViewModelInProcess;
        protected virtual void SetSelectedViewModel(BaseViewModel value)
        {
            // Blocks re-entry with the same value while the notifications below are being raised,
            // for example when a binding writes the selection back in response. A different value
            // still goes through.
            if (_isSetSelectedViewModelInProcess && _setSelectedViewModelInProcess == value)
                return;

            _setSelectedViewModelInProcess = value;
            _isSetSelectedViewModelInProcess = true;

            // The event receives whatever GetSelectedViewModel reports, not the value passed in,
            // so overrides should store the value before calling this base.
            OnSelectedItemChanged?.Invoke(this.GetSelectedViewModel());
            this.OnPropertyChanged(nameof(this.SelectedItem));
            this.OnPropertyChanged(nameof(this.SelectedViewModelItem));

            _isSetSelectedViewModelInProcess = false;
            _setSelectedViewModelInProcess = null;
        }

        protected override Boolean IsLoadingInternal()
        {
            // Loading is reported only while the list is still empty. Once items exist the same
            // base state shows as refreshing instead, unless an append is running.
            return base.IsLoadingInternal() && this.Items.Count == 0;
        }

        protected override Boolean IsRefreshingInternal()
        {
            return base.IsRefreshingInternal() && !this.IsAppendingInternal() && this.Items.Count > 0;
        }

        protected override void Dispose(Boolean disposing)
        {
            // Runs synchronously on the calling thread, bypassing the dispatcher, so every current
            // item is disposed before the base cleans up.
            this.SetItemsSync(new List<TItemViewModelType>());

            base.Dispose(disposing);
        }

        protected virtual void SetItems(List<TItemViewModelType> newItems, Boolean append = false)
        {
            this.MainThreadDispatcher.Invoke(() =>
            {
                this.SetItemsSync(newItems, append);

                this.OnItemsChanged();
                // Receives the whole Items list, not just the new items, even when appending.
                this.OnItemsAdded(this.Items);

                // Only the new items get listeners; on append the earlier items keep the ones they
                // already have.
                this.AddPropertyChangeListener(newItems);

                this.OnPropertyChanged(nameof(this.IsLoading));
                this.OnPropertyChanged(nameof(this.IsRefreshing));
            });
        }

        protected virtual void OnItemsWillBeRemoved(IEnumerable<TItemViewModelType> items)
        {

        }

        protected virtual void OnItemsAdded(IEnumerable<TItemViewModelType> items)
        {
        }

        protected virtual void OnItemsChanged()
        {
        }

        public void ItemFilterChanged()
        {
            this.MainThreadDispatcher.Invoke(() =>
            {
                this.FilteredItems.ReplaceRange(this.FilterItems(this.Items?.ToList()), true);

                // A filter change can hide the selected item, so the selection is reset.
                this.SelectedItem = null;
            });
        }

        private IEnumerable<TItemViewModelType> FilterItems(IEnumerable<TItemViewModelType> items)
        {
            if (items == null || this.ItemFilter == null)
                return items;

            // Deferred query: the filter is applied when ReplaceRange or AddRange enumerates the
            // result.
            return items.Where(i => this.ItemFilter(i));
        }

        private void AddPropertyChangeListener(IEnumerable<TItemViewModelType> items)
        {
            if (this.IsListenToItemPropertyChangesEnabled() == false)
                return;

            if (items == null)
                return;
            
            foreach (var item in items)
            {
                item.PropertyChanged += this.ItemPropertyChanged;
            }
        }

        private void RemovePropertyChangeListener(IEnumerable<TItemViewModelType> items)
        {
            if (this.IsListenToItemPropertyChangesEnabled() == false)
                return;

            if (items == null)
                return;
            
            foreach (var item in items)
            {
                item.PropertyChanged -= this.ItemPropertyChanged;
            }
        }

        private void SetItemsSync(List<TItemViewModelType> newItems, Boolean append = false)
        {
            if (append)
            {
                this.Items.AddRange(newItems);
                this.FilteredItems.AddRange(this.FilterItems(newItems));
            }
            else
            {
                // The hook and the listener removal run while the old items are still in the list.
                this.OnItemsWillBeRemoved(this.Items);

                this.RemovePropertyChangeListener(this.Items);
                // Snapshot taken before ReplaceRange, so the old items are disposed only after the
                // lists no longer hold them. Every old item is disposed, so newItems must not
                // reuse instances from the current list.
                var items = this.Items.ToList();

                this.Items.ReplaceRange(newItems, true);
                this.FilteredItems.ReplaceRange(this.FilterItems(newItems), true);

                foreach (var i in items)
                    i.Dispose();
            }
        }
    }
}
