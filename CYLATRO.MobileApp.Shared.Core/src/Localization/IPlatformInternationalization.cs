/*
 * Reads the platform culture, which is marked never null, and the platform region, which may be
 * null. It also sets the platform culture.
 */
using System.Globalization;
using CYLATRO.MobileApp.Shared.Core.Properties;

namespace CYLATRO.MobileApp.Shared.Core.Localization
{
    public interface IPlatformInternationalization
    {
        [NotNull]
        CultureInfo GetPlatformCultureInfo();

        [CanBeNull]
        RegionInfo GetPlatformRegionInfo();

        void SetPlatformCultureInfo([NotNull] CultureInfo ci);
    }
}
