/*
 * Holds a replaceable CultureInfo. The constructor rejects null, but the public setter does not
 * check its value.
 */
using System.Globalization;

namespace CYLATRO.MobileApp.Shared.Core.Localization;

/// <inheritdoc />
public class CultureInfoWrapper : ICultureInfoWrapper
{
    /// <inheritdoc />
    public CultureInfoWrapper(CultureInfo locale) => CultureInfo = locale ?? throw new ArgumentNullException(nameof(locale));

    /// <inheritdoc />
    public CultureInfo CultureInfo { get; set; }

    /// <summary>
    /// Each read builds a new wrapper around the thread's current culture at that moment.
    /// </summary>
    public static CultureInfoWrapper CurrentCulture => new(CultureInfo.CurrentCulture);
}
