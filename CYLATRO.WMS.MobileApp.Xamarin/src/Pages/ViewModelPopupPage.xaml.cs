/*
 * Shows a numeric quantity keyboard as an overlay inside this popup when a quantity entry reports
 * focus, writes the typed value back to that entry, and opens a camera scan page on an upward
 * swipe. Messaging-center messages start each flow: "Focused" from a MengenEntry and
 * "KameraScanResult" from ScanPage. The keyboard is built lazily through the core view model's
 * factory, and its OnInput and OnCancel events are hooked only while the page is shown.
 * OverlayContent, _currentOverlay and IsOverlayVisible together hold the overlay state, and every
 * UI change is posted to the main thread.
 */
using System;
using FFImageLoading.Svg.Forms;
using CYLATRO.WMS.MobileApp.ViewModel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewModelPopupPage : CYLATRO.MobileApp.Shared.Xamarin.ViewModelPopupPage
    {
        public ViewModelPopupPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when no overlay is open or when the overlay's binding context is not a
        /// BaseViewModel.
        /// </summary>
        public override CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel CurrentOverlayViewModel => _currentOverlay?.BindingContext as CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;
        /// <summary>
        /// The first read creates a filling StackLayout without raising a change notification; only
        /// the setter notifies.
        /// </summary>
        public StackLayout OverlayContent { get => _overlayContent ?? (_overlayContent = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand }); private set { _overlayContent = value; OnPropertyChanged(nameof(OverlayContent)); } }

        /// <summary>
        /// Stays null while CreateMengeTastatur returns null, so creation is tried again on the
        /// next read.
        /// </summary>
        private MengeKeyboard MengeKeyboard => _mengeKeyboard ?? (_mengeKeyboard = CreateMengeTastatur());
        private SwipeGestureRecognizer OpenCamGesture => _openCamGesture ?? (_openCamGesture = CreateOpenCamGesture());
        
        #region Overrides of BasePopupPage

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Re-attaches the handlers that OnDisappearing removed. On the first appearance the
            // keyboard usually does not exist yet, and CreateMengeTastatur subscribes it itself.
            SubscribeToMengeKeyboard();

            // The lazy property always returns the same recognizer, so the Contains check keeps
            // repeated appearances from adding a second swipe handler.
            if (CoreViewModel is PageViewModel pageViewModel && pageViewModel.IsAutoCamScanVisible && !Content.GestureRecognizers.Contains(OpenCamGesture))
            {
                Content.GestureRecognizers.Add(OpenCamGesture);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            UnsubscribeFromMengeKeyboard();
        }

        protected override void SubscribeToMessagingCenter()
        {
            MessagingCenter.Subscribe<MengenEntry>(this, "Focused", MengenEingabeFocused);
            // Only the sender's arrival matters here; ScanResult closes the scan page and ignores
            // the decoded Result.
            MessagingCenter.Subscribe<ScanPage, Result>(this, "KameraScanResult", ScanResult);
        }

        protected override void UnsubscribeFromMessagingCenter()
        {
            MessagingCenter.Unsubscribe<MengenEntry>(this, "Focused");
            MessagingCenter.Unsubscribe<ScanPage, Result>(this, "KameraScanResult");
        }
        
        #endregion

        #region Private methods

        private SwipeGestureRecognizer CreateOpenCamGesture()
        {
            var gesture = new SwipeGestureRecognizer { Direction = SwipeDirection.Up };
            gesture.Swiped += (sender, args) => OpenScanPage();

            return gesture;
        }

        private void OpenScanPage()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (CoreViewModel is PageViewModel pageViewModel)
                {
                    pageViewModel.OpenScanPage();
                }
            });
        }

        private void ScanResult(ScanPage scanPage, Result result)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (CoreViewModel is PageViewModel pageViewModel)
                {
                    pageViewModel.CloseScanPage();
                }
            });
        }

        private void ShowOverlay(View content)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // A null or false SupportsOverlay leaves the overlay untouched.
                if (SupportsOverlay == true)
                {
                    // Clearing first keeps at most one child in the overlay, so a new overlay
                    // replaces the old one.
                    OverlayContent.Children.Clear();
                    OverlayContent.Children.Add(content);
                    _currentOverlay = content;

                    IsOverlayVisible = true;
                }
            });
        }

        private void CloseOverlay()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay == true)
                {
                    OverlayContent.Children.Clear();
                    _currentOverlay = null;

                    IsOverlayVisible = false;
                }
            });
        }
        
        private MengeKeyboard CreateMengeTastatur()
        {
            var viewModel = CoreViewModel?.ViewModelFactory.CreateViewModel<MengeKeyboardViewModel>();
            if (viewModel == null)
            {
                return null;
            }
            
            // The field is set before subscribing because SubscribeToMengeKeyboard reads
            // _mengeKeyboard; without it no handler would be attached.
            _mengeKeyboard = new MengeKeyboard(viewModel);

            SubscribeToMengeKeyboard();
            
            return _mengeKeyboard;
        }

        private void MengeKeyboardOnCancel()
        {
            CloseOverlay();
        }

        private void MengeKeyboardOnInput(decimal? menge)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay == true)
                {
                    // A null quantity leaves the target unchanged but still closes the overlay.
                    if (menge != null)
                    {
                        var mengenEingabe = _currentMengenEingabe;
                        var stepperEingabe = _currentStepperEingabe;

                        // A focused MengenEntry with a view model takes precedence; the stepper is
                        // written only when no such entry is pending.
                        if (mengenEingabe?.ViewModel != null)
                        {
                            mengenEingabe.ViewModel.Menge = menge.Value;
                        }
                        else if (stepperEingabe != null)
                        {
                            // Convert.ToInt32 rounds to the nearest even number, so 2.5 becomes 2
                            // and 3.5 becomes 4. A value outside the Int32 range throws
                            // OverflowException.
                            stepperEingabe.Value = Convert.ToInt32(menge.Value);
                        }
                    }
                    CloseOverlay();
                }

                // Both targets are cleared even when overlays are not supported, so a later input
                // cannot write into a stale entry.
                _currentMengenEingabe = null;
                _currentStepperEingabe = null;
            });
        }

        private void SubscribeToMengeKeyboard()
        {
            if (_mengeKeyboard?.ViewModel != null)
            {
                _mengeKeyboard.ViewModel.OnCancel += MengeKeyboardOnCancel;
                _mengeKeyboard.ViewModel.OnInput += MengeKeyboardOnInput;
            }
        }

        private void UnsubscribeFromMengeKeyboard()
        {
            if (_mengeKeyboard?.ViewModel != null)
            {
                _mengeKeyboard.ViewModel.OnCancel -= MengeKeyboardOnCancel;
                _mengeKeyboard.ViewModel.OnInput -= MengeKeyboardOnInput;
            }
        }

        private void MengenEingabeFocused(MengenEntry mengenEingabe)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Reading MengeKeyboard here is what first creates and subscribes the keyboard.
                if (SupportsOverlay == true && MengeKeyboard != null)
                {
                    // Resets the keyboard's earlier input before it shows the current entry's
                    // value; PreviousMenge is null when the entry has no view model.
                    MengeKeyboard.ViewModel.Clean();
                    MengeKeyboard.ViewModel.PreviousMenge = mengenEingabe.ViewModel?.Menge;

                    _currentMengenEingabe = mengenEingabe;

                    ShowOverlay(MengeKeyboard);
                }
            });
        }
        
        #endregion

        #region Objects

        /// <summary>
        /// Set only after a successful CreateMengeTastatur; the two entry fields name the control
        /// that receives the next keyboard input.
        /// </summary>
        private MengeKeyboard _mengeKeyboard;
        private MengenEntry _currentMengenEingabe;
        private CustomControls.Stepper _currentStepperEingabe;

        private SwipeGestureRecognizer _openCamGesture;
        private StackLayout _overlayContent;
        private View _currentOverlay;

        #endregion
    }
}
