/*
 * Parses user-typed dates against variants of the culture's short date pattern. The variants
 * differ in separator and in year width, and the method returns null when no variant matches.
 */
using System.Globalization;

namespace CYLATRO.MobileApp.Shared.Core.Localization;

/// <inheritdoc cref="IDateTimeParser" />
public class DateTimeParser : IDateTimeParser, ICultureInfoContainer
{
    private readonly ICultureInfoWrapper _cultureInfoWrapper;

    /// <inheritdoc />
    public DateTimeParser(ICultureInfoWrapper cultureInfoWrapper) => _cultureInfoWrapper = cultureInfoWrapper ?? throw new ArgumentNullException(nameof(cultureInfoWrapper));

    /// <inheritdoc />
    public CultureInfo CultureInfo => _cultureInfoWrapper.CultureInfo;

    /// <inheritdoc />
    public DateTime? ParseDateString(string input)
    {
        var separator = CultureInfo.DateTimeFormat.DateSeparator;
        // A pattern without "yyyy" is left unchanged, so the two-digit variants then only repeat
        // the four-digit ones.
        var shortDatePatternWith2DigitYear = CultureInfo.DateTimeFormat.ShortDatePattern.Replace("yyyy", "yy");

        // For a pattern dd.MM.yyyy with separator ".", this list holds ddMMyyyy, dd.MM.yyyy,
        // dd/MM/yyyy and dd,MM,yyyy, then the same four with yy.
        var formats = new[]
        {
            CultureInfo.DateTimeFormat.ShortDatePattern.Replace(separator, string.Empty),
            CultureInfo.DateTimeFormat.ShortDatePattern.Replace(separator, "."),
            CultureInfo.DateTimeFormat.ShortDatePattern.Replace(separator, "/"),
            CultureInfo.DateTimeFormat.ShortDatePattern.Replace(separator, ","),
            shortDatePatternWith2DigitYear.Replace(separator, string.Empty),
            shortDatePatternWith2DigitYear.Replace(separator, "."),
            shortDatePatternWith2DigitYear.Replace(separator, "/"),
            shortDatePatternWith2DigitYear.Replace(separator, ",")
        };

        DateTime? result = null;

        // A null input or one that matches no format makes TryParseExact return false, which
        // leaves result null. AllowWhiteSpaces lets surrounding and inner spaces pass.
        if (DateTime.TryParseExact(input, formats, CultureInfo, DateTimeStyles.AllowWhiteSpaces, out var date))
        {
            result = date;
        }

        return result;
    }
}
