/*
 * Drives the app's top-level navigation. Each Navigate or Show method gets a controller from the
 * process controller factory and either makes it the new root or pushes it on top, then calls one
 * of its Start methods. Where a process has two controller types, the IsWmsLager flag on
 * MenuViewModel picks which one is created. The startup controller is kept in a field so its
 * handlers can be detached and it can be terminated when another root takes over. A one-second
 * timer, running only while auto focus is enabled and the app is active, moves input focus on the
 * main thread, and scan deep links and scan-page results go to HandleBluetoothInput.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Controller;
using CYLATRO.WMS.MobileApp.Diagnostics;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Domain.FreierWareneingang;
using CYLATRO.WMS.MobileApp.Domain.Inventur;
using CYLATRO.WMS.MobileApp.Domain.Minusbuchung;
using CYLATRO.WMS.MobileApp.Domain.NachschubProduktion;
using CYLATRO.WMS.MobileApp.Domain.Plusbuchung;
using CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using System.Linq;
using System.Timers;
using System.Web;
using ProcessController = CYLATRO.WMS.MobileApp.Domain.ProcessController;

namespace CYLATRO.WMS.MobileApp.Core
{
    public sealed class ApplicationController : CYLATRO.MobileApp.Shared.Core.ApplicationController, IApplicationController
    {
        private readonly ProcessControllerFactory _processControllerFactory;
        private readonly INavigationService _navigationService;
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IPopupService _popupService;
        private readonly ILocalizationProvider _localizationProvider;
        private readonly IActionSheetService _actionSheetService;
        private readonly IAlertService _alertService;
        private readonly IProgressService _progressService;
        private readonly Service.ISettingsData _settingsData;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly IAuthorizationDomain _authorizationDomain;
        /// <summary>
        /// Backing field for MenuViewModel, filled on first access and reused after that.
        /// </summary>
        private ViewModel.MenuViewModel _menuViewModel;
        /// <summary>
        /// Set only while a startup run is active: assigned in NavigateToStartup and cleared when
        /// it finishes or is terminated, so TerminateStartupController can tell whether there is
        /// anything to detach.
        /// </summary>
        private StartupController _startupController;
        /// <summary>
        /// Created on first need by UpdateAutoFocusTimer and after that only enabled or disabled,
        /// never recreated; released in Dispose.
        /// </summary>
        private Timer _autoFocusTimer;

        public ApplicationController(ProcessControllerFactory processControllerFactory, INavigationService navigationService,
            ILogger logger, IBluetoothService bluetoothService, Service.ISettingsData settingsData,
            IViewModelFactory viewModelFactory, IMainThreadDispatcher mainThreadDispatcher,
            IPopupService popupService, ILocalizationProvider localizationProvider, IBugReportHandler bugReportHandler, IViewModelContainerPresenter viewModelContainerPresenter,
            IActionSheetService actionSheetService, IAlertService alertService, IProgressService progressService, IAuthorizationDomain authorizationDomain) 
            : base(navigationService, logger, bluetoothService, settingsData, popupService, bugReportHandler, viewModelContainerPresenter, actionSheetService, alertService, progressService, localizationProvider)
        {
            _navigationService = navigationService;
            _settingsData = settingsData;
            _processControllerFactory = processControllerFactory ?? throw new ArgumentNullException(nameof(processControllerFactory));
            _viewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
            _mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            _popupService = popupService ?? throw new ArgumentNullException(nameof(popupService));
            _localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            _actionSheetService = actionSheetService ?? throw new ArgumentNullException(nameof(actionSheetService));
            _alertService = alertService ?? throw new ArgumentNullException(nameof(alertService));
            _progressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
            _authorizationDomain = authorizationDomain ?? throw new ArgumentNullException(nameof(authorizationDomain));
            // With this subscription, toggling AutoFocusEnabled starts or stops the timer at once;
            // Dispose removes the handler again.
            _settingsData.PropertyChanged += SettingsData_PropertyChanged;
        }
        
        /// <summary>
        /// IsWmsLager on this view model decides which controller type CreateProcessController and
        /// the article overloads of Plusbuchung and Minusbuchung use.
        /// </summary>
        public ViewModel.MenuViewModel MenuViewModel => _menuViewModel ??
                                                        (_menuViewModel = _viewModelFactory.CreateViewModel<ViewModel.MenuViewModel>());

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first. The settings handler is then removed so the settings
            // object no longer holds this instance through its event, and the timer is stopped and
            // released.
            base.Dispose(disposing);
            _settingsData.PropertyChanged -= SettingsData_PropertyChanged;
            _autoFocusTimer?.Dispose();
        }
        
        protected override void SetRootController(IProcessController processController)
        {
            // Any new root other than the startup controller ends startup, so it is detached and
            // terminated before the base replaces the root. When NavigateToStartup passes the
            // startup controller itself, this check leaves it running.
            if (processController != _startupController)
            {
                TerminateStartupController();
            }
            base.SetRootController(processController);
        }

        protected override void DisplayBugReportPage(CYLATRO.MobileApp.Shared.Core.Model.Diagnostics.CrashInformation crashInformation)
        {
            // Crash details are shown as a popup with a view model built from the crash
            // information, not as a page on the navigation stack.
            _popupService.DisplayPopup("Settings.SendBugReport", _viewModelFactory.CreateViewModel<SendBugReportViewModel>(crashInformation));
        }

        protected override void HandleOpenUrlActive(Uri uri)
        {
            if (uri == null)
            {
                return;
            }
            
            // Lower-casing makes host and path matching case-insensitive. PathAndQuery includes
            // the query string, so /transfer matches but /transfer?x=1 does not.
            var host = uri.Host.ToLower();
            var path = uri.PathAndQuery.ToLower();
            if (host == "settings" && path == "/transfer")
            {
                // Settings are pushed before StartWithTransfer is called, the same push-then-start
                // order the other pushed flows use.
                var settingsController = _processControllerFactory.CreateProcessController<SettingsController>();
                PushController(settingsController);
                settingsController.StartWithTransfer();
                return;
            }

            // The query is parsed only for the other hosts. Only scan is handled; any other host
            // is ignored.
            var queryStringValues = HttpUtility.ParseQueryString(uri.Query);
            switch (host)
            {
                case "scan":
                {
                    // For host scan with query value=123, GetValues returns ["123"] and 123 is
                    // handled like a scanner reading. With value=1&value=2 only 1 is used, and a
                    // missing value parameter gives null, so nothing happens.
                    var values = queryStringValues.GetValues("value");
                    var scannedValue = values?.FirstOrDefault();
                    if (scannedValue != null)
                    {
                        HandleBluetoothInput(scannedValue);
                    }
                    break;
                }
            }
        }
        
        protected override void NavigationService_OnProcessControllerRemoved(IProcessController processController)
        {
            // When the startup controller leaves the navigation stack, its server-settings handler
            // is detached so the removed controller can no longer push settings.
            if (processController is StartupController startupController)
            {
                startupController.OnServerSettingsSelected -= StartupController_OnServerSettingsSelected;
            }
            base.NavigationService_OnProcessControllerRemoved(processController);
        }

        protected override bool ShouldOpenPendingUrlWhenControllerWasAdded(IProcessController processController)
        {
            // Only these two roots cause a pending URL to be opened when they are added, so deep
            // links are handled once startup or the dashboard is in place.
            return processController is StartupController || processController is DashboardController;
        }

        protected override void PopupService_OnPopupClosed(IViewModelContainer viewModelContainer)
        {
            base.PopupService_OnPopupClosed(viewModelContainer);
            
            // After the base has handled the close, text captured on a scan page goes to
            // HandleBluetoothInput, so it is processed like scanner input. An empty or null
            // ScannedInput is dropped.
            if (viewModelContainer.CoreViewModel is ScanPageViewModel scanPage &&
                !string.IsNullOrEmpty(scanPage.ScannedInput))
            {
                HandleBluetoothInput(scanPage.ScannedInput);
            }
        }

        protected override void AppActiveChanged()
        {
            base.AppActiveChanged();
            // Through the IsAppActive check in UpdateAutoFocusTimer, going to the background stops
            // the auto-focus timer and coming back starts it again.
            UpdateAutoFocusTimer();
        }
        
        private void StartupController_OnServerSettingsSelected()
        {
            // Settings are pushed rather than set as root because SetRootController with any
            // controller other than startup would terminate the startup controller.
            var settingsController = _processControllerFactory.CreateProcessController<SettingsController>();
            PushController(settingsController);
            settingsController.StartWithServerList();
        }

        private void StartupController_OnFinished(IProcessController processController, object o)
        {
            // The handler removes itself and clears the field before navigating.
            // NavigateToDashboard's SetRootController then finds no startup controller, and
            // TerminateStartupController returns at once.
            processController.OnFinished -= StartupController_OnFinished;
            _startupController = null;
            
            NavigateToDashboard();
        }

        /// <summary>
        /// Creates TWmsController when IsWmsLager is true and TPacktischController otherwise, then
        /// casts the result to the domain ProcessController. A created controller that is not of
        /// that type comes back as null.
        /// </summary>
        private ProcessController CreateProcessController<TWmsController, TPacktischController>()
            where TWmsController : class, IProcessController
            where TPacktischController : class, IProcessController
        {
            IProcessController processController;
            if (MenuViewModel.IsWmsLager)
            {
                processController = _processControllerFactory.CreateProcessController<TWmsController>();
            }
            else
            {
                processController = _processControllerFactory.CreateProcessController<TPacktischController>();
            }

            return processController as ProcessController;
        }
        
        private void TerminateStartupController()
        {
            if (_startupController == null)
            {
                return;
            }
            
            // Detaches the server-settings handler, terminates the controller and clears the
            // field, so a second call returns immediately.
            _startupController.OnServerSettingsSelected -= StartupController_OnServerSettingsSelected;
            _startupController.Terminate();
            _startupController = null;
        }

        private void SettingsData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only changes to AutoFocusEnabled matter here; changes to other settings properties
            // are ignored.
            if (e.PropertyName.Equals(nameof(Service.ISettingsData.AutoFocusEnabled)))
            {
                UpdateAutoFocusTimer();
            }
        }

        private void UpdateAutoFocusTimer()
        {
            // The timer runs only when auto focus is enabled and the app is active. If auto focus
            // is enabled but the app is in the background, the code falls through and disables an
            // existing timer.
            if (_settingsData.AutoFocusEnabled && IsAppActive)
            {
                if (_autoFocusTimer == null)
                {
                    // Interval is 1000 ms, so focus is re-applied about once per second.
                    _autoFocusTimer = new Timer(1000);
                    _autoFocusTimer.Elapsed += AutoFocusTimerElapsed;
                }

                _autoFocusTimer.Enabled = true;
                return;
            }

            if (_autoFocusTimer != null)
            {
                _autoFocusTimer.Enabled = false;
            }
        }

        private void AutoFocusTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed on a System.Timers.Timer without a synchronizing object fires on a
            // thread-pool thread, so the focus work is dispatched to the main thread where view
            // models are used.
            _mainThreadDispatcher.Invoke(OnAutoFocusTimerTick);
        }

        private void OnAutoFocusTimerTick()
        {
            // Conditions are checked again on every tick because settings, app state or the timer
            // may have changed between the Elapsed event and the dispatched call.
            if (!IsAutoFocusEnabled())
            {
                return;
            }

            // An open progress indicator, action sheet or alert skips the tick so focus is not
            // taken away from it.
            if (_progressService.IsShowingProgress())
            {
                return;
            }

            if (_actionSheetService.IsDisplayingActionSheet)
            {
                return;
            }

            if (_alertService.IsDisplayingAlert)
            {
                return;
            }

            // Without a current page there is nothing to focus.
            var baseViewModel = _navigationService.GetCurrentViewModel();
            if (baseViewModel == null)
            {
                return;
            }

            var popupViewModel = _popupService?.CurrentPageViewModel;
            // A visible popup takes precedence. If it accepts focus, the page is left alone;
            // otherwise focus is removed from the page underneath so input does not go to the
            // covered page.
            if (popupViewModel?.HasAppearance == true)
            {
                if (!popupViewModel.AutoFocus())
                {
                    baseViewModel.RemoveFocus();
                }
                return;
            }
            
            // With no popup showing, the current page gets focus on every tick.
            baseViewModel.AutoFocus();

        }

        private bool IsAutoFocusEnabled()
        {
            if (!_settingsData.AutoFocusEnabled)
            {
                return false;
            }

            if (!IsAppActive)
            {
                return false;
            }

            // A missing or disabled timer counts as off, so a tick that was dispatched just before
            // the timer stopped does nothing.
            if (!(_autoFocusTimer?.Enabled ?? false))
            {
                return false;
            }
            
            // Focus is left alone while the menu overlay is shown.
            if (_navigationService.IsMenuOverlayPresented())
            {
                return false;
            }

            return true;
        }

        public override void NavigateToStartup()
        {
            // Any earlier startup controller is terminated first so it no longer has handlers
            // attached. The new one is set as root, which the SetRootController override
            // recognizes and does not terminate.
            TerminateStartupController();
            
            _startupController = _processControllerFactory.CreateProcessController<StartupController>();
            _startupController.OnFinished += StartupController_OnFinished;
            _startupController.OnServerSettingsSelected += StartupController_OnServerSettingsSelected;
            SetRootController(_startupController);
        }

        public void NavigateToDashboard()
        {
            // The dashboard becomes the new root and replaces the current process.
            var dashboardController = _processControllerFactory.CreateProcessController<DashboardController>();
            SetRootController(dashboardController);
        }

        public void NavigateToFreierWareneingang()
        {
            // CreateProcessController picks the variant by IsWmsLager. The same pattern is used
            // for Minusbuchung, Artikelzustand, Wareneingang and Inventur below, and in each case
            // the result becomes the new root.
            var processController = CreateProcessController<FreierWareneingangController,
                CYLATRO.WMS.MobileApp.Domain.FreierWareneingang.FreierWareneingangPacktischController>();
            
            SetRootController(processController);            
        }
        
        public void NavigateToPlusbuchung()
        {
            var processController = CreateProcessController<PlusbuchungController, 
                CYLATRO.WMS.MobileApp.Domain.Plusbuchung.Packtisch.PlusbuchungController>();
           
            SetRootController(processController);
        }

        public void NavigateToPlusbuchung(CYLATRO.WMS.MobileApp.Model.Artikel.Artikel selectedArtikel)
        {
            // This overload acts only when IsWmsLager is true; otherwise the call does nothing.
            // The controller is pushed over the current process before StartWithArtikel runs.
            if (MenuViewModel.IsWmsLager)
            {
                var plusBuchungController = _processControllerFactory.CreateProcessController<PlusbuchungController>();
                PushController(plusBuchungController);

                plusBuchungController.StartWithArtikel(selectedArtikel);
            }
        }

        public void NavigateToMinusbuchung()
        {
            var processController = CreateProcessController<MinusbuchungController, MinusbuchungPacktischController>();
            SetRootController(processController);
        }

        public void NavigateToMinusbuchung(CYLATRO.WMS.MobileApp.Model.Artikel.Artikel selectedArtikel)
        {
            // As with Plusbuchung, the controller is pushed and started only when IsWmsLager is
            // true; otherwise nothing happens.
            if (MenuViewModel.IsWmsLager)
            {
                var minusbuchungController = _processControllerFactory.CreateProcessController<MinusbuchungController>();
                PushController(minusbuchungController);

                minusbuchungController.StartWithArtikel(selectedArtikel);
            }
        }

        public void NavigateToSammelkommissionierung()
        {
            // Processes with a single controller type, such as this one, BoxenFuellen and those
            // further down, call the factory directly without the IsWmsLager check.
            var processController = _processControllerFactory.CreateProcessController<SammelkommissionierungController>();
            SetRootController(processController);
        }

        public void NavigateToArtikelzustand()
        {
            var processController = CreateProcessController<Domain.Artikelzustand.ArtikelzustandController, 
                Domain.Artikelzustand.ArtikelzustandPacktischController>();
            
            SetRootController(processController);
        }

        public void NavigateToBoxenFuellen()
        {
            var processController = _processControllerFactory.CreateProcessController<BoxenFuellenController>();
            SetRootController(processController);
        }

        public void NavigateToSettings()
        {
            // Settings are pushed over the current process rather than replacing the root, and
            // then started.
            var settingsController = _processControllerFactory.CreateProcessController<SettingsController>();
            PushController(settingsController);
            settingsController.Start();
        }

        public void NavigateToBluetoothSettings()
        {
            // This controller is neither pushed nor made root here; StartWithBluetoothSettings is
            // called on it directly.
            var settingsController = _processControllerFactory.CreateProcessController<SettingsController>();
            settingsController.StartWithBluetoothSettings();
        }

        public void NavigateToInformationenStartPage()
        {
            var infoController = _processControllerFactory.CreateProcessController<Domain.Info.InfoController>();
            SetRootController(infoController);
        }

        public void ShowArtikelInformationen(CYLATRO.WMS.MobileApp.Model.Artikel.Artikel artikel)
        {
            // Info screens are pushed over the current process and started with the given data.
            // The Show methods below follow the same create, push and start steps and differ only
            // in the start method.
            var infoController = _processControllerFactory.CreateProcessController<Domain.Info.InfoController>();
            PushController(infoController);
            infoController.StartWithArtikel(artikel);
        }

        public void ShowArtikelAufPlatzInformationen(CYLATRO.WMS.MobileApp.Model.Artikel.Artikel artikel, CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.WarenLagerPlatz lagerPlatz)
        {
            var infoController = _processControllerFactory.CreateProcessController<Domain.Info.InfoController>();
            PushController(infoController);
            infoController.StartWithArtikelAufPlatz(artikel, lagerPlatz);
        }

        public void ShowLagerPlatzInformationen(CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.WarenLagerPlatz lagerPlatz)
        {
            var infoController = _processControllerFactory.CreateProcessController<Domain.Info.InfoController>();
            PushController(infoController);
            infoController.StartWithLagerPlatz(lagerPlatz);
        }

        public void ShowLagerPlatzMitArtikelInformationen(CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.WarenLagerPlatz lagerPlatz, CYLATRO.WMS.MobileApp.Model.Artikel.Artikel artikel)
        {
            var infoController = _processControllerFactory.CreateProcessController<Domain.Info.InfoController>();
            PushController(infoController);
            infoController.StartWithLagerPlatzMitArtikel(lagerPlatz, artikel);
        }

        public void ShowImageInformationen(CYLATRO.WMS.MobileApp.Model.Image.Image image)
        {
            var infoController = _processControllerFactory.CreateProcessController<Domain.Info.InfoController>();
            PushController(infoController);
            infoController.StartWithImage(image);
        }

        public void ShowArtikelImage(CYLATRO.WMS.MobileApp.Model.Artikel.Artikel artikel)
        {
            var infoController = _processControllerFactory.CreateProcessController<Domain.Info.InfoController>();
            PushController(infoController);
            infoController.StartWithArtikelImage(artikel);
        }

        public void ShowBoxPlatzInformationen(CYLATRO.WMS.MobileApp.Model.BoxPlatz.BoxPlatz platz)
        {
            var infoController = _processControllerFactory.CreateProcessController<Domain.Info.InfoController>();
            PushController(infoController);
            infoController.StartWithBoxPlatz(platz);
        }

        public void ShowInventur(CYLATRO.WMS.MobileApp.Model.Inventur.Inventur inventur, bool isPermanentInventur = false)
        {
            // isPermanentInventur defaults to false and is passed unchanged to StartWithInventur.
            var inventurController = _processControllerFactory.CreateProcessController<Domain.Inventur.InventurController>();
            PushController(inventurController);
            inventurController.StartWithInventur(inventur, isPermanentInventur);
        }

        public void NavigateToWareneingang()
        {
            var processController = CreateProcessController<WareneingangController, WareneingangPacktischController>();
                
            SetRootController(processController);
        }

        public void NavigateToRollendeKommissionierung()
        {
            var processController = _processControllerFactory.CreateProcessController<Domain.RollendeKommissionierung.RollendeKommissionierungController>();
            SetRootController(processController);
        }

        public void NavigateToInventur()
        {
            var processController = CreateProcessController<InventurController, InventurPacktischController>();
            SetRootController(processController);
        }

        public void NavigateToUmlagerung()
        {
            var umlagerungController = _processControllerFactory.CreateProcessController<UmlagerungController>();
            SetRootController(umlagerungController);
        }

        public void NavigateToUmlagerung(CYLATRO.WMS.MobileApp.Model.Artikel.Artikel selectedArtikel)
        {
            // Unlike the parameterless NavigateToUmlagerung, the overloads that take an article
            // push the controller and start it with that article, and they do not check
            // IsWmsLager.
            var umlagerungController = _processControllerFactory.CreateProcessController<UmlagerungController>();
            PushController(umlagerungController);

            umlagerungController.StartWithArtikel(selectedArtikel);
        }

        public void NavigateToUmlagerung(CYLATRO.WMS.MobileApp.Model.WarenBuchung.WarenBuchungArtikelAufWarenLagerPlatzItem artikel, CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.WarenLagerPlatz warenLagerPlatz)
        {
            var umlagerungController = _processControllerFactory.CreateProcessController<UmlagerungController>();
            PushController(umlagerungController);

            umlagerungController.StartWithArtikel(artikel, warenLagerPlatz);
        }

        public void NavigateToEinlagerung()
        {
            var einlagerungController = _processControllerFactory.CreateProcessController<Domain.Einlagerung.EinlagerungController>();
            SetRootController(einlagerungController);
        }

        public void NavigateToSammelUmlagerung()
        {
            var umlagerungController = _processControllerFactory.CreateProcessController<SammelUmlagerungController>();
            SetRootController(umlagerungController);
        }

        public void NavigateToNachschub()
        {
            var nachschubController = _processControllerFactory.CreateProcessController<Domain.Nachschub.NachschubController>();
            SetRootController(nachschubController);
        }

        public void NavigateToRetoure()
        {
            var retoureController = _processControllerFactory.CreateProcessController<Domain.Retoure.RetoureController>();
            SetRootController(retoureController);
        }

        public string GetPrevTitleOrDefault()
        {
            var prevTitle = _navigationService.GetPrevTitle();
            // A previous title is reused as back-button text only if it is non-empty and at most
            // 12 characters long. For example, Dashboard (9 characters) is returned, while
            // Wareneingang Packtisch (22 characters) falls back to the localized default.
            if (!String.IsNullOrEmpty(prevTitle) && prevTitle.Length < 13)
            {
                return prevTitle;
            }

            // This is a localization key resolved through the provider, not display text.
            const string fallbackTitle = "Application_BackButton_DefaultTitle";
            return _localizationProvider.Localize(fallbackTitle);
        }
        
        public void NavigateToNachschubProduktion()
        {
            var nachschubProduktionController = _processControllerFactory.CreateProcessController<NachschubProduktionController>();
            SetRootController(nachschubProduktionController);
        }
        
        public override void HandleQuitAppRequest()
        {
            // A logged-in user is logged out with the AppClose intent instead of quitting
            // directly. The base quit handling runs only when nobody is logged in.
            if (_authorizationDomain.UserState.IsLoggedIn)
            {
                _authorizationDomain.Logout(CYLATRO.MobileApp.Shared.Core.Domain.AuthorizationLogoutIntent.AppClose);   
            }
            else
            {
                base.HandleQuitAppRequest();
            }
        }
    }
}
