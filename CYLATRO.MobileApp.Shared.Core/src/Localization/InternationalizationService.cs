/*
 * Picks and applies the app's current culture from the cultures the localization provider reports
 * as supported. InitializeFromPlatform reads the platform culture and maps it to a supported one
 * by exact LCID, then by parent LCID, then the remembered platform match, then de-DE. It applies
 * the result and also stores the platform region. SetCurrentCultureInfo pushes a culture to the
 * platform, the shared wrapper and the text broadcast service, and then raises
 * CurrentCultureInfoChanged. The supported platform culture found during initialization is kept as
 * state and serves as a fallback for later lookups, so results differ before and after
 * InitializeFromPlatform.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Utils;

namespace CYLATRO.MobileApp.Shared.Core.Localization
{
    public class InternationalizationService : IInternationalizationService
    {
        private const string FallbackCultureInfoName = "de-DE";
        [NotNull] private readonly ITextBroadcastService _textBroadcastService;

        /// <summary>
        /// Supported culture matched from the platform in InitializeFromPlatform. It stays null
        /// before that call, or when even de-DE is unsupported.
        /// </summary>
        [CanBeNull] private CultureInfo _supportedPlatformCultureInfo;

        public InternationalizationService([NotNull] ILocalizationProvider localizationProvider,
                                           [NotNull] IPlatformInternationalization platformInternationalization,
                                           [NotNull] ICultureInfoWrapper cultureInfoWrapper,
                                           [NotNull] ITextBroadcastService textBroadcastService)
        {
            CodeGuard.ArgumentNotNull(textBroadcastService, nameof(textBroadcastService));
            CodeGuard.ArgumentNotNull(cultureInfoWrapper, nameof(cultureInfoWrapper));
            CodeGuard.ArgumentNotNull(platformInternationalization, nameof(platformInternationalization));
            CodeGuard.ArgumentNotNull(localizationProvider, nameof(localizationProvider));

            LocalizationProvider = localizationProvider;
            PlatformInternationalization = platformInternationalization;
            CultureInfoWrapper = cultureInfoWrapper;
            _textBroadcastService = textBroadcastService;
        }

        public event Action CurrentCultureInfoChanged;

        /// <summary>
        /// Read through the shared wrapper on each access, so a change made directly on the wrapper
        /// shows up here too.
        /// </summary>
        public CultureInfo CurrentCultureInfo => CultureInfoWrapper.CultureInfo;

        public RegionInfo CurrentRegionInfo => LocalizationProvider.CurrentRegion;

        public ILocalizationProvider LocalizationProvider { get; }
        public IPlatformInternationalization PlatformInternationalization { get; }
        public ICultureInfoWrapper CultureInfoWrapper { get; }

        public void InitializeFromPlatform()
        {
            var platformCi = PlatformInternationalization.GetPlatformCultureInfo();
            // On the first run the field is still null, so if the platform culture and its parent
            // are unsupported, the chain ends at de-DE.
            _supportedPlatformCultureInfo = GetSupportedCultureInfoForCultureInfo(platformCi);

            // Null only when nothing matched and de-DE is unsupported too; the current culture is
            // then left as it was.
            if (_supportedPlatformCultureInfo != null)
            {
                SetCurrentCultureInfo(_supportedPlatformCultureInfo);
            }

            // The region is stored even when no culture was applied, and it may be null.
            var regionInfo = PlatformInternationalization.GetPlatformRegionInfo();
            SetCurrentRegionInfo(regionInfo);
        }

        public void SetCultureInfoByName([CanBeNull] string cultureInfoName)
        {

            if (string.IsNullOrEmpty(cultureInfoName))
            {
                return;
            }
            
            // If the name is already current, the call returns early and no change event is
            // raised.
            if (CurrentCultureInfo?.Name == cultureInfoName)
            {
                return;
            }

            // An unknown or unsupported name is silently ignored here, unlike
            // GetSupportedCultureInfoByName, which falls back.
            var newCurrentCi = GetSupportedCultureInfos().FirstOrDefault(ci => ci.Name == cultureInfoName);
            if (newCurrentCi != null)
            {
                SetCurrentCultureInfo(newCurrentCi);
            }
        }

        /// <summary>
        ///     Gets the CultureInfo identical to the candidate or the parent neutral one.
        ///     Returns null, if none is found.
        /// </summary>
        /// <param name="candidate"></param>
        /// <returns></returns>
        [CanBeNull]
        public CultureInfo GetSupportedCultureInfoForCultureInfo([CanBeNull] CultureInfo candidate)
        {
            CultureInfo result = null;

            var supported = GetSupportedCultureInfos().ToArray();
            if (candidate != null)
            {
                // Matching is by LCID, not by name. For example, platform de-AT with only de
                // supported fails here and then matches de through its parent.
                result = supported.FirstOrDefault(ci => ci.LCID == candidate.LCID);
                // Neutral cultures skip the parent step because their parent is the invariant
                // culture.
                if (result == null && !candidate.IsNeutralCulture)
                {
                    result = supported.FirstOrDefault(ci => ci.LCID == candidate.Parent.LCID);
                }
            }

            if (result == null)
            {
                result = _supportedPlatformCultureInfo;
            }
            if (result == null)
            {
                result = GetFallbackCultureInfo();
            }

            return result;
        }


        [CanBeNull]
        public CultureInfo GetSupportedCultureInfoByName([CanBeNull] string cultureInfoName)
        {
            CultureInfo result = null;

            var supported = GetSupportedCultureInfos().ToArray();
            if (!string.IsNullOrEmpty(cultureInfoName))
            {
                result = supported.FirstOrDefault(ci => ci.Name == cultureInfoName);
            }

            if (result == null)
            {
                // Passing null skips all matching, so the result is the stored platform culture,
                // else de-DE, else null.
                result = GetSupportedCultureInfoForCultureInfo(null);
            }

            return result;
        }

        public IEnumerable<CultureInfo> GetSupportedCultureInfos() => LocalizationProvider.GetSupportedCultureInfos();

        public void SetCurrentCultureInfo(CultureInfo ci)
        {
            CodeGuard.ArgumentNotNull(ci, nameof(ci));

            // A read-only culture would throw if its calendar were changed, so only writable
            // instances are adjusted.
            if (!ci.IsReadOnly)
            {
                // Two-digit years are then parsed into the 100-year window ending 30 years after
                // the current year.
                ci.Calendar.TwoDigitYearMax = DateTime.Today.Year + 30;
            }

            // Order matters: the thread culture, the wrapper and the broadcast service are all
            // updated before the event, so handlers see the new culture everywhere.
            PlatformInternationalization.SetPlatformCultureInfo(ci);
            CultureInfoWrapper.CultureInfo = ci;

            _textBroadcastService.UpdateCultureInfo(ci);

            CurrentCultureInfoChanged?.Invoke();
        }


        public void SetCurrentRegionInfo(RegionInfo regionInfo)
        {
            LocalizationProvider.CurrentRegion = regionInfo;
        }
        
        [CanBeNull]
        private CultureInfo GetFallbackCultureInfo()
        {
            // Null when de-DE is not among the supported cultures.
            return GetSupportedCultureInfos().FirstOrDefault(ci => ci.Name == FallbackCultureInfoName);
        }
    }
}
