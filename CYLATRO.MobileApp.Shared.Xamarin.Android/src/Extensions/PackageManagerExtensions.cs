/*
 * Gives callers one call per PackageManager lookup on every API level: API 33 and above use the
 * flags-object overloads, and older levels use the int-flag ones.
 */
using Android.Content.PM;
using Android.OS;
using System.Collections.Generic;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Extensions;

public static class PackageManagerExtensions
{
    public static PackageInfo? GetPackageInfoCompat(this PackageManager packageManager, string packageName)
    {
        if ((int)global::Android.OS.Build.VERSION.SdkInt >= 33)
        {
            return packageManager.GetPackageInfo(packageName, PackageManager.PackageInfoFlags.Of(0L));

        }
        else
        {
            return packageManager.GetPackageInfo(packageName, 0);
        }
    }

    public static IList<global::Android.Content.PM.ApplicationInfo> GetInstalledApplicationsCompat(this PackageManager packageManager)
    {
        if ((int)Build.VERSION.SdkInt >= 33)
        {
            return packageManager.GetInstalledApplications(PackageManager.ApplicationInfoFlags.Of(0L));

        }
        else
        {
            // Below API 33 the MetaData flag is requested, while the API 33 path passes zero
            // flags, so whether each ApplicationInfo carries metadata depends on the device's API
            // level.
            return packageManager.GetInstalledApplications(PackageInfoFlags.MetaData);
        }
    }
}
