/*
 * Base for platform adapters. Subclasses supply the platform culture and region, and can use the
 * protected helpers to turn raw platform locale and country strings into .NET objects.
 * GetCultureInfoFromPlatform maps the string, tries to build it, then tries a language-level
 * fallback, and finally uses de-DE. SetPlatformCultureInfo applies a culture to the calling
 * thread's culture and UI culture. Each step is logged.
 */
using System;
using System.Globalization;
using System.Threading;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Utils;

namespace CYLATRO.MobileApp.Shared.Core.Localization
{
    public abstract class PlatformInternationalizationBase : IPlatformInternationalization
    {
        private const string FallbackLanguage = "de-DE";

        protected PlatformInternationalizationBase([NotNull] ILogger logger)
        {
            CodeGuard.ArgumentNotNull(logger, nameof(logger));

            Logger = logger;
        }

        [NotNull]
        protected ILogger Logger { get; }

        public abstract CultureInfo GetPlatformCultureInfo();

        public abstract RegionInfo GetPlatformRegionInfo();

        [NotNull]
        private string PlatformToDotnetLanguage([CanBeNull] string platformLanguage)
        {
            Logger.Log("Platform Language:" + platformLanguage);

            // A null input stays null here and is replaced by de-DE further down.
            var dotnetLanguage = platformLanguage?.Replace("_", "-");

            // specific cases
            switch (platformLanguage)
            {
                case "ms-BN":
                case "ms-MY":
                case "ms-SG":
                    dotnetLanguage = "ms"; // Malaysian culture or general Malay as fallback
                    break;
                case "in-ID":
                    dotnetLanguage = "id-ID"; // "in" was fallback, but .NET has "id" already
                    break;
                case "gsw-CH":
                    dotnetLanguage = "de-CH"; // gsw-CH = Swiss German dialect(s) - with de-CH as fallback
                    break;
            }

            // Only null input reaches the fallback. An empty string passes through, and new
            // CultureInfo("") yields the invariant culture.
            if (dotnetLanguage == null)
            {
                dotnetLanguage = FallbackLanguage;
            }

            Logger.Log(".NET Language/Locale:" + dotnetLanguage);
            return dotnetLanguage;
        }

        [NotNull]
        private string ToDotnetFallbackLanguage([NotNull] PlatformCulture platCulture)
        {
            CodeGuard.ArgumentNotNull(platCulture, nameof(platCulture));

            Logger.Log(".NET Fallback Language:" + platCulture.LanguageCode);
            var dotnetFallback = platCulture.LanguageCode;

            // Portuguese falls back to "pt-PT" and "gsw" to "de-CH". Any other language uses its
            // bare code, so a failing "en-XX" retries as "en".
            switch (platCulture.LanguageCode)
            {
                case "pt":
                    dotnetFallback = "pt-PT";
                    break;
                case "gsw":
                    dotnetFallback = "de-CH"; // use Swiss German for the dialect
                    break;
            }

            if (dotnetFallback == null)
            {
                dotnetFallback = FallbackLanguage;
            }

            Logger.Log(".NET Fallback Language/Locale:" + dotnetFallback + " (application-specific)");
            return dotnetFallback;
        }

        [NotNull]
        protected CultureInfo GetCultureInfoFromPlatform([CanBeNull] string platformLocale)
        {
            var dotnetLocale = PlatformToDotnetLanguage(platformLocale);
            try
            {
                return new CultureInfo(dotnetLocale);
            }
            catch (CultureNotFoundException e)
            {
                try
                {
                    // The fallback is derived from the mapped locale, not the raw platform string.
                    // Only CultureNotFoundException triggers this path.
                    var dotnetFallback = ToDotnetFallbackLanguage(new PlatformCulture(dotnetLocale));
                    Logger.Log(dotnetLocale + " failed, trying " + dotnetFallback + " (" + e.Message + ")");
                    return new CultureInfo(dotnetFallback);
                }
                catch (CultureNotFoundException e2)
                {
                    Logger.Log(dotnetLocale + " couldn't be set, using 'de-DE' (" + e2.Message + ")");
                    // Last resort when both the mapped locale and the language fallback cannot be
                    // constructed.
                    return new CultureInfo(FallbackLanguage);
                }
            }
        }

        [CanBeNull]
        protected RegionInfo GetRegionInfoFromPlatform([CanBeNull] string country)
        {
            // Stays null for a null or empty country, and also when RegionInfo rejects the value.
            // Every such exception is logged and swallowed.
            RegionInfo regionInfo = null;
            try
            {
                if (!string.IsNullOrEmpty(country))
                {
                    regionInfo = new RegionInfo(country);
                }
            }
            catch (Exception e)
            {
                Logger.Log(e, "GetPlatformRegionInfo: Country " + country + " couldn't be set");
            }

            return regionInfo;
        }

        public virtual void SetPlatformCultureInfo(CultureInfo ci)
        {
            CodeGuard.ArgumentNotNull(ci, nameof(ci));

            // Affects only the thread making this call.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            Logger.Log("CurrentCulture set: " + ci.Name);
        }
    }
}
