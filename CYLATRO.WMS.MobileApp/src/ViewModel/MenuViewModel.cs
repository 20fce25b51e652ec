/*
 * Backs the menu page with localized texts, one visibility flag per process button, Bluetooth and
 * keyboard icon resource names, and relay commands that pass navigation, logout and quit to the
 * application controller and authorization domain. The constructor fills every bound value once
 * and attaches settings and Bluetooth handlers that stay until Dispose. OnAppearing refreshes user
 * and process state and then attaches user-state, navigation and culture handlers, which
 * OnDisappearing detaches again, so these two calls must stay paired. Bluetooth events are passed
 * through DispatchToMainThread before the icon is recomputed. The three headline flags have no
 * backing fields and are announced by hand after every visibility update.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.Specialized;
using System.Linq;
using IApplicationController = CYLATRO.WMS.MobileApp.Core.IApplicationController;
using IAuthorizationDomain = CYLATRO.WMS.MobileApp.Domain.IAuthorizationDomain;

namespace CYLATRO.WMS.MobileApp.ViewModel
{
    /// <summary>
    /// Holds two sets of event subscriptions with different lifetimes: object lifetime (constructor
    /// to Dispose) and page lifetime (OnAppearing to OnDisappearing).
    /// </summary>
    public class MenuViewModel : PageViewModel
    {
        /// <summary>
        /// Read on every access of IsBluetoothButtonVisible and in each icon recomputation; the
        /// constructor rejects null with ArgumentNullException.
        /// </summary>
        private readonly IBluetoothService _bluetoothService;
        /// <summary>
        /// Used only to attach and detach the culture change handler; the texts themselves are
        /// looked up through LocalizationProvider.
        /// </summary>
        [NotNull] private readonly IInternationalizationService _internationalizationService;

        private bool _isUserLoggedIn;
        private string _bluetoothIconStateResource;
        private string _keyboardIconStateResource;

        /// <summary>
        /// The visibility fields below are written only by UpdateProcessButtonsVisibility through
        /// private setters and stay false until the constructor's first call to it.
        /// </summary>
        private bool _isWareneingangButtonVisible;
        private bool _isFreierWareneingangButtonVisible;
        private bool _isPlusbuchungButtonVisible;
        private bool _isInventurButtonVisible;
        private bool _isSammelkommissionierungButtonVisible;
        private bool _isInformationenButtonVisible;
        private bool _isEinlagerungButtonVisible;
        private bool _isNachschubButtonVisible;
        private bool _isSammelumlagerungButtonVisible;
        private bool _isUmlagerungButtonVisible;
        private bool _isMinusbuchungButtonVisible;
        private bool _isBoxenFuellenButtonVisible;
        private bool _isRollendeKommissionierungButtonVisible;
        private bool _isArtikelzustandButtonVisible;
        private bool _isRetoureButtonVisible;
        private bool _isNachschubProduktionButtonVisible;
        /// <summary>
        /// Holds the last dot-separated segment of the current process controller's ToString
        /// result, or an empty string when there is no controller.
        /// </summary>
        private string _currendProgress;
        private string _userName;
        private string _lagerName;
        private string _internHeadlineText;
        private string _wareneingangHeadlineText;
        private string _warenausgangHeadlineText;
        private string _settingsHeadlineText;
        private string _versionText;
        private string _bluetoothTitle;
        private string _keyboardTitle;
        private string _dashboardButtonText;
        private string _settingsButtonText;
        private string _plusbuchungButtonText;
        private string _wareneingangButtonText;
        private string _freierWareneingangButtonText;
        private string _inventurButtonText;
        private string _sammelkommissionierungButtonText;
        private string _boxenFuellenButtonText;
        private string _rollendeKommissionierungButtonText;
        private string _einlagerungButtonText;
        private string _nachschubButtonText;
        private string _sammelumlagerungButtonText;
        private string _umlagerungButtonText;
        private string _minusbuchungButtonText;
        private string _informationenButtonText;
        private string _artikelzustandButtonText;
        private string _logoutButtonText;
        private string _quitButtonText;
        private string _retoureButtonText;
        private string _nachschubProduktionButtonText;

        public MenuViewModel(IPageViewModelParams parameters,
            IApplicationController applicationController,
            IAuthorizationDomain authorizationDomain,
            IBluetoothService bluetoothService,
            [NotNull]IInternationalizationService internationalizationService)
          : base(parameters)
        {
            // The internationalization argument is checked through CodeGuard, while the Bluetooth
            // argument is checked inline by the throw expression in its assignment.
            CodeGuard.ArgumentNotNull(internationalizationService, nameof(internationalizationService));

            // This handler stays attached for the object's whole life and is removed only in
            // Dispose, not in OnDisappearing.
            SettingsData.PropertyChanged += SettingsData_PropertyChanged;
            _bluetoothService = bluetoothService ?? throw new ArgumentNullException(nameof(bluetoothService));
            _internationalizationService = internationalizationService;
            _bluetoothService.PropertyChanged += BluetoothService_PropertyChanged;
            _bluetoothService.OnDeviceConnectionStateChanged += BluetoothService_OnDeviceConnectionStateChanged;

            // The device list may be null, so its handler is attached only when a list exists;
            // Dispose repeats the same check before detaching.
            if (_bluetoothService.BoundedDeviceList != null)
            {
                _bluetoothService.BoundedDeviceList.CollectionChanged += BluetoothService_BoundedDeviceList_CollectionChanged;
            }

            // Fills every bound value before the page first appears. OnAppearing repeats the
            // user-state and visibility steps because the page-lifetime handlers are detached
            // while the page is hidden.
            UpdateLocalizedValues();
            UpdateUserState();
            UpdateBluetoothStateIcon();
            UpdateKeyboardStateIcon();
            UpdateProcessButtonsVisibility();

            // Logout needs an intent argument, so it is wrapped in a lambda; the other commands
            // pass controller methods as method groups.
            LogoutCommand = CreateCommand(() => authorizationDomain.Logout(AuthorizationLogoutIntent.UserAction), nameof(LogoutCommand));
            QuitCommand = CreateCommand(applicationController.HandleQuitAppRequest, nameof(QuitCommand));
            SettingsCommand = CreateCommand(applicationController.NavigateToSettings, nameof(SettingsCommand));
            DashboardCommand = CreateCommand(applicationController.NavigateToDashboard, nameof(DashboardCommand));
            WareneingangCommand = CreateCommand(applicationController.NavigateToWareneingang, nameof(WareneingangCommand));
            FreierWareneingangCommand = CreateCommand(applicationController.NavigateToFreierWareneingang, nameof(FreierWareneingangCommand));
            PlusbuchungCommand = CreateCommand(applicationController.NavigateToPlusbuchung, nameof(PlusbuchungCommand));
            MinusbuchungCommand = CreateCommand(applicationController.NavigateToMinusbuchung, nameof(MinusbuchungCommand));
            SammelkommissionierungCommand = CreateCommand(applicationController.NavigateToSammelkommissionierung, nameof(SammelkommissionierungCommand));
            BoxenFuellenCommand = CreateCommand(applicationController.NavigateToBoxenFuellen, nameof(BoxenFuellenCommand));
            RollendeKommissionierungCommand = CreateCommand(applicationController.NavigateToRollendeKommissionierung,
              nameof(RollendeKommissionierungCommand));
            InventurCommand = CreateCommand(applicationController.NavigateToInventur, nameof(InventurCommand));
            ArtikelzustandCommand =
              CreateCommand(applicationController.NavigateToArtikelzustand, nameof(ArtikelzustandCommand));
            InformationenCommand = CreateCommand(applicationController.NavigateToInformationenStartPage, nameof(InformationenCommand));
            UmlagerungCommand = CreateCommand(applicationController.NavigateToUmlagerung, nameof(UmlagerungCommand));
            EinlagerungCommand = CreateCommand(applicationController.NavigateToEinlagerung, nameof(EinlagerungCommand));
            SammelUmlagerungCommand = CreateCommand(applicationController.NavigateToSammelUmlagerung, nameof(SammelUmlagerungCommand));
            NachschubCommand = CreateCommand(applicationController.NavigateToNachschub, nameof(NachschubCommand));
            RetoureCommand = CreateCommand(applicationController.NavigateToRetoure, nameof(RetoureCommand));
            BluetoothCommand = CreateCommand(applicationController.NavigateToBluetoothSettings, nameof(BluetoothCommand));
            NachschubProduktionCommand = CreateCommand(applicationController.NavigateToNachschubProduktion, nameof(NachschubProduktionCommand));
        }

        #region Commands

        public RelayCommand LogoutCommand { get; }

        public RelayCommand QuitCommand { get; }

        public RelayCommand SettingsCommand { get; }

        public RelayCommand DashboardCommand { get; }

        public RelayCommand WareneingangCommand { get; }

        public RelayCommand FreierWareneingangCommand { get; }

        public RelayCommand PlusbuchungCommand { get; }

        public RelayCommand MinusbuchungCommand { get; }

        public RelayCommand UmlagerungCommand { get; set; }

        public RelayCommand SammelUmlagerungCommand { get; set; }

        public RelayCommand EinlagerungCommand { get; set; }

        public RelayCommand SammelkommissionierungCommand { get; }

        public RelayCommand BoxenFuellenCommand { get; }

        public RelayCommand RollendeKommissionierungCommand { get; }

        public RelayCommand InventurCommand { get; }

        public RelayCommand InformationenCommand { get; }

        public RelayCommand ArtikelzustandCommand { get; }

        public RelayCommand NachschubCommand { get; set; }

        public RelayCommand RetoureCommand { get; set; }

        public RelayCommand BluetoothCommand { get; set; }

        public RelayCommand NachschubProduktionCommand { get; set; }

        #endregion

        #region Properties

        public string InternHeadlineText
        {
            get => _internHeadlineText;
            set => Set(ref _internHeadlineText, value);
        }

        public string WareneingangHeadlineText
        {
            get => _wareneingangHeadlineText;
            set => Set(ref _wareneingangHeadlineText, value);
        }

        public string WarenausgangHeadlineText
        {
            get => _warenausgangHeadlineText;
            set => Set(ref _warenausgangHeadlineText, value);
        }

        public string SettingsHeadlineText
        {
            get => _settingsHeadlineText;
            set => Set(ref _settingsHeadlineText, value);
        }

        public string VersionText
        {
            get => _versionText;
            set => Set(ref _versionText, value);
        }

        public string BluetoothTitle
        {
            get => _bluetoothTitle;
            set => Set(ref _bluetoothTitle, value);
        }

        public string KeyboardTitle
        {
            get => _keyboardTitle;
            set => Set(ref _keyboardTitle, value);
        }

        public string DashboardButtonText
        {
            get => _dashboardButtonText;
            set => Set(ref _dashboardButtonText, value);
        }

        public string SettingsButtonText
        {
            get => _settingsButtonText;
            set => Set(ref _settingsButtonText, value);
        }

        public string PlusbuchungButtonText
        {
            get => _plusbuchungButtonText;
            set => Set(ref _plusbuchungButtonText, value);
        }

        public string WareneingangButtonText
        {
            get => _wareneingangButtonText;
            set => Set(ref _wareneingangButtonText, value);
        }

        public string FreierWareneingangButtonText
        {
            get => _freierWareneingangButtonText;
            set => Set(ref _freierWareneingangButtonText, value);
        }

        public string InventurButtonText
        {
            get => _inventurButtonText;
            set => Set(ref _inventurButtonText, value);
        }

        public string SammelkommissionierungButtonText
        {
            get => _sammelkommissionierungButtonText;
            set => Set(ref _sammelkommissionierungButtonText, value);
        }

        public string BoxenFuellenButtonText
        {
            get => _boxenFuellenButtonText;
            set => Set(ref _boxenFuellenButtonText, value);
        }

        public string RollendeKommissionierungButtonText
        {
            get => _rollendeKommissionierungButtonText;
            set => Set(ref _rollendeKommissionierungButtonText, value);
        }

        public string EinlagerungButtonText
        {
            get => _einlagerungButtonText;
            set => Set(ref _einlagerungButtonText, value);
        }

        public string NachschubButtonText
        {
            get => _nachschubButtonText;
            set => Set(ref _nachschubButtonText, value);
        }

        public string SammelumlagerungButtonText
        {
            get => _sammelumlagerungButtonText;
            set => Set(ref _sammelumlagerungButtonText, value);
        }

        public string UmlagerungButtonText
        {
            get => _umlagerungButtonText;
            set => Set(ref _umlagerungButtonText, value);
        }

        public string MinusbuchungButtonText
        {
            get => _minusbuchungButtonText; 
            set => Set(ref _minusbuchungButtonText, value);
        }

        public string InformationenButtonText
        {
            get => _informationenButtonText;
            set => Set(ref _informationenButtonText, value);
        }

        public string ArtikelzustandButtonText
        {
            get => _artikelzustandButtonText;
            set => Set(ref _artikelzustandButtonText, value);
        }

        public string LogoutButtonText
        {
            get => _logoutButtonText;
            set => Set(ref _logoutButtonText, value);
        }

        public string QuitButtonText
        {
            get => _quitButtonText;
            set => Set(ref _quitButtonText, value);
        }

        public string RetoureButtonText
        {
            get => _retoureButtonText;
            set => Set(ref _retoureButtonText, value);
        }

        public string NachschubProduktionButtonText
        {
            get => _nachschubProduktionButtonText;
            set => Set(ref _nachschubProduktionButtonText, value);
        }

        /// <summary>
        /// True when any of these nine process flags is set; with only IsInventurButtonVisible
        /// true, the headline still shows. IsInformationenButtonVisible is not part of any of the
        /// three headline checks.
        /// </summary>
        public bool InternHeadlineVisibility => IsPlusbuchungButtonVisible ||
                                         IsMinusbuchungButtonVisible ||
                                         IsUmlagerungButtonVisible ||
                                         IsSammelumlagerungButtonVisible ||
                                         IsArtikelzustandButtonVisible ||
                                         IsNachschubButtonVisible ||
                                         IsRetoureButtonVisible ||
                                         IsInventurButtonVisible ||
                                         IsNachschubProduktionButtonVisible;

        /// <summary>
        /// True when at least one of the three flags listed here is set; like the other headline
        /// flags it is announced only by UpdateProcessButtonsVisibility.
        /// </summary>
        public bool WareneingangHeadlineVisibility => IsWareneingangButtonVisible ||
                                                      IsFreierWareneingangButtonVisible ||
                                                      IsEinlagerungButtonVisible;
        
        /// <summary>
        /// True when at least one of these three flags is set; if UserState is missing, all three
        /// are false and the headline hides.
        /// </summary>
        public bool WarenausgangHeadlineVisibility => IsSammelkommissionierungButtonVisible ||
                                                      IsBoxenFuellenButtonVisible ||
                                                      IsRollendeKommissionierungButtonVisible;

        /// <summary>
        /// This is computed from the service state on each read; UpdateBluetoothStateIcon raises its
        /// change, as it has no backing field.
        /// </summary>
        public bool IsBluetoothButtonVisible => _bluetoothService.BluetoothState != BluetoothService.ServiceBluetoothState.NotAvailable;

        /// <summary>
        /// Holds one of two resource names chosen by UpdateKeyboardStateIcon from
        /// SettingsData.KeyboardVisible.
        /// </summary>
        public string KeyboardIconStateResource
        {
            get => _keyboardIconStateResource;
            private set => Set(ref _keyboardIconStateResource, value);
        }

        /// <summary>
        /// Holds an empty string or one of four resource names, set only by
        /// UpdateBluetoothStateIcon.
        /// </summary>
        public string BluetoothIconStateResource
        {
            get => _bluetoothIconStateResource;
            private set => Set(ref _bluetoothIconStateResource, value);
        }

        /// <summary>
        /// Becomes false rather than throwing when UserStateViewModel is null.
        /// </summary>
        public bool IsUserLoggedIn
        {
            get => _isUserLoggedIn;
            private set => Set(ref _isUserLoggedIn, value);
        }

        /// <summary>
        /// Compares the platform string with "Android" on each read; no code here raises a change
        /// notification for it.
        /// </summary>
        public bool IsQuitButtonVisible => ApplicationInfo.GetPlatform() == "Android";

        public bool IsPlusbuchungButtonVisible
        {
            get => _isPlusbuchungButtonVisible;
            private set => Set(ref _isPlusbuchungButtonVisible, value);
        }

        public bool IsWareneingangButtonVisible
        {
            get => _isWareneingangButtonVisible;
            private set => Set(ref _isWareneingangButtonVisible, value);
        }

        public bool IsFreierWareneingangButtonVisible
        {
            get => _isFreierWareneingangButtonVisible;
            private set => Set(ref _isFreierWareneingangButtonVisible, value);
        }

        public bool IsInventurButtonVisible
        {
            get => _isInventurButtonVisible;
            private set => Set(ref _isInventurButtonVisible, value);
        }

        public bool IsSammelkommissionierungButtonVisible
        {
            get => _isSammelkommissionierungButtonVisible;
            private set => Set(ref _isSammelkommissionierungButtonVisible, value);
        }

        public bool IsBoxenFuellenButtonVisible
        {
            get => _isBoxenFuellenButtonVisible;
            private set => Set(ref _isBoxenFuellenButtonVisible, value);
        }

        public bool IsRollendeKommissionierungButtonVisible
        {
            get => _isRollendeKommissionierungButtonVisible;
            private set => Set(ref _isRollendeKommissionierungButtonVisible, value);
        }

        public bool IsEinlagerungButtonVisible
        {
            get => _isEinlagerungButtonVisible;
            private set => Set(ref _isEinlagerungButtonVisible, value);
        }

        public bool IsNachschubButtonVisible
        {
            get => _isNachschubButtonVisible;
            private set => Set(ref _isNachschubButtonVisible, value);
        }

        public bool IsSammelumlagerungButtonVisible
        {
            get => _isSammelumlagerungButtonVisible;
            private set => Set(ref _isSammelumlagerungButtonVisible, value);
        }

        public bool IsUmlagerungButtonVisible
        {
            get => _isUmlagerungButtonVisible;
            private set => Set(ref _isUmlagerungButtonVisible, value);
        }

        public bool IsMinusbuchungButtonVisible
        {
            get => _isMinusbuchungButtonVisible;
            private set => Set(ref _isMinusbuchungButtonVisible, value);
        }

        public bool IsInformationenButtonVisible
        {
            get => _isInformationenButtonVisible;
            private set => Set(ref _isInformationenButtonVisible, value);
        }

        public bool IsArtikelzustandButtonVisible
        {
            get => _isArtikelzustandButtonVisible;
            private set => Set(ref _isArtikelzustandButtonVisible, value);
        }

        /// <summary>
        /// Set to an empty string rather than null when the user state view model is missing.
        /// </summary>
        public string UserName
        {
            get => _userName;
            private set => Set(ref _userName, value);
        }

        /// <summary>
        /// Set to an empty string when either UserStateViewModel or its UserState is null.
        /// </summary>
        public string LagerName
        {
            get => _lagerName;
            private set => Set(ref _lagerName, value);
        }

        public bool IsRetoureButtonVisible
        {
            get => _isRetoureButtonVisible;
            private set => Set(ref _isRetoureButtonVisible, value);
        }

        public bool IsNachschubProduktionButtonVisible
        {
            get => _isNachschubProduktionButtonVisible;
            private set => Set(ref _isNachschubProduktionButtonVisible, value);
        }

        /// <summary>
        /// Written by UpdateCurrentProgress on appearing and whenever NavigationService reports an
        /// added process controller.
        /// </summary>
        public string CurrendProgress
        {
            get => _currendProgress; 
            set => Set(ref _currendProgress, value); 
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns false for this page, so the base class gets a fixed answer instead of its own
        /// default.
        /// </summary>
        protected override bool ShouldAutoStoreBeVisible()
        {
            return false;
        }

        /// <summary>
        /// Removes only the constructor's subscriptions; the page-lifetime handlers are removed in
        /// OnDisappearing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (SettingsData != null)
            {
                SettingsData.PropertyChanged -= SettingsData_PropertyChanged;
            }

            if (_bluetoothService != null)
            {
                _bluetoothService.PropertyChanged -= BluetoothService_PropertyChanged;
                _bluetoothService.OnDeviceConnectionStateChanged -= BluetoothService_OnDeviceConnectionStateChanged;

                if (_bluetoothService.BoundedDeviceList != null)
                {
                    _bluetoothService.BoundedDeviceList.CollectionChanged -= BluetoothService_BoundedDeviceList_CollectionChanged;
                }
            }

            // Called after the handlers are detached, so the base class cleanup runs with no
            // further events reaching this object.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Values are refreshed before the handlers are attached, because changes made while the
        /// page was hidden reached no handler.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            UpdateUserState();
            UpdateProcessButtonsVisibility();
            UpdateCurrentProgress();
            // UserStateViewModel reports Username and IsLoggedIn, while its UserState object
            // reports Rechte, Options, Lizenzen and LagerName, so each needs its own handler.
            UserStateViewModel.PropertyChanged += UserStateViewModel_OnPropertyChanged;
            UserStateViewModel.UserState.PropertyChanged += UserState_OnPropertyChanged;
            NavigationService.OnProcessControllerAdded += NavigationService_OnProcessControllerAdded;
            _internationalizationService.CurrentCultureInfoChanged += InternationalizationServiceOnCurrentCultureInfoChanged;
        }

        /// <summary>
        /// Detaches the same four handlers OnAppearing attached; without this, every later
        /// appearance would add another handler and run each update more than once.
        /// </summary>
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            UserStateViewModel.PropertyChanged -= UserStateViewModel_OnPropertyChanged;
            UserStateViewModel.UserState.PropertyChanged -= UserState_OnPropertyChanged;
            NavigationService.OnProcessControllerAdded -= NavigationService_OnProcessControllerAdded;
            _internationalizationService.CurrentCultureInfoChanged -= InternationalizationServiceOnCurrentCultureInfoChanged;
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Only Username and IsLoggedIn changes matter here; every other property change is
        /// ignored.
        /// </summary>
        private void UserStateViewModel_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(UserStateViewModel.Username) || e.PropertyName == nameof(UserStateViewModel.IsLoggedIn))
            {
                UpdateUserState();
            }
        }

        /// <summary>
        /// Routes by property name: Rechte, Options or Lizenzen recompute the button flags, and
        /// LagerName refreshes the user fields. nameof gives only the last member name, for example
        /// "Rechte", which is what PropertyName is compared against.
        /// </summary>
        private void UserState_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(UserStateViewModel.UserState.Rechte) ||
                e.PropertyName == nameof(UserStateViewModel.UserState.Options) ||
                e.PropertyName == nameof(UserStateViewModel.UserState.Lizenzen))
            {
                UpdateProcessButtonsVisibility();
            }
            else if (e.PropertyName == nameof(UserStateViewModel.UserState.LagerName))
            {
                UpdateUserState();
            }
        }

        /// <summary>
        /// The added controller argument is not used; UpdateCurrentProgress asks NavigationService
        /// for the current controller instead.
        /// </summary>
        private void NavigationService_OnProcessControllerAdded(IProcessController obj)
        {
            UpdateCurrentProgress();
        }

        /// <summary>
        /// The null-conditional chains turn a missing UserStateViewModel or UserState into false or
        /// an empty string instead of an exception.
        /// </summary>
        private void UpdateUserState()
        {
            IsUserLoggedIn = UserStateViewModel?.IsLoggedIn ?? false;
            UserName = UserStateViewModel?.Username ?? string.Empty;
            LagerName = UserStateViewModel?.UserState?.LagerName ?? string.Empty;
        }

        /// <summary>
        /// Copies each Is...Available flag from UserState into the matching button flag. With no
        /// user state, every flag becomes false, so all process buttons and all three headlines
        /// hide.
        /// </summary>
        private void UpdateProcessButtonsVisibility()
        {
            IsInformationenButtonVisible = UserStateViewModel?.UserState?.IsInformationenAvailable ?? false;
            IsMinusbuchungButtonVisible = UserStateViewModel?.UserState?.IsMinusbuchungAvailable ?? false;
            IsPlusbuchungButtonVisible = UserStateViewModel?.UserState?.IsPlusbuchungAvailable ?? false;
            IsUmlagerungButtonVisible = UserStateViewModel?.UserState?.IsUmlagerungAvailable ?? false;
            IsSammelumlagerungButtonVisible = UserStateViewModel?.UserState?.IsSammelumlagerungAvailable ?? false;
            IsNachschubButtonVisible = UserStateViewModel?.UserState?.IsNachschubAvailable ?? false;
            IsEinlagerungButtonVisible = UserStateViewModel?.UserState?.IsEinlagerungAvailable ?? false;
            IsWareneingangButtonVisible = UserStateViewModel?.UserState?.IsWareneingangAvailable ?? false;
            IsFreierWareneingangButtonVisible = UserStateViewModel?.UserState?.IsFreierWareneingangAvailable ?? false;
            IsSammelkommissionierungButtonVisible = UserStateViewModel?.UserState?.IsSammelkommissionierungAvailable ?? false;
            IsBoxenFuellenButtonVisible = UserStateViewModel?.UserState?.IsBoxenFuellenAvailable ?? false;
            IsRollendeKommissionierungButtonVisible = UserStateViewModel?.UserState?.IsRollendeKommissionierungAvailable ?? false;
            IsInventurButtonVisible = UserStateViewModel?.UserState?.IsInventurAvailable ?? false;
            IsArtikelzustandButtonVisible = UserStateViewModel?.UserState?.IsArtikelzustandAvailable ?? false;
            IsRetoureButtonVisible = UserStateViewModel?.UserState?.IsRetoureAvailable ?? false;
            IsNachschubProduktionButtonVisible = UserStateViewModel?.UserState?.IsNachschubProduktionAvailable ?? false;

            // The headline properties are computed, so their changes are raised here, after all
            // flags are set, so bound readers see the final values.
            OnPropertyChanged(nameof(InternHeadlineVisibility));
            OnPropertyChanged(nameof(WarenausgangHeadlineVisibility));
            OnPropertyChanged(nameof(WareneingangHeadlineVisibility));
        }

        /// <summary>
        /// Only BluetoothState changes lead to a recomputation; the update is passed to
        /// DispatchToMainThread so the bound icon properties change on the main thread whatever
        /// thread raised the event.
        /// </summary>
        private void BluetoothService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IBluetoothService.BluetoothState))
            {
                DispatchToMainThread(UpdateBluetoothStateIcon);
            }
        }

        /// <summary>
        /// Both arguments are ignored; any device connection change leads to a full recomputation
        /// of the icon.
        /// </summary>
        private void BluetoothService_OnDeviceConnectionStateChanged(BluetoothBoundedDevice arg1, BluetoothBoundedDevice.DeviceConnectionState arg2)
        {
            DispatchToMainThread(UpdateBluetoothStateIcon);
        }

        /// <summary>
        /// Chooses the icon by a fixed order: NotAvailable, then Disabled, then no bound devices,
        /// then any connected device, then the plain icon. For example, a state other than
        /// NotAvailable or Disabled, with two bound devices and none connected, ends at
        /// "Menu.bluetooth-24px".
        /// </summary>
        private void UpdateBluetoothStateIcon()
        {
            // Raised first and in every branch, because the visibility flag has no backing field
            // and depends on the same BluetoothState read below.
            OnPropertyChanged(nameof(IsBluetoothButtonVisible));

            // When Bluetooth is not available, an empty resource means no icon is shown. This
            // matches IsBluetoothButtonVisible, which hides the button in the same state.
            if (_bluetoothService.BluetoothState == BluetoothService.ServiceBluetoothState.NotAvailable)
            {
                BluetoothIconStateResource = string.Empty;
                return;
            }

            // While Bluetooth is switched off the "disabled" icon is shown.
            if (_bluetoothService.BluetoothState == BluetoothService.ServiceBluetoothState.Disabled)
            {
                BluetoothIconStateResource = "Menu.bluetooth_disabled-24px";
                return;
            }

            // This runs only for states other than NotAvailable and Disabled. It reads BoundedDeviceList
            // without a null check, unlike the constructor and Dispose, which both check it first.
            if (_bluetoothService.BoundedDeviceList.Count == 0)
            {
                BluetoothIconStateResource = "Menu.bluetooth_noDevice-24px";
                return;
            }

            // Reached only with at least one bound device, so the connected icon is checked only
            // when a device exists.
            if (_bluetoothService.IsThereAConnectedDevice())
            {
                BluetoothIconStateResource = "Menu.bluetooth_connected-24px";
                return;
            }

            // Used when devices are bound but none is connected.
            BluetoothIconStateResource = "Menu.bluetooth-24px";
        }

        /// <summary>
        /// Adding or removing a bound device changes the count that decides the no-device icon, so
        /// the icon is recomputed on every change to the list.
        /// </summary>
        private void BluetoothService_BoundedDeviceList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            DispatchToMainThread(UpdateBluetoothStateIcon);
        }

        /// <summary>
        /// Maps a true KeyboardVisible to the keyboard icon and a false one to the hide icon.
        /// </summary>
        private void UpdateKeyboardStateIcon()
        {
            KeyboardIconStateResource = SettingsData.KeyboardVisible ? "Menu.keyboard-24px" : "Menu.keyboard_hide-24px";
        }

        /// <summary>
        /// Unlike the Bluetooth handlers, this one updates the icon directly without
        /// DispatchToMainThread.
        /// </summary>
        private void SettingsData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(Service.ISettingsData.KeyboardVisible)))
            {
                UpdateKeyboardStateIcon();
            }
        }

        /// <summary>
        /// Takes the last dot-separated part of the controller's ToString result, so
        /// "A.B.SomeController" becomes "SomeController". A name without a dot is kept whole,
        /// because Split returns at least one element. With no current controller, the text is
        /// empty.
        /// </summary>
        private void UpdateCurrentProgress()
        {
            var currentProcessController = NavigationService.GetCurrentProcessController();
            if (currentProcessController != null)
            {
                var controllerName = currentProcessController.ToString();
                CurrendProgress = controllerName.Split('.').LastOrDefault();
            }
            else
            {
                CurrendProgress = string.Empty;
            }
        }

        /// <summary>
        /// Called by the constructor and on every culture change, so it must set every localized
        /// text, including Title and VersionText.
        /// </summary>
        private void UpdateLocalizedValues()
        {
            Title = LocalizationProvider.Localize("Menu_title");
            InternHeadlineText = LocalizationProvider.Localize("Menu_Intern_Headline_Title");
            WareneingangHeadlineText = LocalizationProvider.Localize("Menu_Wareneingang_Headline_Title");
            WarenausgangHeadlineText = LocalizationProvider.Localize("Menu_Warenausgang_Headline_Title");
            SettingsHeadlineText = LocalizationProvider.Localize("Menu_Settings_Headline_Title");
            var versionNumberString = ApplicationInfo.GetDisplayVersion();
            var lastIndex = versionNumberString.LastIndexOf(".", StringComparison.Ordinal);
            if (lastIndex > 0)
            {
                versionNumberString = versionNumberString.Substring(0, versionNumberString.LastIndexOf(".", StringComparison.Ordinal));
            }
            // The trimmed version is passed to Localize as an argument for the
            // "Menu_Version_Title" text.
            VersionText = LocalizationProvider.Localize("Menu_Version_Title", versionNumberString);
            SettingsButtonText = LocalizationProvider.Localize("Menu_Settings_Button_Title");
            DashboardButtonText = LocalizationProvider.Localize("Menu_Dashboard_Button_Title");
            BluetoothTitle = LocalizationProvider.Localize("Menu_Bluetooth_Title");
            KeyboardTitle = LocalizationProvider.Localize("Menu_Keyboard_Title");
            InformationenButtonText = LocalizationProvider.Localize("Menu_Informationen_Button_Title");
            MinusbuchungButtonText = LocalizationProvider.Localize("Menu_Minusbuchung_Button_Title");
            PlusbuchungButtonText = LocalizationProvider.Localize("Menu_Plusbuchung_Button_Title");
            UmlagerungButtonText = LocalizationProvider.Localize("Menu_Umlagerung_Button_Title");
            SammelumlagerungButtonText = LocalizationProvider.Localize("Menu_Sammelumlagerung_Button_Title");
            NachschubButtonText = LocalizationProvider.Localize("Menu_Nachschub_Button_Title");
            EinlagerungButtonText = LocalizationProvider.Localize("Menu_Einlagerung_Button_Title");
            WareneingangButtonText = LocalizationProvider.Localize("Menu_Wareneingang_Button_Title");
            FreierWareneingangButtonText = LocalizationProvider.Localize("Menu_FreierWareneingang_Button_Title");
            SammelkommissionierungButtonText = LocalizationProvider.Localize("Menu_Sammelkommissionierung_Button_Title");
            BoxenFuellenButtonText = LocalizationProvider.Localize("Menu_BoxenFuellen_Button_Title");
            RollendeKommissionierungButtonText = LocalizationProvider.Localize("Menu_RollendeKommissionierung_Button_Title");
            InventurButtonText = LocalizationProvider.Localize("Menu_Inventur_Button_Title");
            ArtikelzustandButtonText = LocalizationProvider.Localize("Menu_Artikelzustand");
            RetoureButtonText = LocalizationProvider.Localize("Menu_Retoure_Button_Title");
            LogoutButtonText = LocalizationProvider.Localize("Menu_Logout_Button_Title");
            QuitButtonText = LocalizationProvider.Localize("Menu_Quit_Button_Title");
            NachschubProduktionButtonText = LocalizationProvider.Localize("Menu_NachschubProduktion_Button_Title");
        }

        /// <summary>
        /// Reapplies every localized text when the culture changes; the handler is attached only
        /// while the page is shown.
        /// </summary>
        private void InternationalizationServiceOnCurrentCultureInfoChanged()
        {
            UpdateLocalizedValues();
        }

        #endregion
    }
}
