using System.Globalization;

namespace CYLATRO.MobileApp.Shared.Core.Localization
{
    /// <summary>
    /// Culture used to format data.
    /// </summary>
    public interface ICultureInfoContainer
    {
        /// <summary>
        /// Gibt die Kultureinstellungen an zum formatieren von Daten.
        /// </summary>
        CultureInfo CultureInfo { get; }
    }
}
