namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    using Base.Formatter;
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using System;

    /// <summary>
    /// A formatter that converts a date time to a string
    /// </summary>
    public class DateTimeToHourFormatter
        : IDateTimeToStringFormatter
    {
        private readonly IDateTimeFormatter _dateTimeFormatter;

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeToHourFormatter"/> class.
        /// </summary>
        public DateTimeToHourFormatter(ILocalizationProvider localizationProvider, IDateTimeFormatter dateTimeFormatter)
        {
            _dateTimeFormatter = dateTimeFormatter ?? throw new ArgumentNullException(nameof(dateTimeFormatter));

            if (localizationProvider == null)
            {
                throw new ArgumentNullException(nameof(localizationProvider));
            }

            // Both patterns are localized because hour charts need the time of day, which a short
            // date leaves out.
            DateLabelFormat = localizationProvider.Localize("DateTimeFormatter_HourLabelFormat");
            DateTitleFormat = localizationProvider.Localize("DateTimeFormatter_HourTitleFormat");
        }

        /// <inheritdoc />
        public string DateLabelFormat { get; }

        /// <summary>
        /// Gets the date title format.
        /// </summary>
        private string DateTitleFormat { get; }

        /// <inheritdoc />
        public string FormatDateTitle(DateTime dateTime)
        {
            // Formats with the formatter's culture, so month and day names follow the app language
            // rather than the device's.
            return dateTime.ToString(DateTitleFormat, _dateTimeFormatter.CultureInfo);
        }
    }
}
