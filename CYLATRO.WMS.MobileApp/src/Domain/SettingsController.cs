/*
 * Turns the selection events of a SettingsDomain into page navigation for the settings area.
 * CreateDomainModel builds the domain and RegisterEvents wires each of its events to a private
 * handler. Each handler builds a view model through ViewModelFactory and then does one of three
 * things: pushes it with NavigateTo, shows it with PopupNavigationService, or goes back one page.
 * Start opens the overview, while the StartWith methods open one sub-page directly; every entry
 * point calls base.Start before navigating. Most view models get the same CurrentSettingsDomain as
 * their parameter, so they read and change one shared domain instance.
 */
using CYLATRO.MobileApp.Shared.Core.Model.Legal;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Settings;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public class SettingsController : ProcessController
    {
        public SettingsController(IProcessControllerParams parameters) : base(parameters)
        {
        }

        /// <summary>
        /// Null until CreateDomainModel runs and again after DestroyDomainModel; handlers pass this
        /// instance to the view models they create.
        /// </summary>
        public SettingsDomain CurrentSettingsDomain { get; private set; }

        /// <summary>
        /// The false argument is passed the same way in every NavigateTo call of this class.
        /// </summary>
        public override void Start()
        {
            base.Start();

            this.NavigateTo("Settings.Overview", this.ViewModelFactory.CreateViewModel<SettingsViewModel>(
                this.CurrentSettingsDomain), false);
        }

        /// <summary>
        /// Skips the overview page and makes the server list the first settings page; the two
        /// methods below do the same for Bluetooth and transfer.
        /// </summary>
        public void StartWithServerList()
        {
            base.Start();

            this.NavigateToServerList();
        }

        public void StartWithBluetoothSettings()
        {
            base.Start();

            this.NavigateToBluetoothSettings();
        }

        public void StartWithTransfer()
        {
            base.Start();

            this.NavigateToTransfer();
        }

        protected override void CreateDomainModel()
        {
            this.CurrentSettingsDomain = this.DomainModelFactory.CreateDomainModel<SettingsDomain>();
        }

        /// <summary>
        /// Disposes the domain and clears the reference, so UnRegisterEvents returns early if it
        /// runs after this.
        /// </summary>
        protected override void DestroyDomainModel()
        {
            this.CurrentSettingsDomain?.Dispose();
            this.CurrentSettingsDomain = null;
        }

        /// <summary>
        /// Every += here has a matching -= in UnRegisterEvents; if one is added without the other,
        /// the domain keeps a reference to this controller. OnAddQuickButton and OnEditQuickButton
        /// are delegate properties, not events, so += here combines delegates through their
        /// setters.
        /// </summary>
        protected override void RegisterEvents()
        {
            this.CurrentSettingsDomain.OnMobileServerSaved += this.CurrentSettings_OnMobileServerSaved;
            this.CurrentSettingsDomain.OnOverviewServerSelected += this.CurrentSettings_OnOverviewServerSelected;
            this.CurrentSettingsDomain.OnOverviewLogSelected += this.CurrentSettings_OnOverviewLogSelected;
            this.CurrentSettingsDomain.OnOverviewLicensesSelected += this.CurrentSettings_OnOverviewLicensesSelected;
            this.CurrentSettingsDomain.OnLicenseInListSelected += this.CurrentSettings_OnLicenseInListSelected;
            this.CurrentSettingsDomain.OnOverviewSoundsSelected += this.CurrentSettings_OnOverviewSoundsSelected;
            this.CurrentSettingsDomain.OnOverviewInputSelected += this.CurrentSettings_OnOverviewInputSelected;
            this.CurrentSettingsDomain.OnOverviewViewSelected += this.CurrentSettings_OnOverviewViewSelected;
            this.CurrentSettingsDomain.OnInputMengenEingabeLayoutSelected += this.CurrentSettings_OnInputMengenEingabeLayoutSelected;
            this.CurrentSettingsDomain.OnOverviewBluetoothSelected += this.CurrentSettings_OnOverviewBluetoothSelected;
            this.CurrentSettingsDomain.OnOverviewFeedbackSelected += this.CurrentSettings_OnOverviewFeedbackSelected;
            this.CurrentSettingsDomain.OnMobileServerInListSelected += this.CurrentSettings_OnMobileServerInListSelected;
            this.CurrentSettingsDomain.OnAddMobileServer += this.CurrentSettings_OnAddMobileServer;
            this.CurrentSettingsDomain.OnOverviewDashboardSelected += this.CurrentSettings_OnOverviewDashboardSelected;
            this.CurrentSettingsDomain.OnOverviewTransferSelected += this.CurrentSettings_OnOverviewTransferSelected;
            this.CurrentSettingsDomain.OnShowBarcodeSelected += this.CurrentSettings_OnShowBarcodeSelected;
            this.CurrentSettingsDomain.OnAddQuickButton += this.CurrentSettings_OnAddQuickButton;
            this.CurrentSettingsDomain.OnEditQuickButton += this.CurrentSettings_OnEditQuickButton;
        }

        protected override void UnRegisterEvents()
        {
            // Guards the case where the domain was never created or was already destroyed.
            if (this.CurrentSettingsDomain == null)
            {
                return;
            }

            this.CurrentSettingsDomain.OnMobileServerSaved -= this.CurrentSettings_OnMobileServerSaved;
            this.CurrentSettingsDomain.OnOverviewServerSelected -= this.CurrentSettings_OnOverviewServerSelected;
            this.CurrentSettingsDomain.OnOverviewLogSelected -= this.CurrentSettings_OnOverviewLogSelected;
            this.CurrentSettingsDomain.OnOverviewLicensesSelected -= this.CurrentSettings_OnOverviewLicensesSelected;
            this.CurrentSettingsDomain.OnLicenseInListSelected -= this.CurrentSettings_OnLicenseInListSelected;
            this.CurrentSettingsDomain.OnOverviewSoundsSelected -= this.CurrentSettings_OnOverviewSoundsSelected;
            this.CurrentSettingsDomain.OnOverviewInputSelected -= this.CurrentSettings_OnOverviewInputSelected;
            this.CurrentSettingsDomain.OnOverviewViewSelected -= this.CurrentSettings_OnOverviewViewSelected;
            this.CurrentSettingsDomain.OnInputMengenEingabeLayoutSelected -= this.CurrentSettings_OnInputMengenEingabeLayoutSelected;
            this.CurrentSettingsDomain.OnOverviewBluetoothSelected -= this.CurrentSettings_OnOverviewBluetoothSelected;
            this.CurrentSettingsDomain.OnOverviewFeedbackSelected -= this.CurrentSettings_OnOverviewFeedbackSelected;
            this.CurrentSettingsDomain.OnMobileServerInListSelected -= this.CurrentSettings_OnMobileServerInListSelected;
            this.CurrentSettingsDomain.OnAddMobileServer -= this.CurrentSettings_OnAddMobileServer;
            this.CurrentSettingsDomain.OnOverviewDashboardSelected -= this.CurrentSettings_OnOverviewDashboardSelected;
            this.CurrentSettingsDomain.OnOverviewTransferSelected -= this.CurrentSettings_OnOverviewTransferSelected;
            this.CurrentSettingsDomain.OnShowBarcodeSelected -= this.CurrentSettings_OnShowBarcodeSelected;
            this.CurrentSettingsDomain.OnAddQuickButton -= this.CurrentSettings_OnAddQuickButton;
            this.CurrentSettingsDomain.OnEditQuickButton -= this.CurrentSettings_OnEditQuickButton;
        }

        #region Events SettingsDomain

        private void CurrentSettings_OnOverviewBluetoothSelected()
        {
            this.NavigateToBluetoothSettings();
        }

        private void NavigateToBluetoothSettings()
        {
            // The Bluetooth scanner view model gets null instead of the domain, so it works
            // without the shared settings state.
            this.NavigateTo("Settings.BluetoothScanner",
                this.ViewModelFactory.CreateViewModel<BluetoothScannerViewModel>(null), false);
        }

        private void CurrentSettings_OnOverviewFeedbackSelected()
        {
            // Feedback opens as a popup on top of the current page instead of being pushed onto
            // the navigation stack.
            this.PopupNavigationService.DisplayPopup("Settings.EnterFeedbackPage",
                this.ViewModelFactory.CreateViewModel<ViewModel.Generic.EnterFeedbackViewModel>(null));
        }

        private void CurrentSettings_OnOverviewServerSelected()
        {
            this.NavigateToServerList();
        }

        private void CurrentSettings_OnOverviewLogSelected()
        {
            this.NavigateTo("Settings.Log", this.ViewModelFactory.CreateViewModel<LogViewModel>(this.CurrentSettingsDomain), false);
        }

        private void CurrentSettings_OnOverviewLicensesSelected()
        {
            this.NavigateTo("Settings.Licenses",
                this.ViewModelFactory.CreateViewModel<LicensesViewModel>(this.CurrentSettingsDomain), false);
        }

        private void CurrentSettings_OnLicenseInListSelected(ThirdPartyLicense license)
        {
            // The license page gets the selected license as its parameter, not the domain.
            this.NavigateTo("Settings.License",
                this.ViewModelFactory.CreateViewModel<LicenseViewModel>(license), false);
        }

        private void CurrentSettings_OnOverviewSoundsSelected()
        {
            this.NavigateTo("Settings.Sounds", this.ViewModelFactory.CreateViewModel<SoundsViewModel>(this.CurrentSettingsDomain), false);
        }

        private void CurrentSettings_OnOverviewInputSelected()
        {
            this.NavigateTo("Settings.Input", this.ViewModelFactory.CreateViewModel<InputSettingsViewModel>(this.CurrentSettingsDomain), false);
        }

        private void CurrentSettings_OnOverviewViewSelected()
        {
            this.NavigateTo("Settings.View", this.ViewModelFactory.CreateViewModel<ViewSettingsViewModel>(this.CurrentSettingsDomain), false);
        }

        private void CurrentSettings_OnInputMengenEingabeLayoutSelected()
        {
            this.NavigateTo("Settings.MengenEingabeLayout", this.ViewModelFactory.CreateViewModel<MengenEingabeLayoutSettingsViewModel>(this.CurrentSettingsDomain), false);
        }

        private void CurrentSettings_OnOverviewDashboardSelected()
        {
            this.NavigateTo("Settings.Dashboard", this.ViewModelFactory.CreateViewModel<DashboardSettingsViewModel>(this.CurrentSettingsDomain), false);
        }

        private void CurrentSettings_OnOverviewTransferSelected()
        {
            this.NavigateToTransfer();
        }

        private void NavigateToTransfer()
        {
            this.NavigateTo(
                "Settings.Transfer",
                this.ViewModelFactory.CreateViewModel<TransferSettingsViewModel>(this.CurrentSettingsDomain),
                false);
        }

        private void CurrentSettings_OnShowBarcodeSelected(string barcode)
        {
            // The barcode value is set after creation and before navigation, so the page already
            // has it when it is shown.
            var viewModel = this.ViewModelFactory.CreateViewModel<BarcodeViewModel>(this.CurrentSettingsDomain);
            viewModel.BarcodeValue = barcode;
            this.NavigateTo("Settings.Barcode", viewModel, false);
        }

        private void NavigateToServerList()
        {
            this.NavigateTo("Settings.MobileServerList",
                this.ViewModelFactory.CreateViewModel<MobileServerListViewModel>(this.CurrentSettingsDomain), false);
        }

        /// <summary>
        /// Raised by SettingsDomain after the edited server is stored; going back one page leaves
        /// the entry page and returns to where it was opened from.
        /// </summary>
        private void CurrentSettings_OnMobileServerSaved()
        {
            this.NavigationService.GoBack(1, false);
        }

        private void CurrentSettings_OnAddMobileServer()
        {
            this.NavigateToEnterMobileServer();
        }

        /// <summary>
        /// The selected server argument is not used: SettingsDomain has already stored a clone of
        /// it in MobileServerInProcess, and the entry page works on that.
        /// </summary>
        private void CurrentSettings_OnMobileServerInListSelected(MobileApp.Model.MobileServer obj)
        {
            this.NavigateToEnterMobileServer();
        }

        /// <summary>
        /// Adding and editing a server share this page; they differ only in what the domain put
        /// into MobileServerInProcess beforehand.
        /// </summary>
        private void NavigateToEnterMobileServer()
        {
            this.NavigateTo("Settings.EnterMobileServer",
                this.ViewModelFactory.CreateViewModel<EnterMobileServerViewModel>(this.CurrentSettingsDomain),
                false);
        }

        private void CurrentSettings_OnAddQuickButton()
        {
            // Add and edit use the same popup key and differ only in the view model type: add
            // passes null, edit passes the quick button to update.
            this.PopupNavigationService.DisplayPopup("Settings.CreateOrUpdateQuickButtton",
                this.ViewModelFactory.CreateViewModel<CreateQuickButttonViewModel>(null));
        }

        private void CurrentSettings_OnEditQuickButton(QuickButton quickButton)
        {
            this.PopupNavigationService.DisplayPopup("Settings.CreateOrUpdateQuickButtton",
                this.ViewModelFactory.CreateViewModel<UpdateQuickButttonViewModel>(quickButton));
        }

        #endregion Events SettingsDomain
    }
}
