/*
 * Normalizes a platform culture string by turning underscores into dashes, then splits it into a
 * language code and a locale code. For example, "pt_BR" becomes "pt-BR", with LanguageCode "pt"
 * and LocaleCode "BR". Null or empty input throws ArgumentNullException.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core.Localization
{
    public class PlatformCulture
    {
        public PlatformCulture(string platformCultureString)
        {
            if (string.IsNullOrEmpty(platformCultureString))
            {
                throw new ArgumentNullException(nameof(platformCultureString));
            }

            PlatformString = platformCultureString.Replace("_", "-"); // .NET expects dashes
            // Only a dash after the first character counts. "zh-Hant-TW" yields LocaleCode "Hant"
            // and drops the rest, while "-x" is treated as having no locale.
            if (PlatformString.IndexOf("-", StringComparison.Ordinal) > 0)
            {
                var parts = PlatformString.Split('-');
                LanguageCode = parts[0];
                LocaleCode = parts[1];
            }
            else
            {
                // no locale specified; this can cause a problem when creating a CultureInfo
                // using something like "en" rather than "en-US"
                LanguageCode = PlatformString;
                LocaleCode = string.Empty;
            }
        }

        public string PlatformString { get; }

        public string LanguageCode { get; }

        public string LocaleCode { get; }

        public override string ToString()
        {
            return PlatformString;
        }
    }
}
