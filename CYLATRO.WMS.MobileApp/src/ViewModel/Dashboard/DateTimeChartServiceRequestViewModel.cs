/*
 * Two generic date-time chart view models. The one-parameter form rebuilds BarItems from its
 * request's DatetimeData result. The two-parameter form adds an optional list view model that runs
 * a second list request over the same time range. Refresh first refreshes the chart, which copies
 * interval and step from the settings widget. Then, only when the widget's ListVisibility is true,
 * it copies the same values onto the list request and refreshes the list. Cancel follows the same
 * order and the same condition.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    using Base;
    using Base.Formatter;
    using CYLATRO.MobileApp.Shared.Core.Service.Requests;
    using CYLATRO.WMS.MobileApp.Model.Dashboard;
    using CYLATRO.WMS.MobileApp.Service.Requests.Dashboard;
    using System;

    /// <inheritdoc />
    public class DateTimeChartServiceRequestViewModel<TServiceRequestType, TServiceRequestListType>
        : DateTimeChartServiceRequestViewModel<TServiceRequestType>
        where TServiceRequestType : class, IServiceDatetimeDataListRequest
        where TServiceRequestListType : class, IDatetimeDataPreviewServiceListRequest
    {
        /// <summary>
        /// Stays null until the owner assigns a list. Refresh and Cancel then skip the list.
        /// </summary>
        private DateTimeChartServiceRequestListViewModel<TServiceRequestListType> _listViewModel;

        /// <inheritdoc />
        public DateTimeChartServiceRequestViewModel(IBaseViewModelParams parameters, TServiceRequestType serviceRequest, ITimeIntervalFormatter timeIntervalFormatter, DateTimeWidget settingsWidget)
            : base(parameters, serviceRequest, timeIntervalFormatter, settingsWidget)
        {
        }

        /// <summary>
        /// Gets and sets the <see cref="DateTimeChartServiceRequestListViewModel{TModel}"/>.
        /// </summary>
        public DateTimeChartServiceRequestListViewModel<TServiceRequestListType> ListViewModel
        {
            get => _listViewModel;
            set
            {
                _listViewModel = value;
                // The formatter is read once, from the settings widget's Step at assignment time,
                // and the value assigned must not be null. A later change to Step is not passed on
                // to the list.
                _listViewModel.DateTimeToStringFormatter = DateTimeToStringFormatter;
            }
        }

        /// <inheritdoc />
        public override void Refresh()
        {
            base.Refresh();
            // Hidden lists are not loaded at all. Only the chart request runs.
            if (SettingsWidget.ListVisibility)
            {
                // The pattern match also covers a null ListViewModel or request, in which case
                // nothing happens. Interval and Steps are set before Refresh so the list covers
                // the same range as the chart.
                if (ListViewModel?.ServiceListRequest is IDatetimeDataPreviewServiceListRequest serviceRequestList)
                {
                    serviceRequestList.Interval = SettingsWidget.Interval;
                    serviceRequestList.Steps = SettingsWidget.Step;
                    ListViewModel?.Refresh();
                }
            }
        }

        /// <inheritdoc />
        public override void Cancel()
        {
            base.Cancel();
            if (SettingsWidget.ListVisibility)
            {
                // Cancels the list request only when it could have been started by Refresh, which
                // means the widget's list visibility is on.
                ListViewModel?.ServiceListRequest?.Cancel();
            }
        }
    }

    /// <inheritdoc />
    public class DateTimeChartServiceRequestViewModel<TServiceRequestType>
        : DateTimeChartViewModel
        where TServiceRequestType : class, IServiceDatetimeDataListRequest
    {
        /// <inheritdoc />
        public DateTimeChartServiceRequestViewModel(IBaseViewModelParams parameters, TServiceRequestType serviceRequest, ITimeIntervalFormatter timeIntervalFormatter, DateTimeWidget settingsWidget)
            : base(parameters, serviceRequest, timeIntervalFormatter, settingsWidget)
        {
            // Keeps the request with its concrete type, alongside the untyped copy stored by the
            // base class.
            ServiceRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));
        }

        /// <summary>
        /// Gets the service request.
        /// </summary>
        public TServiceRequestType ServiceRequest { get; }

        /// <inheritdoc />
        protected override void AddViewModels()
        {
            // Clearing first means repeated results replace the bars instead of adding to them.
            BarItems.Clear();

            // Reads Result.DatetimeData without null checks, so it relies on a result being
            // present whenever this method runs. Each entry becomes one bar, in result order.
            foreach (var item in ServiceRequest.Result.DatetimeData)
            {
                var datetimeDataViewModel = CreateViewModel<DatetimeDataViewModel>(item);
                BarItems.Add(datetimeDataViewModel);
            }
            // The title includes the item count, so it is rebuilt after the bars change.
            UpdateTitle();
        }
    }
}
