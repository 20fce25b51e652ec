using System;
using System.Collections.Generic;
using System.Globalization;
using CYLATRO.MobileApp.Shared.Core.Properties;

namespace CYLATRO.MobileApp.Shared.Core.Localization
{
    /// <summary>
    /// Manages the current culture and region and keeps them in step with the platform.
    /// </summary>
    public interface IInternationalizationService
    {
        /// <summary>
        /// Raised after the current culture changes.
        /// </summary>
        event Action CurrentCultureInfoChanged;

        [NotNull]
        ICultureInfoWrapper CultureInfoWrapper { get; }

        [CanBeNull]
        CultureInfo CurrentCultureInfo { get; }

        [CanBeNull]
        RegionInfo CurrentRegionInfo { get; }

        [NotNull]
        ILocalizationProvider LocalizationProvider { get; }

        [NotNull]
        IPlatformInternationalization PlatformInternationalization { get; }

        /// <summary>
        /// Takes culture and region from the device settings.
        /// </summary>
        void InitializeFromPlatform();

        [NotNull]
        IEnumerable<CultureInfo> GetSupportedCultureInfos();

        /// <summary>
        /// Returns a supported culture matching the candidate, or null if none fits.
        /// </summary>
        [CanBeNull]
        CultureInfo GetSupportedCultureInfoForCultureInfo([CanBeNull] CultureInfo candidate);

        /// <summary>
        /// Holt anhand des CultureInfo-Name String eine Seite, die unterstützt wird oder null, wenn keine entsprechende gefunden wurde
        /// </summary>
        /// <param name="cultureInfoName">Der LCID-String</param>
        /// <returns>Die Standortinformation oder null</returns>
        [CanBeNull]
        CultureInfo GetSupportedCultureInfoByName([CanBeNull] string cultureInfoName);

        /// <summary>
        /// ci must not be null.
        /// </summary>
        void SetCurrentCultureInfo([NotNull] CultureInfo ci);

        /// <summary>
        /// Setzt anhand des CultureInfo-Name String eine Kulturseite, die unterstützt wird oder null, wenn keine entsprechende gefunden wurde
        /// </summary>
        /// <param name="cultureInfoName">Der LCID-String</param>
        void SetCultureInfoByName([CanBeNull] string cultureInfoName);

        /// <summary>
        /// Null is allowed for regionInfo.
        /// </summary>
        void SetCurrentRegionInfo([CanBeNull] RegionInfo regionInfo);
    }
}
