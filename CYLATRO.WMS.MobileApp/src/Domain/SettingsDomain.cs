/*
 * Settings-screen logic on top of MobileServerDomain. View models call its public methods, and
 * each method raises a matching event or invokes a delegate property; SettingsController handles
 * these by navigating. Server editing goes through MobileServerInProcess. Selecting a server
 * stores a clone of it and adding stores a new instance, and SaveMobileServerInProcess persists
 * that object through SettingsData and then raises OnMobileServerSaved. Each raise uses ?., so
 * nothing happens when no handler is attached.
 */
using System;

using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Model.Legal;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public class SettingsDomain: MobileServerDomain, ISettingsDomain, IMobileServerListDomain
    {
        public SettingsDomain(
            ITestIpServiceRequest testIpServiceRequest,
            ISettingsData settingsData,
            ILogger logger,
            IGetCertificateInfoServiceRequest certificateInfoServiceRequest,
            ILocalizationProvider localizationProvider
        ) :
            base(testIpServiceRequest, settingsData, logger, certificateInfoServiceRequest, localizationProvider)
        {
        }

        public event Action OnMobileServerSaved;
        public event Action<MobileServer> OnMobileServerInListSelected;
        public event Action OnAddMobileServer;

        public event Action OnOverviewServerSelected;
        public event Action OnOverviewLogSelected;
        public event Action OnOverviewLicensesSelected;
        public event Action<ThirdPartyLicense> OnLicenseInListSelected;
        public event Action OnOverviewSoundsSelected;
        public event Action OnOverviewInputSelected;
        public event Action OnOverviewViewSelected;
        public event Action OnInputMengenEingabeLayoutSelected;
        public event Action OnOverviewDashboardSelected;
        public event Action OnOverviewTransferSelected;
        public event Action<string> OnShowBarcodeSelected;
        public event Action OnOverviewBluetoothSelected;
        public event Action OnOverviewFeedbackSelected;
        /// <summary>
        /// These two are settable delegate properties, not events, so any holder of the domain can
        /// replace or invoke them directly.
        /// </summary>
        public Action OnAddQuickButton { get; set; }
        public Action<QuickButton> OnEditQuickButton { get; set; }

        public override void SaveMobileServerInProcess()
        {
            // The server is stored before the event is raised, so handlers already see the saved
            // state.
            this.SettingsData.SaveMobileServer(this.MobileServerInProcess);

            this.OnMobileServerSaved?.Invoke();
        }

        public void SelectMobileServerInList(MobileServer mobileServer)
        {
            // The clone becomes the object being edited, while the original list entry is passed
            // to the event handlers.
            this.MobileServerInProcess = mobileServer.Clone();

            this.OnMobileServerInListSelected?.Invoke(mobileServer);
        }

        public void AddMobileServerToList()
        {
            // A fresh MobileServer in MobileServerInProcess is what the shared entry page starts
            // from when adding.
            this.MobileServerInProcess = new MobileServer();

            this.OnAddMobileServer?.Invoke();
        }

        /// <summary>
        /// Removal goes straight to SettingsData and raises no event, so no navigation follows.
        /// </summary>
        public void DeleteMobileServer(MobileServer mobileServer)
        {
            this.SettingsData.RemoveMobileServer(mobileServer);
        }

        public void OnServerSelected()
        {
            this.OnOverviewServerSelected?.Invoke();
        }

        public void OnLogSelected()
        {
            this.OnOverviewLogSelected?.Invoke();
        }

        public void OnLicensesSelected()
        {
            this.OnOverviewLicensesSelected?.Invoke();
        }

        public void OnLicenseSelected(ThirdPartyLicense license)
        {
            this.OnLicenseInListSelected?.Invoke(license);
        }

        public void OnSoundsSelected()
        {
            this.OnOverviewSoundsSelected?.Invoke();
        }

        public void OnInputSelected()
        {
            this.OnOverviewInputSelected?.Invoke();
        }

        public void OnViewSelected()
        {
            this.OnOverviewViewSelected?.Invoke();
        }

        public void OnMengenEingabeLayoutSelected()
        {
            this.OnInputMengenEingabeLayoutSelected?.Invoke();
        }

        public void OnDashboardSelected()
        {
            this.OnOverviewDashboardSelected?.Invoke();
        }

        public void OnTransferSelected()
        {
            this.OnOverviewTransferSelected?.Invoke();
        }

        public void OnBarcodeSelected(string barcode)
        {
            this.OnShowBarcodeSelected?.Invoke(barcode);
        }

        public void AddQuickButton()
        {
            this.OnAddQuickButton?.Invoke();
        }

        public void EditQuickButton(QuickButton quickButton)
        {
            // A null quick button is ignored, and no edit popup opens.
            if (quickButton != null)
            {
                this.OnEditQuickButton?.Invoke(quickButton);
            }
        }

        public void OnBluetoothSelected()
        {
            this.OnOverviewBluetoothSelected?.Invoke();
        }

        public void OnFeedbackSelected()
        {
            this.OnOverviewFeedbackSelected?.Invoke();
        }
    }
}
