namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    using Base.Formatter;
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using System;

    /// <summary>
    /// A service that converts a datetime to a year string
    /// </summary>
    public class DateTimeToYearFormatter
        : IDateTimeToStringFormatter
    {
        private readonly IDateTimeFormatter _dateTimeFormatter;

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeToYearFormatter"/> class.
        /// </summary>
        public DateTimeToYearFormatter(IDateTimeFormatter dateTimeFormatter)
        {
            _dateTimeFormatter = dateTimeFormatter ?? throw new ArgumentNullException(nameof(dateTimeFormatter));

            // Two-digit year label; for example, 2024 is labelled "24". The title still shows the
            // full short date.
            DateLabelFormat = "yy";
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
