namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    using Base.Formatter;
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using System;

    /// <summary>
    /// A service that converts a datetime to a string
    /// </summary>
    public class DateTimeToMonthFormatter
        : IDateTimeToStringFormatter
    {
        private readonly IDateTimeFormatter _dateTimeFormatter;


        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeToMonthFormatter"/> class.
        /// </summary>
        public DateTimeToMonthFormatter(IDateTimeFormatter dateTimeFormatter)
        {
            _dateTimeFormatter = dateTimeFormatter ?? throw new ArgumentNullException(nameof(dateTimeFormatter));

            // Fixed, unlocalized pattern; for example, March 2024 is labelled "Mar 24".
            DateLabelFormat = "MMM yy";
        }

        /// <inheritdoc />
        public string DateLabelFormat { get; }

        /// <inheritdoc />
        public string FormatDateTitle(DateTime dateTime)
        {
            return _dateTimeFormatter.ToShortDate(dateTime);
        }
    }
}
