namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    using Base.Formatter;
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using System;

    /// <summary>
    /// A formatter that converts a date to a string
    /// </summary>
    public class DateTimeToDateFormatter
        : IDateTimeToStringFormatter
    {
        private readonly IDateTimeFormatter _dateTimeFormatter;

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeToDateFormatter"/> class.
        /// </summary>
        public DateTimeToDateFormatter(ILocalizationProvider localizationProvider, IDateTimeFormatter dateTimeFormatter)
        {
            _dateTimeFormatter = dateTimeFormatter ?? throw new ArgumentNullException(nameof(dateTimeFormatter));

            if (localizationProvider == null)
            {
                throw new ArgumentNullException(nameof(localizationProvider));
            }

            // Chart axis labels use a localized pattern. Titles are built from the platform
            // short-date format instead.
            DateLabelFormat = localizationProvider.Localize("DateTimeFormatter_DateLabelFormat");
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
