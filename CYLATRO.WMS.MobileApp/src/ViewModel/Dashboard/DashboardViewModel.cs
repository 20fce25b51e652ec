/*
 * Builds the dashboard page from six chart sub-view-models and ties their lifetime to the page's
 * appear and disappear events. The constructor creates each chart through CreateChartViewModel
 * with its settings widget, title resource key and optional active flag. Two date-time charts also
 * get a list view model attached afterwards. OnAppearing refreshes the charts and subscribes
 * SelectWidget to OnWidgetSelected. OnDisappearing cancels the charts and removes that handler, so
 * widget selections reach the dashboard domain model only while the page is shown.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    using Base;
    using Base.Formatter;
    using Components;
    using Domain;
    using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
    using CYLATRO.WMS.MobileApp.Model.Dashboard;
    using CYLATRO.WMS.MobileApp.Model.Picklisten;
    using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
    using CYLATRO.WMS.MobileApp.Service.Requests.Dashboard;
    using System;
    using Widget = Model.Dashboard.Widget;

    public class DashboardViewModel : PageViewModel
    {
        private readonly IDashboardDomainModel _dashboardDomain;

        private string _informationText;

        public DashboardViewModel(IPageViewModelParams parameters, IDashboardDomainModel dashboardDomain)
            : base(parameters)
        {
            // The domain model receives every selected widget, so a missing instance fails here
            // rather than later in SelectWidget.
            _dashboardDomain = dashboardDomain
                               ?? throw new ArgumentNullException(nameof(dashboardDomain));

            Title = LocalizationProvider.Localize("Dashboard_title");

            // Sets a text only on Android with an OS version starting with "4.4". On any other
            // platform InformationText stays null.
            UpdateInformationText();

            // Picklisten, Pakete and Auftrag use the default active value of true. The other
            // charts pass a flag that may be null.
            Picklisten = CreateChartViewModel<CategoryChartViewModel<PicklistenStatus, IPicklistenStatusFormatter, IGetPicklistenAnzahlServiceRequest>>(
                SettingsData.Pickliste,
                "Dashboard_Pickliste_Title");

            Pakete = CreateChartViewModel<DateTimeChartServiceRequestViewModel<IGetPaketeAnzahlServiceRequest, IGetPaketeListServiceRequest>>(
                SettingsData.Paket,
                "Dashboard_PaketList_Title");
            // The ListViewModel setter copies the chart's current DateTimeToStringFormatter onto
            // the list. The list therefore has to be assigned through this property after the
            // chart exists, so that its preview titles use the chart's step formatting.
            Pakete.ListViewModel =
                CreateSubViewModel<DateTimeChartServiceRequestListViewModel<IGetPaketeListServiceRequest>>();

            // If there is no user state, or the flag is null, CreateChartViewModel turns it into
            // false and the chart is inactive.
            Versandboxen = CreateChartViewModel<CategoryChartViewModel<
                BoxPlatzStatus, IBoxPlatzStatusFormatter, IGetVersandboxenAnzahlServiceRequest>>(
                SettingsData.Versandboxen,
                "Dashboard_Versandboxen_Title",
                UserStateViewModel?.UserState?.IsVersandboxenActive);

            Pickwagen = CreateChartViewModel<CategoryChartViewModel<
                KommissionierwagenStatus, IKommissionierwagenStatusFormatter, IGetPickwagenAnzahlServiceRequest>>(
                SettingsData.Pickwagen,
                "Dashboard_Pickwagen_Title",
                UserStateViewModel?.UserState?.IsRollendeKommissionierungActive);

            Auftrag = CreateChartViewModel<DateTimeChartServiceRequestViewModel<
                IGetAuftragAnzahlServiceRequest, IGetAuftragListServiceRequest>>(
                SettingsData.Auftrag,
                "Dashboard_AuftragList_Title");
            Auftrag.ListViewModel =
                CreateSubViewModel<DateTimeChartServiceRequestListViewModel<IGetAuftragListServiceRequest>>();

            Inventur = CreateChartViewModel<
                DateTimeSinceChartServiceRequestViewModel<IGetInventurAnzahlServiceRequest>>(
                SettingsData.Inventur,
                "Dashboard_InventurList_Title",
                IsWmsLager);
            // These options set the Inventur chart's period size and how many periods it fills.
            // With null options it falls back to monthly steps and a fill interval of 0, which
            // gives a single bar for the current month.
            Inventur.Options = UserStateViewModel?.UserState?.Options;
        }

        public DateTimeSinceChartServiceRequestViewModel<IGetInventurAnzahlServiceRequest> Inventur { get; }

        public DateTimeChartServiceRequestViewModel<IGetAuftragAnzahlServiceRequest, IGetAuftragListServiceRequest> Auftrag { get; }

        public CategoryChartViewModel<KommissionierwagenStatus, IKommissionierwagenStatusFormatter, IGetPickwagenAnzahlServiceRequest> Pickwagen { get; }

        public CategoryChartViewModel<BoxPlatzStatus, IBoxPlatzStatusFormatter, IGetVersandboxenAnzahlServiceRequest> Versandboxen { get; }

        public CategoryChartViewModel<PicklistenStatus, IPicklistenStatusFormatter, IGetPicklistenAnzahlServiceRequest> Picklisten { get; set; }

        public DateTimeChartServiceRequestViewModel<IGetPaketeAnzahlServiceRequest, IGetPaketeListServiceRequest> Pakete { get; }

        public Action<Widget> OnWidgetSelected { get; set; }

        public Action RefreshView { get; set; }

        public string InformationText
        {
            get => _informationText;
            set => Set(ref _informationText, value);
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            Picklisten.Refresh();
            Pakete.Refresh();
            Versandboxen.Refresh();
            Pickwagen.Refresh();
            Inventur.Refresh();
            Auftrag.Refresh();
            // This subscription is matched by the removal in OnDisappearing, so selections are
            // written to the domain model only while the page is visible.
            OnWidgetSelected += SelectWidget;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            Picklisten.Cancel();
            Pakete.Cancel();
            Versandboxen.Cancel();
            Pickwagen.Cancel();
            Inventur.Cancel();
            Auftrag.Cancel();
            OnWidgetSelected -= SelectWidget;
        }

        /// <summary>
        /// Stores the selected widget on the shared dashboard domain model, where other code can
        /// read it.
        /// </summary>
        private void SelectWidget(Widget widget) => _dashboardDomain.SelectedDashboardWidget = widget;

        /// <summary>
        /// Creates the sub-view-model for the given settings widget, then sets its Active flag and
        /// its title resource key. A null active value becomes false, and the default is true.
        /// Example: a user state with IsVersandboxenActive null gives Active false.
        /// </summary>
        private TViewModelType CreateChartViewModel<TViewModelType>(
            Widget settingsWidget,
            string titleResource,
            bool? active = true)
            where TViewModelType : ChartViewModel
        {
            var viewModel = CreateSubViewModel<TViewModelType>(settingsWidget);
            viewModel.Active = active ?? false;
            viewModel.TitleRessource = titleResource;
            return viewModel;
        }

        private void UpdateInformationText()
        {
            // A plain string comparison on the platform name plus a prefix match on the version.
            // For example, "4.4.2" matches, while "4.4" inside "14.4" does not.
            if (ApplicationInfo.GetPlatform() == "Android" && ApplicationInfo.GetOsVersion().StartsWith("4.4"))
            {
                InformationText = LocalizationProvider.Localize("Information_Android_4_4_EndOfService");
            }
        }
    }
}
