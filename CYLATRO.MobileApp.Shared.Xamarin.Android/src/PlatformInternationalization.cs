/*
 * Android side of culture handling. It reads the current culture and region from Java's default
 * Locale, and when a culture is set it updates that default and the resources of the current main
 * activity.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Properties;
using global::Android.Content.Res;
using Java.Util;
using System;
using System.Globalization;
using ILogger = CYLATRO.MobileApp.Shared.Core.Logging.ILogger;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public class PlatformInternationalization : PlatformInternationalizationBase
    {
        public PlatformInternationalization([NotNull]ILogger logger) : base(logger)
        {
        }

        public override CultureInfo GetPlatformCultureInfo()
        {
            // Java's locale string uses an underscore, e.g. "de_DE", and the base class turns it
            // into a CultureInfo.
            var jLang = Locale.Default.ToString();

            return GetCultureInfoFromPlatform(jLang);
        }

        public override RegionInfo GetPlatformRegionInfo()
        {
            var jLang = Locale.Default.Country;

            return GetRegionInfoFromPlatform(jLang);
        }

        public override void SetPlatformCultureInfo(CultureInfo ci)
        {
            base.SetPlatformCultureInfo(ci);
            
            try
            {
                Locale locale;

                try
                {
                    // Only the language changes and the device's country is kept; a French culture
                    // on a device set to Germany gives the locale fr_DE.
                    locale = new Locale(ci.TwoLetterISOLanguageName, Locale.Default.Country);
                }
                catch (Exception)
                {
                    // Falls back to a locale with the language alone.
                    locale = new Locale(ci.TwoLetterISOLanguageName);
                }
                
                Locale.Default = locale;
                
                var mainActivity = MainApplication.Instance.CurrentMainActivity;
                if (mainActivity != null)
                {
                    // Updates the running activity's resources so later resource lookups use the
                    // new locale; this is skipped when no activity is set.
                    if (mainActivity.Resources?.Configuration != null)
                    {
                        mainActivity.Resources.Configuration.Locale = locale;
                        mainActivity.Resources.UpdateConfiguration(mainActivity.Resources.Configuration, mainActivity.Resources.DisplayMetrics);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not thrown, and the culture already set by the base call
                // stays in place.
                Logger.Log(ex, $"{nameof(PlatformInternationalization)}.{nameof(SetPlatformCultureInfo)}");
            }
        }
    }
}
