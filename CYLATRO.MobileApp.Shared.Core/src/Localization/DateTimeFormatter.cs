/*
 * Formats DateTime values using the culture of an injected wrapper. DateTime.MinValue is treated
 * as "no value" and gives null.
 */
using System.Globalization;

namespace CYLATRO.MobileApp.Shared.Core.Localization;

/// <inheritdoc cref="IDateTimeFormatter" />
public class DateTimeFormatter : IDateTimeFormatter, ICultureInfoContainer
{
    /// <summary>
    /// The culture is read through this wrapper on every call, so if the wrapper's CultureInfo is
    /// swapped later, later output follows it.
    /// </summary>
    private readonly ICultureInfoWrapper _cultureInfoWrapper;

    /// <inheritdoc />
    public DateTimeFormatter(ICultureInfoWrapper cultureInfoWrapper) => _cultureInfoWrapper = cultureInfoWrapper ?? throw new ArgumentNullException(nameof(cultureInfoWrapper));

    /// <inheritdoc />
    public CultureInfo CultureInfo => _cultureInfoWrapper.CultureInfo;

    /// <inheritdoc />
    public string? ToShortDate(DateTime dateTime) => dateTime == DateTime.MinValue ? null : dateTime.ToString(CultureInfo.DateTimeFormat.ShortDatePattern, CultureInfo);

    /// <inheritdoc />
    public string? ToShortTime(DateTime dateTime) => dateTime == DateTime.MinValue ? null : dateTime.ToString(CultureInfo.DateTimeFormat.ShortTimePattern, CultureInfo);

    /// <inheritdoc />
    public string? ToShortDateTime(DateTime dateTime) => dateTime == DateTime.MinValue ? null : ToShortDate(dateTime) + " | " + ToShortTime(dateTime);
}
