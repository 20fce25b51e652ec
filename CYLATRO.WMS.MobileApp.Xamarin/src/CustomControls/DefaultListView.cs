/*
 * A ListView using recycled cells that, on UWP only, subscribes to collection-change notifications
 * from its ItemsSource and scrolls to an item after it is moved. The subscription is rebuilt when
 * ItemsSource or the binding context changes, and the previous source is unsubscribed first so
 * handlers do not pile up. Selecting a non-null item plays a selection sound through the view
 * model when the binding context is a BaseViewModel. Dispose or the finalizer detaches the
 * collection handler.
 */
using System;
using System.Collections;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DefaultListView : ListView, IDisposable
    {
        #region Constructor/Descructor

        public DefaultListView() : base(ListViewCachingStrategy.RecycleElement)
        {
        }

        ~DefaultListView()
        {
            Dispose(false);
        }

        #endregion

        #region Public Properties

        public static readonly BindableProperty GroupedSeparatorVisibilityProperty =
            BindableProperty.Create(
                propertyName: $"{nameof(GroupedSeparatorVisibility)}",
                returnType: typeof(GroupedSeparatorVisibility),
                declaringType: typeof(DefaultListView),
                defaultValue: GroupedSeparatorVisibility.BetweenAllItems,
                defaultBindingMode: BindingMode.OneWay);

        public GroupedSeparatorVisibility GroupedSeparatorVisibility
        {
            get => (GroupedSeparatorVisibility)GetValue(GroupedSeparatorVisibilityProperty);
            set => SetValue(GroupedSeparatorVisibilityProperty, value);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The finalizer and Dispose() both run the same unsubscription here; the disposing flag is
        /// not checked.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_collectionSource != null)
            {
                _collectionSource.CollectionChanged -= CollectionSource_OnCollectionChanged;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext != null)
            {
                SetCollectionSource();
            }
        }

        private void SetCollectionSource()
        {
            // On other platforms _collectionSource stays null, so moves never scroll and disposing
            // has nothing to detach.
            if (Device.RuntimePlatform != Device.UWP)
                return;

            if (_collectionSource != null)
            {
                _collectionSource.CollectionChanged -= CollectionSource_OnCollectionChanged;
            }

            // A source that does not raise collection notifications, such as a plain array, gives
            // null here, and nothing is subscribed.
            _collectionSource = ItemsSource as INotifyCollectionChanged;
            if (_collectionSource != null)
            {
                _collectionSource.CollectionChanged += CollectionSource_OnCollectionChanged;
            }
        }

        private INotifyCollectionChanged _collectionSource;

        private void CollectionSource_OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only moves trigger a scroll; adds, removes and resets do not. Example: moving an
            // item from index 5 to 0 gives NewStartingIndex 0, so the list scrolls to the item now
            // at index 0.
            if (e.Action == NotifyCollectionChangedAction.Move)
            {
                ScrollToItemAtIndex(e.NewStartingIndex);
            }
        }

        private void ScrollToItemAtIndex(int index)
        {
            // The scroll is posted to the main thread, and the index is checked inside the
            // callback because the collection may change before it runs; a source that is not an
            // IList is skipped.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_collectionSource is IList collection && index < collection.Count)
                {
                    ScrollTo(collection[index], ScrollToPosition.Start, false);
                }
            });
        }

        public void Dispose()
        {
            Dispose(true);
            // The handler is already detached, so the finalizer has no work left.
            GC.SuppressFinalize(this);
        }

        #endregion

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == ItemsSourceProperty.PropertyName)
            {
                SetCollectionSource();
            }
            else
                if (propertyName != null && (propertyName.Equals(nameof(SelectedItem)) && SelectedItem != null))
            {
                // The sound plays only when the binding context is a BaseViewModel; for any other
                // context, selection is silent.
                if (BindingContext is BaseViewModel baseView)
                {
                    baseView.SoundPlayService.PlaySound(SoundPlaySound.Select);
                }
            }
        }
    }
}
