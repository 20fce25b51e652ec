/*
 * Abstract base for bar charts whose time range comes from a DateTimeWidget's Interval and Step.
 * Refresh pushes those two values onto the request before the base refresh runs. Subclasses fill
 * BarItems, which also serve as the filtered chart items and as the source of the largest bar. The
 * title is localized from TitleRessource with the result count, the interval and the formatted
 * step, and it is rebuilt after a request exception as well.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    using Base;
    using Base.Formatter;
    using CYLATRO.WMS.MobileApp.Model.Dashboard;
    using CYLATRO.WMS.MobileApp.Service.Requests.Dashboard;
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <inheritdoc />
    public abstract class DateTimeChartViewModel
        : ChartViewModel
    {
        private readonly ITimeIntervalFormatter _timeIntervalFormatter;

        /// <inheritdoc />
        protected DateTimeChartViewModel(
            IBaseViewModelParams parameters,
            IServiceDatetimeDataListRequest serviceRequest,
            ITimeIntervalFormatter timeIntervalFormatter,
            DateTimeWidget settingsWidget)
            : base(parameters, serviceRequest, settingsWidget)
        {
            _timeIntervalFormatter = timeIntervalFormatter ?? throw new ArgumentNullException(nameof(timeIntervalFormatter));
            // Stored with the request interface type so that Refresh can set Interval and Steps on
            // it.
            ServiceRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));
            SettingsWidget = settingsWidget ?? throw new ArgumentNullException(nameof(settingsWidget));

            // Starts empty, so GetMax returns 0 and the filtered items are empty until a subclass
            // adds bars.
            BarItems = new ObservableCollection<DatetimeDataViewModel>();
            NotFoundText = LocalizationProvider.Localize("Dashboard_DateTime_NotFound");
        }

        /// <summary>
        /// Gets the service request
        /// </summary>
        public IServiceDatetimeDataListRequest ServiceRequest { get; }

        /// <summary>
        /// The bar views.
        /// </summary>
        public ObservableCollection<DatetimeDataViewModel> BarItems { get; protected set; }

        /// <summary>
        /// Gets the widget that has been configured in the settings.
        /// </summary>
        public DateTimeWidget SettingsWidget { get; }

        /// <summary>
        /// Gets the date time to string formatter.
        /// </summary>
        public IDateTimeToStringFormatter DateTimeToStringFormatter => GetDateTimeToStringFormatter(SettingsWidget.Step);

        /// <inheritdoc />
        public override int GetCount()
        {
            // Uses the result's NumberOfItems rather than the number of bars. Before any result,
            // or with a null request, the count is 0.
            return ServiceRequest?.Result?.NumberOfItems ?? 0;
        }

        /// <summary>
        /// Call this method to refresh the view.
        /// </summary>
        public override void Refresh()
        {
            // These assignments must come before base.Refresh so that the request uses the
            // settings as they are now.
            ServiceRequest.Interval = SettingsWidget.Interval;
            ServiceRequest.Steps = SettingsWidget.Step;
            base.Refresh();
        }

        /// <inheritdoc />
        protected override IList GetFilteredChartItems()
        {
            return BarItems;
        }

        /// <inheritdoc />
        protected override void UpdateTitle()
        {
            // Placeholders are, in order, the count, the widget's Interval and the localized step
            // name. Example: count 12, interval 7 and step Day fill a resource such as "{0} in {1}
            // {2}".
            Title = LocalizationProvider.Localize(
                TitleRessource,
                GetCount(),
                SettingsWidget.Interval,
                _timeIntervalFormatter.FormatEnum(SettingsWidget.Step));
        }

        /// <inheritdoc />
        protected override int GetMax()
        {
            // An empty check guards the call, because Max on an empty sequence of int throws. No
            // bars gives a maximum of 0.
            return BarItems.Any()
                ? BarItems.Max(i => i.NumberOfItems)
                : 0;
        }

        /// <inheritdoc />
        protected override void ServiceRequestOnThrewException(Exception exception)
        {
            base.ServiceRequestOnThrewException(exception);
            // Rebuilds the title after a failure so it reflects the current result count, which is
            // 0 when there is no result.
            UpdateTitle();
        }
    }
}
