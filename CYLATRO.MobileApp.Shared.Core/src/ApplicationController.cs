/*
 * Coordinates app lifecycle, back navigation, deep links and Bluetooth input across the
 * navigation, popup, alert, action sheet and progress services. The constructor subscribes to
 * navigation, Bluetooth and popup events, and Dispose, also reached from the finalizer,
 * unsubscribes them. Start, Sleep, Resume and Stop drive IsAppActive. A URL that arrives while the
 * app is inactive or has no current controller is parked in _pendingOpenUrl. It is replayed on
 * Start, on Resume, or when an added controller passes the subclass check. Subclasses supply
 * startup navigation, URL handling and the bug report page.
 */
using CYLATRO.MobileApp.Shared.Core.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Utils;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core
{
    public abstract class ApplicationController : IApplicationController, IDisposable
    {
        private readonly ISettingsData _settingsData;
        private readonly INavigationService _navigationService;
        private readonly IPopupService _popupService;
        private readonly IBugReportHandler _bugReportHandler;
        private readonly IViewModelContainerPresenter _viewModelContainerPresenter;
        private readonly IActionSheetService _actionSheetService;
        private readonly IAlertService _alertService;
        private readonly IProgressService _progressService;
        private readonly ILogger _logger;
        private readonly IBluetoothService _bluetoothService;
        private readonly ILocalizationProvider _localizationProvider;

        /// <summary>
        /// Backing field that lets AppActiveChanged fire only on real transitions.
        /// </summary>
        private bool _isAppActive;
        /// <summary>
        /// Only the most recent deferred URL is kept; a later one overwrites it.
        /// </summary>
        private Uri _pendingOpenUrl;

        protected ApplicationController(INavigationService navigationService, ILogger logger, IBluetoothService bluetoothService, ISettingsData settingsData, IPopupService popupService, IBugReportHandler bugReportHandler, IViewModelContainerPresenter viewModelContainerPresenter, IActionSheetService actionSheetService, IAlertService alertService, IProgressService progressService, ILocalizationProvider localizationProvider)
        {
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            _popupService = popupService ?? throw new ArgumentNullException(nameof(popupService));
            _bugReportHandler = bugReportHandler ?? throw new ArgumentNullException(nameof(bugReportHandler));
            _viewModelContainerPresenter = viewModelContainerPresenter ?? throw new ArgumentNullException(nameof(viewModelContainerPresenter));
            _actionSheetService = actionSheetService ?? throw new ArgumentNullException(nameof(actionSheetService));
            _alertService = alertService ?? throw new ArgumentNullException(nameof(alertService));
            _progressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
            _bluetoothService = bluetoothService ?? throw new ArgumentNullException(nameof(bluetoothService));
            _localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));

            _navigationService.OnProcessControllerRemoved += NavigationService_OnProcessControllerRemoved;
            _navigationService.OnProcessControllerAdded += NavigationService_OnProcessControllerAdded;

            _bluetoothService.OnInputReceived += BluetoothService_OnInputReceived;

            _popupService.PopupClosed += PopupService_OnPopupClosed;
        }

        /// <summary>
        /// The finalizer runs the same Dispose(false) path, which also detaches the event handlers.
        /// </summary>
        ~ApplicationController()
        {
            Dispose(false);
        }

        public bool IsAppStarted { get; private set; }

        public bool IsAppActive
        {
            get => _isAppActive;
            set
            {
                // Assigning the current value again does nothing, so repeated Resume calls do not
                // re-notify subclasses.
                if (_isAppActive == value)
                {
                    return;
                }

                _isAppActive = value;
                AppActiveChanged();
            }
        }

        private IProcessController CurrentController => _navigationService.GetCurrentProcessController();

        protected virtual void PopupService_OnPopupClosed(IViewModelContainer viewModelContainer)
        {
            // Override
        }

        protected abstract void DisplayBugReportPage(CrashInformation crashInformation);

        /// <summary>
        /// By default the controller is handed to the navigation service; Stop passes null here.
        /// </summary>
        protected virtual void SetRootController(IProcessController processController)
        {
            _navigationService.NavigateToProcess(processController);
        }

        /// <summary>
        /// Pauses the current controller and listens for the pushed one to terminate. When it does,
        /// whatever controller is then current gets resumed.
        /// </summary>
        protected void PushController(IProcessController processController)
        {
            CurrentController?.Pause();
            processController.OnTerminated += ProcessController_OnTerminated;
        }

        /// <summary>
        /// Both the disposing and the finalizer paths detach the same four handlers; no other
        /// cleanup happens here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            _navigationService.OnProcessControllerRemoved -= NavigationService_OnProcessControllerRemoved;
            _navigationService.OnProcessControllerAdded -= NavigationService_OnProcessControllerAdded;
            _bluetoothService.OnInputReceived -= BluetoothService_OnInputReceived;
            _popupService.PopupClosed -= PopupService_OnPopupClosed;
        }

        /// <summary>
        /// A controller removed from navigation is terminated. That can in turn raise OnTerminated
        /// for a controller pushed via PushController.
        /// </summary>
        protected virtual void NavigationService_OnProcessControllerRemoved(IProcessController processController)
        {
            processController.Terminate();
        }

        protected virtual void NavigationService_OnProcessControllerAdded(IProcessController processController)
        {
            // Subclasses decide which added controller is ready to receive a parked URL.
            if (ShouldOpenPendingUrlWhenControllerWasAdded(processController))
            {
                OpenPendingUrl();
            }
        }

        protected virtual void AppActiveChanged()
        {
            // Override this method to handle app's activity state changes (true means active/false means background)
        }

        private void ProcessController_OnTerminated(IProcessController processController)
        {
            // Unsubscribing first makes the handler run once per push and drops the reference to
            // the finished controller.
            processController.OnTerminated -= ProcessController_OnTerminated;
            CurrentController?.Resume();
        }

        private void OpenPendingUrl()
        {
            if (_pendingOpenUrl != null)
            {
                // The field is cleared before handling, so a second trigger such as Resume right
                // after Start cannot open the same URL twice.
                var url = _pendingOpenUrl;
                _pendingOpenUrl = null;
                OpenPendingUrlAsync(url).FireAndForget(_logger);
            }
        }

        private async Task OpenPendingUrlAsync(Uri url)
        {
            // Handling is delayed by 100 ms. HandleOpenUrl then re-checks state and can park the
            // URL again if the app went inactive in the meantime.
            await Task.Delay(100);
            HandleOpenUrl(url);
        }

        private void BluetoothService_OnInputReceived(string input)
        {
            HandleBluetoothInput(input);
        }

        protected abstract void HandleOpenUrlActive(Uri uri);

        protected abstract bool ShouldOpenPendingUrlWhenControllerWasAdded(IProcessController processController);

        /// <summary>
        /// Order matters: the app is marked active before startup navigation. A URL received before
        /// Start is replayed only after NavigateToStartup has run.
        /// </summary>
        public void Start()
        {
            IsAppStarted = true;

            IsAppActive = true;

            NavigateToStartup();

            OpenPendingUrl();
        }

        public void Sleep()
        {
            IsAppActive = false;
        }

        public void Resume()
        {
            IsAppActive = true;

            OpenPendingUrl();
        }

        public void Stop()
        {
            // IsAppStarted stays true here; Stop only marks the app inactive, resets navigation
            // and clears the root.
            IsAppActive = false;
            _navigationService.Reset();
            SetRootController(null);
        }

        /// <summary>
        /// MinValue makes the first unhandled back press always toggle the menu instead of asking
        /// to quit.
        /// </summary>
        private DateTime _lastGoBackTimestamp = DateTime.MinValue;

        /// <summary>
        /// Go-back requests only try popups and navigation, and return false when neither handles
        /// them.
        /// </summary>
        public bool HandleGoBackRequest()
        {
           return GoBack(false);
        }

        public bool HandleBackButtonPressed()
        {
            return GoBack(true);
        }

        /// <summary>
        /// Popups take priority over page navigation. Only the hardware back path continues when
        /// nothing was handled, and it then always reports true.
        /// </summary>
        private bool GoBack(bool toggleMenu)
        {
            if (_popupService.GoBack())
            {
                return true;
            }

            bool handled = _navigationService.GoBack();
            if (!toggleMenu || handled)
            {
                return handled;
            }

            // Double-press check: a press at 0 s toggles the menu and stamps the time, a press at
            // 0.3 s shows the quit alert, and a press at 0.8 s toggles again. The stamp is not
            // updated when the alert is shown.
            if (DateTime.Now.Subtract(_lastGoBackTimestamp) < TimeSpan.FromSeconds(0.5))
            {
                // Declining the quit alert runs no action, because the cancel action is null.
                _alertService.DisplayAlert(_localizationProvider.Localize("Application_QuitApp_Title"), _localizationProvider.Localize("Application_QuitApp"), _localizationProvider.Localize("Application_QuitApp_Yes_Button"), HandleQuitAppRequest, _localizationProvider.Localize("Application_QuitApp_Cancel_Button"), null);
            }
            else
            {
                _lastGoBackTimestamp = DateTime.Now;
                _viewModelContainerPresenter.ToggleMenu();
            }

            return true;
        }

        public virtual void HandleQuitAppRequest()
        {
            QuitApp();
        }

        public void QuitApp()
        {
            // Killing the process ends the app immediately, without calling Stop or Dispose.
            Process.GetCurrentProcess().Kill();
        }

        public void HandleCrashOnLastRun(CrashInformation crashInformation)
        {
            // Ask shows the subclass's report page, Auto sends the crash data, and Never only logs
            // it; any other mode does nothing.
            switch (_settingsData.BugReportSendMode)
            {
                case CYLATRO.MobileApp.Shared.Core.Model.BugReportSendMode.Ask:
                    DisplayBugReportPage(crashInformation);
                    break;
                case CYLATRO.MobileApp.Shared.Core.Model.BugReportSendMode.Auto:
                    _bugReportHandler.SendCrashInformation(crashInformation);
                    break;
                case CYLATRO.MobileApp.Shared.Core.Model.BugReportSendMode.Never:
                    _bugReportHandler.LogCrashInformation(crashInformation);
                    break;
            }
        }

        public abstract void NavigateToStartup();

        public void HandleOpenUrl(Uri uri)
        {
            // Handling is deferred until the app is active and a controller exists; OpenPendingUrl
            // picks the URL up later.
            if (!IsAppActive || CurrentController == null)
            {
                _pendingOpenUrl = uri;
                return;
            }

            try
            {
                // Failures in the subclass's handling are logged rather than rethrown. The success
                // log line is written only if no exception occurred.
                HandleOpenUrlActive(uri);
                _logger.Log($"{nameof(HandleOpenUrl)}: {uri}");
            }
            catch (Exception ex)
            {
                _logger.Log(ex, nameof(HandleOpenUrl));
            }
        }

        public void HandleBluetoothInput(string input)
        {
            // Null or whitespace-only input is ignored, and surrounding whitespace is stripped
            // before logging or forwarding.
            string trimmedInput = input?.Trim();
            if (string.IsNullOrEmpty(trimmedInput))
            {
                return;
            }

            _logger.Log($"{nameof(HandleBluetoothInput)}: '{trimmedInput.EncodeNonAsciiCharacters()}'");

            // Input is dropped while a progress indicator, action sheet or alert is showing. These
            // are checked in that order, so only the first reason found is logged.
            var currentIdentifier = _progressService.CurrentIdentifier;
            if (!string.IsNullOrEmpty(currentIdentifier))
            {
                _logger.Log($"{nameof(HandleBluetoothInput)}: Suppressing because progress {currentIdentifier} is shown");
                return;
            }

            if (_actionSheetService.IsDisplayingActionSheet)
            {
                _logger.Log($"{nameof(HandleBluetoothInput)}: Suppressing because action sheet is shown");
                return;
            }
            
            if (_alertService.IsDisplayingAlert)
            {
                _logger.Log($"{nameof(HandleBluetoothInput)}: Suppressing because alert is shown");
                return;
            }

            var popupViewModel = _popupService.CurrentPageViewModel;
            // An open popup receives the input alone. Otherwise a visible overlay and the current
            // page's view model both receive it, overlay first.
            if (popupViewModel != null)
            {
                popupViewModel.HandleBluetoothInput(trimmedInput);
            }
            else
            {
                var currentPage = _navigationService.GetCurrentPage();
                if (currentPage.IsOverlayVisible)
                {
                    currentPage.CurrentOverlayViewModel?.HandleBluetoothInput(trimmedInput);
                }

                _navigationService.GetCurrentViewModel()?.HandleBluetoothInput(trimmedInput);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
