using System;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Xamarin;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Workflows;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;
using Stepper = CYLATRO.WMS.MobileApp.Xamarin.CustomControls.Stepper;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewModelContentPage : CYLATRO.MobileApp.Shared.Xamarin.ViewModelContentPage
    {
        public ViewModelContentPage()
        {
            InitializeComponent();
        }

        ~ViewModelContentPage()
        {
            Dispose(false);
        }

        private DateTime _appearance;
        private bool _didPerformUwpWorkaround;
        private MengeKeyboard? _mengeKeyboard;
        private MengenEntry? _currentMengenEingabe;
        private Stepper? _currentStepperEingabe;
        private MhdKeyboard? _mhdKeyboard;
        private SwipeGestureRecognizer? _openCamGesture;
        private ArtikelEingabe? _currentArtikelEingabe;
        private View? _currentOverlay;

        public ToolbarItem? WorkflowItem { get; set; }
        public ToolbarItem? DruckItem { get; set; }
        public Action? OnSearchItemAdded { get; set; }

        public ToolbarItem BarcodeItem
        {
            get => _barcodeItem ??= new ToolbarItem("Barcode scannen", "barcode.png", OpenScanPage, ToolbarItemOrder.Default, 30) {AutomationId = "ToolbarBarcodeItem"};
        }

        public ToolbarItem SearchItem
        {
            get => _searchItem ??= new ToolbarItem("Suchen", "search.png", () => {}, ToolbarItemOrder.Default, 5) {AutomationId = "ToolbarSearchItem"};
        }

        public ToolbarItem AutoStoreItem
        {
            get => _autoStoreItem ??= new ToolbarItem("AutoStore", "autostore.png", AutoStoreItemActivated, ToolbarItemOrder.Default, 0) {AutomationId = "AutoStore"};
        }

        public override BaseViewModel? CurrentOverlayViewModel => _currentOverlay?.BindingContext as BaseViewModel;

        private MengeKeyboard? MengeKeyboard
        {
            get
            {
                if (_mengeKeyboard is null)
                {
                    if (CoreViewModel?.ViewModelFactory.CreateViewModel<MengeKeyboardViewModel>() is { } mengeKeyboardViewModel)
                    {
                        _mengeKeyboard = new MengeKeyboard(mengeKeyboardViewModel);
                        SubscribeToMengeKeyboard();
                    }
                }

                return _mengeKeyboard;
            }
        }

        private MhdKeyboard? MhdKeyboard
        {
            get
            {
                if (_mhdKeyboard is null)
                {
                    if (CoreViewModel.ViewModelFactory.CreateViewModel<MhdKeyboardViewModel>() is { } mhdKeyboardViewModel)
                    {
                        _mhdKeyboard = new MhdKeyboard(mhdKeyboardViewModel);
                        SubscribeToMhdKeyboard();
                    }
                }

                return _mhdKeyboard;
            }
        }

        private SwipeGestureRecognizer OpenCamGesture
        {
            get
            {
                if (_openCamGesture is null)
                {
                    _openCamGesture = new SwipeGestureRecognizer {Direction = SwipeDirection.Down};
                    _openCamGesture.Swiped += (sender, args) => OpenScanPage();
                }

                return _openCamGesture;
            }
        }

        public override string? GetFocusIdentifier()
        {
            if (_currentOverlay == null)
            {
                return null;
            }
            if (_currentOverlay == MengeKeyboard)
            {
                return "Menge";
            }
            if (_currentOverlay == MhdKeyboard)
            {
                return "Mhd";
            }
            return null;
        }

        protected override void SetupCoreViewModel([NotNull] BaseViewModel coreViewModel)
        {
            AddWorkflowItem();
            AddDruckItem();
            UpdateAutoStoreItem();
        }

        protected override void CoreViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (CoreViewModel is AdditionalOptionsPage)
            {
                if (e.PropertyName == nameof(AdditionalOptionsPage.IsOpenWorkflowsVisible))
                {
                    AddWorkflowItem();
                }

                if (e.PropertyName == nameof(AdditionalOptionsPage.IsOpenDruckVorlagenVisible))
                {
                    AddDruckItem();
                }
            }

            if (CoreViewModel is PageViewModel pageViewModel && e.PropertyName == nameof(PageViewModel.IsAutoStoreVisible))
            {
                UpdateAutoStoreItem();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _appearance = DateTime.Now;

            SubscribeToMengeKeyboard();
            SubscribeToMhdKeyboard();

            if (CoreViewModel is PageViewModel pageViewModel && pageViewModel.IsAutoCamScanVisible)
            {
                AddBarcodeItem();
                if (Content.GestureRecognizers.Contains(OpenCamGesture) is false)
                {
                    Content.GestureRecognizers.Add(OpenCamGesture);
                }
            }

            if (CoreViewModel is SearchPageViewModel searchPageViewModel && searchPageViewModel.IsSearchBoxVisilble == false)
            {
                AddSearchItem();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            UnsubscribeFromMengeKeyboard();
            UnsubscribeFromMhdKeyboard();

            if (Device.RuntimePlatform == "UWP" && !_didPerformUwpWorkaround)
            {
                // Workaround for bizarre CollectionView rendering at app start
                int? navigationStackCount = Navigation?.NavigationStack?.Count;
                TimeSpan delay = DateTime.Now.Subtract(_appearance);
                if (navigationStackCount == 1 && delay < TimeSpan.FromSeconds(1))
                {
                    _didPerformUwpWorkaround = true;
                    return;
                }
            }

            OnCoreViewModelDisappearing();
        }

        protected override void SubscribeToMessagingCenter()
        {
            MessagingCenter.Subscribe<MengenEntry>(this, "Focused", MengenEingabeFocused);
            MessagingCenter.Subscribe<ArtikelEingabe, DateTime?>(this, "DateInput", ArtikelEingabeDateInputWanted);
            MessagingCenter.Subscribe<ScanPage, ZXing.Result>(this, "KameraScanResult", ScanResult);
            MessagingCenter.Subscribe<Stepper>(this, "Focused", SteppernEingabeFocused);
        }

        protected override void UnsubscribeFromMessagingCenter()
        {
            MessagingCenter.Unsubscribe<MengenEntry>(this, "Focused");
            MessagingCenter.Unsubscribe<ArtikelEingabe, DateTime?>(this, "DateInput");
            MessagingCenter.Unsubscribe<ScanPage, ZXing.Result>(this, "KameraScanResult");
            MessagingCenter.Unsubscribe<Stepper>(this, "Focused");
        }

        private void MengenEingabeFocused(MengenEntry mengenEingabe)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay is false || MengeKeyboard is null)
                {
                    return;
                }

                MengeKeyboard.ViewModel.Clean();
                MengeKeyboard.ViewModel.PreviousMenge = mengenEingabe.ViewModel?.Menge;

                _currentMengenEingabe = mengenEingabe;

                ShowOverlay(MengeKeyboard);
            });
        }

        private void SteppernEingabeFocused(Stepper stepper)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay is false || MengeKeyboard is null)
                {
                    return;
                }

                MengeKeyboard.ViewModel.Clean();
                MengeKeyboard.ViewModel.PreviousMenge = (decimal) stepper.Value;

                _currentStepperEingabe = stepper;

                ShowOverlay(MengeKeyboard);
            });
        }

        private void ArtikelEingabeDateInputWanted(ArtikelEingabe artikelEingabe, DateTime? dateTime)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay is false || MhdKeyboard is null)
                {
                    return;
                }

                MhdKeyboard.ViewModel.Reset(dateTime);

                _currentArtikelEingabe = artikelEingabe;

                ShowOverlay(MhdKeyboard);
            });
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

        private void ScanResult(ScanPage scanPage, ZXing.Result result)
        {
            // Don't close the cam when auto cam scan is active and multiple popups are open (filter, printer selection) 
            if (CoreViewModel is PageViewModel pageViewModel && pageViewModel.IsAutoCamScanVisible && pageViewModel.PopupNavigationService.PopupCount > 1)
            {
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                if (CoreViewModel is PageViewModel currentPageViewModel)
                {
                    currentPageViewModel.CloseScanPage();
                }
            });
        }

        private void ShowOverlay(View content)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay)
                {
                    var popupPage = new PopupPage
                                    {
                                        Content = content,
                                        Animation = new MoveAnimation
                                                    {
                                                        PositionIn = MoveAnimationOptions.Right,
                                                        PositionOut = MoveAnimationOptions.Right
                                                    }
                                    };

                    _currentOverlay = content;
                    IsOverlayVisible = true;

                    PopupNavigation.Instance.PushAsync(popupPage, true).FireAndForget();
                }
            });
        }

        private void CloseOverlay()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay)
                {
                    _currentOverlay = null;
                    IsOverlayVisible = false;
                    PopupNavigation.Instance.PopSafeAsync().FireAndForget();
                }
            });
        }

        private void MengeKeyboardOnCancel()
        {
            _currentMengenEingabe = null;
            _currentStepperEingabe = null;
            CloseOverlay();
        }
        
        private void MhdKeyboardOnCancel()
        {
            CloseOverlay();
        }

        private void MengeKeyboardOnInput(decimal? menge)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay)
                {
                    if (menge.HasValue)
                    {
                        MengenEntry? mengenEntry = _currentMengenEingabe;
                        Stepper? stepper = _currentStepperEingabe;
                        if (mengenEntry?.ViewModel is not null)
                        {
                            mengenEntry.ViewModel.Menge = menge.Value;
                        }
                        else if (stepper is not null)
                        {
                            stepper.Value = Convert.ToInt32(menge.Value);
                        }
                    }

                    CloseOverlay();
                }

                _currentMengenEingabe = null;
                _currentStepperEingabe = null;
            });
        }
        
        private void MhdKeyboardOnInput(DateTime? dateTime)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (SupportsOverlay)
                {
                    if (dateTime.HasValue)
                    {
                        if (_currentArtikelEingabe.ViewModel is not null)
                        {
                            _currentArtikelEingabe.ViewModel.Mhd = dateTime;
                        }
                    }

                    CloseOverlay();
                }
            });
        }

        private void SubscribeToMengeKeyboard()
        {
            if (_mengeKeyboard?.ViewModel is not null)
            {
                _mengeKeyboard.ViewModel.OnCancel += MengeKeyboardOnCancel;
                _mengeKeyboard.ViewModel.OnInput += MengeKeyboardOnInput;
            }
        }
        
        private void UnsubscribeFromMengeKeyboard()
        {
            if (_mengeKeyboard?.ViewModel is not null)
            {
                _mengeKeyboard.ViewModel.OnCancel -= MengeKeyboardOnCancel;
                _mengeKeyboard.ViewModel.OnInput -= MengeKeyboardOnInput;
            }
        }

        private void SubscribeToMhdKeyboard()
        {
            if (_mhdKeyboard?.ViewModel is not null)
            {
                _mhdKeyboard.ViewModel.OnCancel += MhdKeyboardOnCancel;
                _mhdKeyboard.ViewModel.OnInput += MhdKeyboardOnInput;
            }
        }
        
        private void UnsubscribeFromMhdKeyboard()
        {
            if (_mhdKeyboard?.ViewModel is not null)
            {
                _mhdKeyboard.ViewModel.OnCancel -= MhdKeyboardOnCancel;
                _mhdKeyboard.ViewModel.OnInput -= MhdKeyboardOnInput;
            }
        }

        private void AddWorkflowItem()
        {
            RemoveWorkflowItem();

            BaseViewModel? vm = CoreViewModel;
            if (vm is AdditionalOptionsPage workflowsPage && workflowsPage.IsOpenWorkflowsVisible)
            {
                WorkflowItem = new ToolbarItem("Workflows", "workflows.png", () =>
                                                                             {
                                                                                 workflowsPage.OpenWorkflowsCommand.ExecuteIfCan(null, true);
                                                                             }, ToolbarItemOrder.Primary, 10){AutomationId = "ToolbarWorkflowItem"};

                ToolbarItems.Add(WorkflowItem);
            }
        }

        private void AddDruckItem()
        {
            RemoveDruckItem();

            BaseViewModel? vm = CoreViewModel;
            if (vm is AdditionalOptionsPage druckPage && druckPage.IsOpenDruckVorlagenVisible)
            {
                DruckItem = new ToolbarItem("Drucken", "printer.png", () =>
                                                                       {
                                                                           druckPage.OpenDruckVorlagenCommand.ExecuteIfCan(null, true);
                                                                       }, ToolbarItemOrder.Default, 20){AutomationId = "ToolbarDruckItem"};

                ToolbarItems.Add(DruckItem);
            }
        }

        private void AddBarcodeItem()
        {
            ToolbarItems.Remove(BarcodeItem);
            ToolbarItems.Add(BarcodeItem);
        }

        private void AddSearchItem()
        {
            if (ToolbarItems.Contains(SearchItem) is false)
            {
                ToolbarItems.Add(SearchItem);
                OnSearchItemAdded?.Invoke();
            }
        }

        private void UpdateAutoStoreItem()
        {
            if (CoreViewModel is PageViewModel pageViewModel && pageViewModel.IsAutoStoreVisible)
            {
                AddAutoStoreItem();
            }
            else
            {
                RemoveAutoStoreItem();
            }
        }

        private void AddAutoStoreItem()
        {
            if (ToolbarItems.Contains(AutoStoreItem) is false)
            {
                ToolbarItems.Add(AutoStoreItem);
            }
        }

        private void RemoveWorkflowItem()
        {
            ToolbarItems.Remove(WorkflowItem);
        }

        private void RemoveDruckItem()
        {
            ToolbarItems.Remove(DruckItem);
        }

        private void RemoveAutoStoreItem()
        {
            if (_autoStoreItem is null)
            {
                return;
            }

            ToolbarItems.Remove(AutoStoreItem);
        }

        private void AutoStoreItemActivated()
        {
            if (CoreViewModel is PageViewModel pageViewModel && pageViewModel.IsAutoStoreVisible)
            {
                pageViewModel.OpenAutoStore();
            }
        }

        #region BarcodeLinkFix
#if IOS
       private ToolbarItem _barcodeItem;
#else
        private ToolbarItem? _barcodeItem;
#endif
        #endregion BarcodeLinkFix

        #region SearchItemLinkerFix
#if IOS
        private ToolbarItem _searchItem;
#else
        private ToolbarItem? _searchItem;
#endif
        #endregion SearchItemLinkerFix

        #region AutoStoreItemLinkerFix
#if IOS
        private ToolbarItem _autoStoreItem;
#else
        private ToolbarItem? _autoStoreItem;
#endif
        #endregion AutoStoreItemLinkerFix
    }
}
