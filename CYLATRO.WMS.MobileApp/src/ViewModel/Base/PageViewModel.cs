/*
 * Base class for page view models. It takes page-level services from the params object and keeps a
 * list of nested view models, passing lifecycle, focus, control registration, reset and dispose
 * calls on to each of them. OnAppearing and OnDisappearing are sealed, so subclasses hook in
 * through the bool overloads, which say whether the page was just pushed or popped. While shown,
 * the page listens to AutoStoreDomain changes to keep IsAutoStoreVisible current, and to each
 * nested article-input view model's not-distinct event to offer a choice sheet. It also opens the
 * camera scan popup, either on command or after an automatic countdown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    public class PageViewModel : BaseViewModel, IPageViewModel
    {
        private bool _doPlayReadySoundOnAppearing;
        private bool _isBusy;
        private string _title;
        private bool _isAutoStoreVisible;
        /// <summary>
        /// Holds the focused identifier from when the scan popup opened, so CloseScanPage can
        /// restore it.
        /// </summary>
        private string _focusIdentifierBeforeScanPage;

        public PageViewModel(IPageViewModelParams parameters) : base(parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            NavigationService = parameters.NavigationService;
            UserStateViewModel = parameters.UserStateViewModel;
            PopupNavigationService = parameters.PopupNavigationService;
            GetAdditionalOptionsServiceRequest = parameters.GetAdditionalOptionsServiceRequest;
            AutoStoreDomain = parameters.AutoStoreDomain;
            PermissionPresenter = parameters.PermissionPresenter;

            // UserStateViewModel starts as the first nested view model, so it receives every
            // forwarded lifecycle, focus and control call.
            SubViewModels = new ObservableCollection<CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel>
            {
                UserStateViewModel
            };

            OpenScanPageCommand = CreateCommand(OpenScanPage, nameof(OpenScanPageCommand));
        }

        public UserStateViewModel UserStateViewModel { get; }
        public INavigationService NavigationService { get; }
        public IPopupService PopupNavigationService { get; }
        public IGetAdditionalOptionsServiceRequest GetAdditionalOptionsServiceRequest { get; }
        public IAutoStoreDomain AutoStoreDomain { get; }
        public IPermissionPresenter PermissionPresenter { get; }
        public ObservableCollection<CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel> SubViewModels { get; }

        // Commands
        public RelayCommand OpenScanPageCommand { get; }

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => Set(ref _isBusy, value);
        }

        public bool IsAutoStoreVisible
        {
            get => _isAutoStoreVisible;
            private set => Set(ref _isAutoStoreVisible, value);
        }

        /// <summary>
        /// Needs all three: the camera scanner is available, cam scan is enabled in settings, and
        /// HasControlForCamScan reports a target. Subclasses may override the whole rule.
        /// </summary>
        public virtual bool IsAutoCamScanVisible => SettingsData.IsCameraAsScannerAvailable
                                                    && SettingsData.CamScanEnabled
                                                    && HasControlForCamScan();

        /// <summary>
        /// Falls back to true while the user state or its options are not loaded.
        /// </summary>
        public bool IsWmsLager => UserStateViewModel?.UserState?.Options?.IsWmsLager ?? true;

        protected bool DoPlayReadySoundOnAppearing
        {
            get => _doPlayReadySoundOnAppearing;
            set => Set(ref _doPlayReadySoundOnAppearing, value);
        }

        public void OpenAutoStore()
        {
            AutoStoreDomain.ShowState();
        }

        public sealed override void OnAppearing()
        {
            // The page counts as pushed when it is the current navigation target. It counts as
            // merely re-shown when another page above it was closed.
            var isPushed = NavigationService.CurrentNavigationTarget == this;
            
            // The subclass hook runs before base.OnAppearing, and nested view models appear after
            // both.
            OnAppearing(isPushed);
            base.OnAppearing();

            CallForEachSubViewModel(OnSubviewAppearing);

            if (isPushed && DoPlayReadySoundOnAppearing)
            {
                SoundPlayService.PlaySound(SoundPlaySound.Ready);
            }

            SetFocusOnAppearing(isPushed);

            UpdateIsAutoStoreVisible();
            // The handler is only attached if AutoStore is available at the moment the page
            // appears. If it becomes available later, the page only notices on its next
            // appearance.
            if (AutoStoreDomain.AutoStoreState.IsAvailable)
            {
                AutoStoreDomain.PropertyChanged += AutoStoreDomain_PropertyChanged;
            }
        }

        public sealed override void OnDisappearing()
        {
            // Computed before base.OnDisappearing. It is true once the navigation stack no longer
            // holds this view model.
            var isPopped = !NavigationService.ContainsViewModel(this);
            base.OnDisappearing();
            OnDisappearing(isPopped);

            CallForEachSubViewModel(OnSubviewDisappearing);

            // Detaching a handler that was never attached is harmless for a C# event, so this runs
            // even when OnAppearing skipped the subscription.
            AutoStoreDomain.PropertyChanged -= AutoStoreDomain_PropertyChanged;
        }

        /// <summary>
        /// The page's own controls are tried first, then each nested view model in list order. The
        /// first one that accepts the focus wins.
        /// </summary>
        public override bool SetFocus(string identifier)
        {
            if (base.SetFocus(identifier))
            {
                return true;
            }

            // ToList iterates a snapshot, so a focus handler that changes SubViewModels cannot
            // break the loop.
            foreach (var baseViewModel in SubViewModels.ToList())
            {
                if (baseViewModel?.SetFocus(identifier) ?? false)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Searches the same way as SetFocus. Null means neither the page nor any nested view model
        /// has a focused control.
        /// </summary>
        public override string GetCurrentFocusIdentifier()
        {
            var focusIndicatifier = base.GetCurrentFocusIdentifier();

            if (focusIndicatifier != null)
            {
                return focusIndicatifier;
            }

            foreach (var baseViewModel in SubViewModels.ToList())
            {
                focusIndicatifier = baseViewModel?.GetCurrentFocusIdentifier();

                if (focusIndicatifier != null)
                {
                    return focusIndicatifier;
                }
            }

            return null;
        }

        public override void RegisterControl(IViewModelControl control)
        {
            // Nested view models get the control before the page's own registration.
            foreach (var baseViewModel in SubViewModels.ToList())
            {
                baseViewModel?.RegisterControl(control);
            }

            base.RegisterControl(control);
        }

        public override void UnregisterControl(IViewModelControl control)
        {
            foreach (var baseViewModel in SubViewModels.ToList())
            {
                baseViewModel?.UnregisterControl(control);
            }

            base.UnregisterControl(control);
        }

        public override void Reset()
        {
            base.Reset();
            
            CallForEachSubViewModel(s => s?.Reset());
        }

        public void OpenScanPage()
        {
            OpenScanPageAsync().FireAndForget(ExceptionHandler);
        }

        /// <summary>
        /// Remembers the focus even when camera permission is then refused and no popup opens.
        /// </summary>
        public async Task OpenScanPageAsync()
        {
            _focusIdentifierBeforeScanPage = LastFocusedIdentifier;

            if (await PermissionPresenter.RequestCameraPermissionAsync())
            {
                PopupNavigationService.DisplayPopup("ScanPage",
                    ViewModelFactory.CreateViewModel<ScanPageViewModel>());
            }
        }

        public void CloseScanPage()
        {
            PopupNavigationService.ClosePopup();
            // Restores the focus from before the popup so the next focus step returns to the field
            // the user was on.
            LastFocusedIdentifier = _focusIdentifierBeforeScanPage;
        }

        protected virtual void OnAppearing(bool isPushed)
        {
        }

        protected virtual void OnDisappearing(bool isPopped)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Tracked on both the dispose path and the finalizer path.
            AnalyticsTracker.TrackEvent("Dispose", "PageViewModel", GetType().Name);

            // Nested parts are disposed before the list is cleared, so none survive the page, and
            // the base is disposed last. The finalizer leaves them alone: they are finalized on their own.
            if (disposing)
            {
                CallForEachSubViewModel(s => s.Dispose());
                SubViewModels.Clear();
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// The model is passed to the factory. The result is registered as a nested view model at
        /// once, so it follows the page lifecycle and is disposed with it.
        /// </summary>
        protected TViewModelType CreateSubViewModel<TViewModelType>(object model = null)
            where TViewModelType : CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel
        {
            var subviewModel = CreateViewModel<TViewModelType>(model);

            AddSubViewModel(subviewModel);

            return subviewModel;
        }

        protected void AddSubViewModel(CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel subViewModel)
        {
            // If the page is already shown, the new view model appears and its event is hooked
            // before it joins the list.
            if (HasAppearance)
            {
                OnSubviewAppearing(subViewModel);
            }

            SubViewModels.Add(subViewModel);

            if (HasAppearance)
            {
                // Focus is re-evaluated with isPushed false. Only the delayed desired-focus branch
                // can run then, and only when AutoFocusEnabled is off.
                SetFocusOnAppearing(false);
            }
        }

        protected void RemoveSubViewModel(CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel subViewModel)
        {
            // It disappears and is unhooked before removal so no event handler stays attached to a
            // removed view model.
            if (HasAppearance)
            {
                OnSubviewDisappearing(subViewModel);
            }

            SubViewModels.Remove(subViewModel);
        }

        /// <summary>
        /// Creates one EnumViewModel per value, in Enum.GetValues order. Each one is also a nested
        /// view model of the page.
        /// </summary>
        protected ObservableRangeCollection<EnumViewModel<TEnum, TEnumFormatter>>
            GetAllEnumViewModels<TEnum, TEnumFormatter>()
            where TEnumFormatter : CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter.IEnumFormatter<TEnum>
        {
            var result = new ObservableRangeCollection<EnumViewModel<TEnum, TEnumFormatter>>();

            foreach (var value in Enum.GetValues(typeof(TEnum)))
            {
                result.Add(CreateSubViewModel<EnumViewModel<TEnum, TEnumFormatter>>(value));
            }

            return result;
        }

        /// <summary>
        /// Shows an action sheet with one button per candidate. Choosing a button passes that
        /// candidate to the callback, while cancel calls nothing.
        /// </summary>
        protected virtual void ArtikelEingabeViewModel_OnStoppedDueToNotDistinctArtikel(IEnumerable<Artikel> candidates, Action<Artikel> callback)
        {
            var title = LocalizationProvider.Localize("ArtikelEingabe_ArtikelNichtEindeutig_Choice_Title");
            var cancelButton = new ActionSheetButton(
                LocalizationProvider.Localize("ArtikelEingabe_ArtikelNichtEindeutig_Choice_Cancel"));

            var buttons = new List<ActionSheetButton>();

            foreach (var candidate in candidates)
            {
                var actionSheetDescription = candidate.Nummer + ": " + candidate.Name;
                // The factor is only shown when above 1: Nummer 4711, Name "Schraube", Faktor 10
                // gives "4711: Schraube (10)", while Faktor 1 gives "4711: Schraube".
                if (candidate.Faktor > 1)
                {
                    actionSheetDescription += $" ({candidate.Faktor})";
                }
                
                var button = new ActionSheetButton(actionSheetDescription,
                    () => { callback(candidate); });

                buttons.Add(button);
            }
            
            ActionSheetService.DisplayActionSheet(title, cancelButton, null, buttons.ToArray());
        }

        protected virtual bool ShouldAutoStoreBeVisible()
        {
            // Visible only while AutoStore is available and a process is running.
            return AutoStoreDomain.AutoStoreState.IsAvailable
                   && AutoStoreDomain.CurrentProcess != null;
        }

        protected virtual bool HasControlForCamScan()
        {
            // By default cam scan needs a desired focus target to put the scanned text into.
            return !string.IsNullOrEmpty(DesiredFocusIdentifier);
        }

        private void OnSubviewDisappearing(CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel subViewModel)
        {
            subViewModel.OnDisappearing();
            
            // Undoes the subscription made in OnSubviewAppearing.
            if (subViewModel is IArtikelEingabeViewModel artikelEingabeViewModel)
            {
                artikelEingabeViewModel.OnStoppedDueToNotDistinctArtikel -=
                    ArtikelEingabeViewModel_OnStoppedDueToNotDistinctArtikel;
            }
        }

        private void OnSubviewAppearing(CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel subViewModel)
        {
            subViewModel?.OnAppearing();

            if (subViewModel is IArtikelEingabeViewModel artikelEingabeViewModel)
            {
                artikelEingabeViewModel.OnStoppedDueToNotDistinctArtikel +=
                    ArtikelEingabeViewModel_OnStoppedDueToNotDistinctArtikel;
            }
        }

        /// <summary>
        /// Three cases, checked in order. The continuations use
        /// TaskScheduler.FromCurrentSynchronizationContext, which throws without a current
        /// synchronization context, so this must be called on the UI thread.
        /// </summary>
        private void SetFocusOnAppearing(bool isPushed)
        {
            if (isPushed && SettingsData.NumPadAutoOpenEnabled)
            {
                // Case one, on push with num pad auto-open: after 500 ms, focus the "Menge" field.
                // If there is none and AutoFocus is off, focus the desired identifier instead.
                Task.Delay(500).ContinueWith(t =>
                {
                    if (!SetFocus(@"Menge")
                        && !SettingsData.AutoFocusEnabled)
                    {
                        SetFocusToDesiredIdentifier();
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext()).FireAndForget(ExceptionHandler);
            }
            else if (isPushed && IsAutoCamScanVisible && SettingsData.AutoCamScanEnabled)
            {
                // Case two, on push with auto cam scan: show a countdown that opens the scan page.
                OpenScanPageWithDelay(SettingsData.AutoCamScanDuration);
            }
            else if (!SettingsData.AutoFocusEnabled)
            {
                // Case three, for any other appearance with AutoFocus off: focus the desired
                // identifier after 500 ms. With AutoFocus on, nothing is done here.
                Task.Delay(500)
                    .ContinueWith(t => SetFocusToDesiredIdentifier(), TaskScheduler.FromCurrentSynchronizationContext())
                    .FireAndForget(ExceptionHandler);
            }
        }

        private void AutoStoreDomain_PropertyChanged(object sender,
            PropertyChangedEventArgs e)
        {
            // Only changes to CurrentProcess recompute visibility. Other property changes are
            // ignored.
            if (e.PropertyName.Equals(nameof(AutoStoreDomain.CurrentProcess)))
            {
                UpdateIsAutoStoreVisible();
            }
        }

        private void UpdateIsAutoStoreVisible()
        {
            IsAutoStoreVisible = ShouldAutoStoreBeVisible();
        }

        private void OpenScanPageWithDelay(int delay)
        {
            var popupViewModel = CreateViewModel<CountDownMessageViewModel>();
            // The countdown gets AutoCamScanDuration, a cancel text and OpenScanPage as the action
            // to run.
            popupViewModel.InitializeViewModel(LocalizationProvider.Localize("OpenScanPage_OpenWithDelay_Description"),
                delay, LocalizationProvider.Localize("OpenScanPage_OpenWithDelay_Cancel"), OpenScanPage);

            PopupNavigationService.DisplayPopup("CountDownMessage", popupViewModel);
        }

        private void CallForEachSubViewModel(Action<CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel> action)
        {
            // Works on a snapshot and skips null entries, so the action may add or remove nested
            // view models safely.
            foreach (var subViewModel in SubViewModels.ToList())
            {
                if (subViewModel != null)
                {
                    action(subViewModel);
                }
            }
        }
    }
}
