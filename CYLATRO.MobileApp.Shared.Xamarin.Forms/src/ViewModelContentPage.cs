using System;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Page that shows a core view model: the view model is the binding context, hears when the
    /// page appears and disappears, and is dropped when the page leaves after the navigation
    /// service marked it for removal.
    /// </summary>
    public class ViewModelContentPage : ContentPage, IViewModelContainer
    {
        private BaseViewModel _coreViewModel;
        private bool _isOverlayVisible;
        private ResponsiveLayoutInfo _responsiveLayoutInfo;

        public BaseViewModel CoreViewModel
        {
            get => _coreViewModel;
            set
            {
                if (ReferenceEquals(_coreViewModel, value))
                {
                    return;
                }

                if (_coreViewModel != null)
                {
                    UnsubscribeFromCoreViewModel(_coreViewModel);
                }

                _coreViewModel = value;
                BindingContext = value;

                if (value != null)
                {
                    SetupCoreViewModel(value);
                    SubscribeToCoreViewModel(value);
                }

                OnPropertyChanged();
            }
        }

        public bool IsOverlayVisible
        {
            get => _isOverlayVisible;
            protected set
            {
                _isOverlayVisible = value;
                OnPropertyChanged();
            }
        }

        public virtual BaseViewModel CurrentOverlayViewModel => null;

        /// <summary>
        /// Whether the page may show an input overlay, such as a keyboard, above its content.
        /// </summary>
        public bool SupportsOverlay { get; set; } = true;

        /// <summary>
        /// The focus identifier of what the page itself shows above the view model's controls.
        /// </summary>
        public virtual string GetFocusIdentifier()
        {
            return null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual bool IsPageForStartPage => false;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            SubscribeToMessagingCenter();
            CoreViewModel?.OnAppearing();

            if (ShouldLogNavigationFinished())
            {
                CoreViewModel?.Logger.Log("Navigation finished: {0}", GetType().Name);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            UnsubscribeFromMessagingCenter();
        }

        /// <summary>
        /// Tells the view model that the page is gone; a view model the navigation service marked
        /// for removal is dropped here.
        /// </summary>
        protected void OnCoreViewModelDisappearing()
        {
            var coreViewModel = CoreViewModel;
            if (coreViewModel == null)
            {
                return;
            }

            coreViewModel.OnDisappearing();

            if (coreViewModel.IsGettingRemovedFromViewStack)
            {
                CoreViewModel = null;
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (width <= 0 || height <= 0)
            {
                return;
            }

            var responsiveLayoutInfo = new ResponsiveLayoutInfo(width, height);
            if (!responsiveLayoutInfo.Equals(_responsiveLayoutInfo))
            {
                _responsiveLayoutInfo = responsiveLayoutInfo;
                UpdateResponsiveLayout(responsiveLayoutInfo);
            }
        }

        protected virtual void UpdateResponsiveLayout(ResponsiveLayoutInfo info)
        {
        }

        protected virtual bool ShouldLogNavigationFinished()
        {
            return true;
        }

        protected virtual void SetupCoreViewModel(BaseViewModel coreViewModel)
        {
        }

        protected virtual void SubscribeToCoreViewModel(BaseViewModel coreViewModel)
        {
            coreViewModel.PropertyChanged += CoreViewModelOnPropertyChanged;
        }

        protected virtual void UnsubscribeFromCoreViewModel(BaseViewModel coreViewModel)
        {
            coreViewModel.PropertyChanged -= CoreViewModelOnPropertyChanged;
        }

        protected virtual void CoreViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected virtual void SubscribeToMessagingCenter()
        {
        }

        protected virtual void UnsubscribeFromMessagingCenter()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _coreViewModel != null)
            {
                UnsubscribeFromCoreViewModel(_coreViewModel);
            }
        }
    }
}
