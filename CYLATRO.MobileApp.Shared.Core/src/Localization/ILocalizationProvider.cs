using System.Collections.Generic;
using System.Globalization;
using CYLATRO.MobileApp.Shared.Core.Properties;

namespace CYLATRO.MobileApp.Shared.Core.Localization
{
    /// <summary>
    /// Looks up localized texts by key in the current culture.
    /// </summary>
    public interface ILocalizationProvider : ICultureInfoContainer
    {
        /// <summary>
        /// Gibt die aktuelle Standortinformation
        /// </summary>
        /// <remarks>Der Standort gibt Regionseinstellungen wie die Währung usw vor
        /// (d.h die Culture kann auf einer Deutschen Version laufen, wobei der aktuelle Standort aber die USA ist)</remarks>
        RegionInfo CurrentRegion { get; set; }

        /// <summary>
        /// args fill the placeholders of the localized text.
        /// </summary>
        string Localize(string key, params object[] args);

        /// <summary>
        /// Variant for keys of server texts.
        /// </summary>
        string LocalizeServer(string key, params object[] args);

        /// <summary>
        /// fallbackValue is used when the key has no translation.
        /// </summary>
        string LocalizeWithDefault(string key, string fallbackValue, params object[] args);

        string LocalizeServerWithDefault(string key, string fallbackValue, params object[] args);

        [NotNull]
        IEnumerable<CultureInfo> GetSupportedCultureInfos();
    }
}
