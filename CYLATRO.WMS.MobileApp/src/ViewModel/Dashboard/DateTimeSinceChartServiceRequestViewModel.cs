/*
 * Builds a bar series with no gaps, going back a set number of periods from today, for a request
 * that returns a DatetimeDataList. The period size (Steps) and the number of periods come from the
 * warehouse Options, with defaults of Month and 0. AddViewModels walks from the oldest period to
 * the current one and matches each period to a result entry with EqualsDate. When no entry
 * matches, it fills the bar with the previous bar's count. The title shows the smallest bar and
 * the result's total.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    using Base;
    using Base.Formatter;
    using CYLATRO.MobileApp.Shared.Core.Service.Requests;
    using CYLATRO.WMS.MobileApp.Model.Dashboard;
    using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;

    /// <inheritdoc />
    public class DateTimeSinceChartServiceRequestViewModel<TServiceRequestType>
        : ChartViewModel
        where TServiceRequestType : class, IServiceObjectRequest<DatetimeDataList>
    {
        /// <inheritdoc />
        public DateTimeSinceChartServiceRequestViewModel(
            IBaseViewModelParams parameters,
            TServiceRequestType serviceRequest,
            Widget settingsWidget)
            : base(parameters, serviceRequest, settingsWidget)
        {
            ServiceRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));
            // Starts empty. AddViewModels fills it with exactly fillInterval + 1 bars.
            BarItems = new ObservableCollection<DatetimeDataViewModel>();
        }

        /// <summary>
        /// Gets the service request
        /// </summary>
        public TServiceRequestType ServiceRequest { get; }

        /// <summary>
        /// The bar views.
        /// </summary>
        public ObservableCollection<DatetimeDataViewModel> BarItems { get; private set; }

        /// <summary>
        /// Gets or sets the warehouse options.
        /// </summary>
        public ClientWarenLagerOptions Options { get; set; }

        /// <summary>
        /// Gets the date time to string formatter.
        /// </summary>
        public IDateTimeToStringFormatter DateTimeToStringFormatter => GetDateTimeToStringFormatter(Steps);

        /// <summary>
        /// Gets the <see cref="TimeInterval"/>.
        /// </summary>
        public TimeInterval Steps => Options?.CreateInventurMobilePeriod ?? TimeInterval.Month;

        /// <inheritdoc />
        public override int GetCount()
        {
            // After AddViewModels this is fillInterval + 1, regardless of how many entries the
            // result had.
            return BarItems.Count;
        }

        /// <inheritdoc />
        protected override IList GetFilteredChartItems()
        {
            return BarItems;
        }

        /// <inheritdoc />
        protected override void AddViewModels()
        {
            BarItems.Clear();
            var serviceRequestResult = ServiceRequest.Result;
            // Null Options gives 0, so only the current period is shown.
            var fillInterval = Options?.CreateInventurMobileInterval ?? 0;
            // When the oldest periods have no entry, they take the result's total NumberOfItems as
            // their value.
            var previousItem = serviceRequestResult.NumberOfItems;

            // Counts down, so bars are added oldest first. Example: with fillInterval 2 and Month
            // steps, the bars are the first day of the month two months back, then one month back,
            // then the current month.
            for (var i = fillInterval; i >= 0; i--)
            {
                var dateTime = GetDate(i);
                // When several entries match the same period, the first one wins.
                var item = serviceRequestResult.DatetimeData.FirstOrDefault(EqualsDate(dateTime))
                           ?? new DatetimeData { Date = dateTime, NumberOfItems = previousItem };
                var datetimeDataViewModel = CreateViewModel<DatetimeDataViewModel>(item);
                BarItems.Add(datetimeDataViewModel);
                // Carries the count forward so a missing period repeats the bar before it.
                // Example: entries of 5 two months back and 8 this month, with none last month,
                // give bars 5, 5, 8.
                previousItem = datetimeDataViewModel.NumberOfItems;
            }
            UpdateTitle();
        }

        /// <inheritdoc />
        protected override int GetMax()
        {
            // Returns 0 for no bars, since Max would throw on an empty sequence.
            return BarItems.Any()
                ? BarItems.Max(i => i.NumberOfItems)
                : 0;
        }

        /// <inheritdoc />
        protected override void UpdateTitle()
        {
            // The maximum is the result's total, not the tallest bar. When there are no bars, the
            // minimum equals that total. Example: bars 5, 5, 8 with a total of 8 give min 5 and
            // max 8.
            var max = ServiceRequest.Result?.NumberOfItems ?? 0;
            var min = BarItems.Count == 0 ? max : BarItems.Min(item => item.NumberOfItems);

            Title = LocalizationProvider.Localize(TitleRessource, min, max);
        }

        /// <summary>
        /// Returns a predicate that matches a result entry to a period at the current Steps
        /// granularity. Week compares the year and the en-US week number. Hour compares only the
        /// day of the month and the hour. Any other step matches every entry, so the first entry
        /// fills every bar.
        /// </summary>
        private Func<DatetimeData, bool> EqualsDate(DateTime date)
        {
            switch (Steps)
            {
                case TimeInterval.Year:
                    return d => d.Date.Year == date.Year;
                case TimeInterval.Month:
                    return d => d.Date.Year == date.Year && d.Date.Month == date.Month;
                case TimeInterval.Week:
                    // A fixed culture keeps week numbering the same whatever the device's culture
                    // is, as long as both dates are compared with these rules.
                    var culture = new CultureInfo("en-US");
                    var calendar = culture.Calendar;
                    var weekRule = culture.DateTimeFormat.CalendarWeekRule;
                    var firstDay = culture.DateTimeFormat.FirstDayOfWeek;

                    return d => d.Date.Year == date.Year && calendar.GetWeekOfYear(d.Date, weekRule, firstDay) == calendar.GetWeekOfYear(date, weekRule, firstDay);
                case TimeInterval.Day:
                    return d => d.Date.Year == date.Year && d.Date.DayOfYear == date.DayOfYear;
                case TimeInterval.Hour:
                    return d => d.Date.Day == date.Day && d.Date.Hour == date.Hour;
                default:
                    return d => true;
            }
        }

        /// <summary>
        /// Returns the period start for the given number of steps back. Year and Month are set to
        /// the first day of their period. Week and Day subtract days from Today. Hour subtracts
        /// from Now, so it keeps the time of day.
        /// </summary>
        private DateTime GetDate(int interval)
        {
            var today = CurrentDateProvider.Today;
            switch (Steps)
            {
                case TimeInterval.Year:
                    today = today.AddYears(-interval);
                    return new DateTime(today.Year, 1, 1);
                case TimeInterval.Month:
                    today = today.AddMonths(-interval);
                    return new DateTime(today.Year, today.Month, 1);
                case TimeInterval.Week:
                    return today.AddDays(-7 * interval);
                case TimeInterval.Day:
                    return today.AddDays(-interval);
                case TimeInterval.Hour:
                    // Uses Now instead of Today, because Today has no hour part to compare against
                    // in EqualsDate.
                    return CurrentDateProvider.Now.AddHours(-interval);
                default:
                    return today;
            }
        }
    }
}
