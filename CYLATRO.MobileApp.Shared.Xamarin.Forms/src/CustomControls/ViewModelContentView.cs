/*
 * Keeps a derived view's subscriptions in step with its bound view model, including when the view
 * is disposed. Dispose() and the finalizer both go through Dispose(bool), which sets IsDisposed.
 * Only the explicit path unsubscribes from the view model that is still set.
 */
using System;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    /// <summary>
    /// Content view for one view model. Derived views subscribe to the view model in
    /// SubscribeToViewModel and leave it in UnsubscribeFromViewModel; both run whenever ViewModel
    /// changes, followed by OnViewModelChanged.
    /// </summary>
    public class ViewModelContentView<T> : ContentView, IDisposable where T : class
    {
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(
            nameof(ViewModel),
            typeof(T),
            typeof(ViewModelContentView<T>),
            propertyChanged: (bindable, oldValue, newValue) => ((ViewModelContentView<T>)bindable).OnViewModelChanged((T)oldValue, (T)newValue));

        /// <summary>
        /// The finalizer passes false, so UnsubscribeFromViewModel is skipped here and the view
        /// model is not touched during finalization.
        /// </summary>
        ~ViewModelContentView()
        {
            Dispose(false);
        }

        public T ViewModel
        {
            get => (T)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        protected bool IsDisposed { get; private set; }

        /// <summary>
        /// Call this to remove the subscription to the current view model; after this the finalizer
        /// does not run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void OnViewModelChanged()
        {
        }

        protected virtual void SubscribeToViewModel(T viewModel)
        {
        }

        protected virtual void UnsubscribeFromViewModel(T viewModel)
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && ViewModel != null)
            {
                UnsubscribeFromViewModel(ViewModel);
            }

            IsDisposed = true;
        }

        /// <summary>
        /// The old or new value may be null. A null value is skipped, so the subscribe and
        /// unsubscribe overrides never receive null. OnViewModelChanged still runs when the new
        /// value is null.
        /// </summary>
        private void OnViewModelChanged(T oldViewModel, T newViewModel)
        {
            if (oldViewModel != null)
            {
                UnsubscribeFromViewModel(oldViewModel);
            }

            if (newViewModel != null)
            {
                SubscribeToViewModel(newViewModel);
            }

            OnViewModelChanged();
        }
    }
}
