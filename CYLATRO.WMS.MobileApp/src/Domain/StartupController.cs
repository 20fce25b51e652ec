/*
 * Drives the app's first screens. On Start it takes one of three paths: log in with a stored
 * token, show the login page, or ask for a mobile server address while looking for installed apps
 * whose settings can be imported. It owns a Startup domain model, created and destroyed through
 * the base class hooks. It listens to that model's server-selected and settings-selected events
 * between RegisterEvents and UnRegisterEvents. The enter-server view model is kept in a field so
 * its appearing handler can be detached when the page is rebuilt or the controller terminates.
 * Importing runs in the background and ends by launching the chosen app with a transfer route.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Startup;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public class StartupController : ProcessController
    {
        /// <summary>
        /// Lists installed apps for the settings import and launches the one the user picks.
        /// </summary>
        private readonly IPackageManagerService _packageManagerService;
        /// <summary>
        /// Kept so its appearing handler can be detached before a new view model replaces it, and
        /// on Terminate.
        /// </summary>
        private EnterMobileServerViewModel _enterMobileServerViewModel;

        /// <summary>
        /// Raised when the Startup model signals that settings were selected; the controller only
        /// relays it.
        /// </summary>
        public event Action OnServerSettingsSelected;

        public Startup CurrentStartup
        {
            get; private set;
        }

        public StartupController(IProcessControllerParams parameters, IPackageManagerService packageManagerService) : base(parameters)
        {
            _packageManagerService = packageManagerService ?? throw new ArgumentNullException(nameof(packageManagerService));
        }

        public override void Start()
        {
            base.Start();
            // A server with a token logs in without a page, a server without a token shows the
            // login page, and no server shows the entry page and starts the import search.
            if (SettingsData.HasMobileServer())
            {
                if (SettingsData.HasMobileServerWithToken())
                {
                    Logger.Log($"StartupController.Start: Mobile server and token set");
                    AuthorizationDomain.LoginByAuthorizationToken();
                }
                else
                {
                    Logger.Log($"StartupController.Start: Mobile server without token {SettingsData.CurrentMobileServer?.Identifier}");
                    NavigateToLogin();
                }
            }
            else
            {
                Logger.Log("StartupController.Start: No mobile server set");
                NavigateToEnterMobileServer();
                // Not awaited, so the entry page shows at once and the import prompt appears
                // later, and only if compatible apps are found.
                ShowInstalledAppsAsync().FireAndForget();
            }
        }

        public override void Terminate()
        {
            base.Terminate();
            if (_enterMobileServerViewModel != null)
                _enterMobileServerViewModel.OnAppearingEvent -= EnterMobileServerViewModel_OnAppearing;
        }

        protected override void CreateDomainModel()
        {
            CurrentStartup = DomainModelFactory.CreateDomainModel<Startup>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentStartup?.Dispose();
            CurrentStartup = null;
        }

        protected override void RegisterEvents()
        {
            // Skips wiring when CurrentStartup is null, so no handler is attached to a missing
            // model.
            if (CurrentStartup == null)
                return;
            CurrentStartup.OnMobileServerSelected += CurrentStartupOnMobileServerSelected;
            CurrentStartup.OnSettingsSelected += CurrentStartup_OnSettingsSelected;
        }

        private void CurrentStartup_OnSettingsSelected()
        {
            OnServerSettingsSelected?.Invoke();
        }

        protected override void UnRegisterEvents()
        {
            if (CurrentStartup == null)
                return;
            CurrentStartup.OnMobileServerSelected -= CurrentStartupOnMobileServerSelected;
            CurrentStartup.OnSettingsSelected -= CurrentStartup_OnSettingsSelected;
        }

        private void NavigateToEnterMobileServer()
        {
            // Gives the entry page a fresh, empty server to fill in each time it is built.
            CurrentStartup.MobileServerInProcess = new MobileServer();
            // Detaches the handler of a previous entry page, so repeated calls do not leave old
            // view models able to trigger login.
            if (_enterMobileServerViewModel != null)
                _enterMobileServerViewModel.OnAppearingEvent -= EnterMobileServerViewModel_OnAppearing;
            _enterMobileServerViewModel = ViewModelFactory.CreateViewModel<EnterMobileServerViewModel>(CurrentStartup);
            NavigateTo("Startup.EnterMobileServer", _enterMobileServerViewModel);
            // Hooked after the navigation service's own handler, which trims the pages above a page
            // that appears again, so that it does not trim the login page pushed here.
            _enterMobileServerViewModel.OnAppearingEvent += EnterMobileServerViewModel_OnAppearing;
        }

        private void EnterMobileServerViewModel_OnAppearing(BaseViewModel viewModel)
        {
            // When the page appears and at least one server is stored, the first stored server
            // becomes current only if HasMobileServer reports none, and login follows. With no
            // stored servers the page stays as it is.
            var defaultServer = SettingsData.MobileServers.FirstOrDefault();
            if (defaultServer != null)
            {
                if (!SettingsData.HasMobileServer())
                    SettingsData.CurrentMobileServer = defaultServer;
                NavigateToLogin();
            }
        }

        private void NavigateToLogin()
        {
            NavigateTo("Startup.Login", ViewModelFactory.CreateViewModel<LoginViewModel>(CurrentStartup));
        }

        private void CurrentStartupOnMobileServerSelected()
        {
            Logger.Log($"StartupController.CurrentStartupOnMobileServerSelected");
            // Avoids pushing a second login page, or any login page once the user is logged in.
            if (AuthorizationDomain.UserState.IsLoggedIn || NavigationService.GetCurrentViewModel() is LoginViewModel)
                return;

            NavigateToLogin();
        }

        private void ImportSettings(List<ApplicationInfo> showInstalledApps)
        {
            // One match gets an alert with accept and cancel, and two or more get an action sheet
            // with one button per app. The only caller passes a non-empty list.
            if (showInstalledApps.Count == 1)
            {
                var appVersion = showInstalledApps[0];
                AlertService.DisplayAlert(LocalizationProvider.Localize("Startup_ImportSettings_FoundOneAlert_Title"),
                    LocalizationProvider.Localize("Startup_ImportSettings_FoundOneAlert_Message", appVersion.DisplayAppName),
                    LocalizationProvider.Localize("Startup_ImportSettings_FoundOneAlert_Accept"),
                    () => ImportSettingsFromAppAsync(appVersion).FireAndForget(),
                    LocalizationProvider.Localize("Startup_ImportSettings_FoundOneAlert_Cancel"));
            }
            else
            {
                ActionSheetService.DisplayActionSheet(LocalizationProvider.Localize("Startup_ImportSettings_FoundManyActionSheet_Title"), new ActionSheetButton(LocalizationProvider.Localize("Startup_ImportSettings_FoundManyActionSheet_Cancel")),
                    null, showInstalledApps.Select(a =>
                     new ActionSheetButton(a.DisplayAppName, () => ImportSettingsFromAppAsync(a).FireAndForget())).ToArray());
            }
        }

        private async Task ShowInstalledAppsAsync()
        {
            var result = await _packageManagerService.GetInstalledAppsAsync(a => string.IsNullOrEmpty(a.PackageName) || a.Version >= new Version(1, 5, 11, 0));
            // A null result makes the lifted comparison false, so no prompt is shown.
            if (result?.Count > 0)
            {
                ImportSettings(result);
            }
        }

        private async Task ImportSettingsFromAppAsync(ApplicationInfo app)
        {
            // A failed launch is reported as an error broadcast with a long and a short text; a
            // successful launch does nothing further here.
            if (!await _packageManagerService.LaunchAppAsync(app, "settings/transfer"))
            {
                TextBroadcastService.Broadcast(TextBroadcastType.ERROR, LocalizationProvider.Localize("Startup_ImportSettings_CantOpenApp"), LocalizationProvider.Localize("Startup_ImportSettings_CantOpenApp_short"));
            }
        }
    }
}
