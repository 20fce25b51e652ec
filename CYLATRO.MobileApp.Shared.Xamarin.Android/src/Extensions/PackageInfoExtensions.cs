/*
 * Returns an installed package's version code as a string, reading LongVersionCode on API 28 and
 * above and the int VersionCode below it.
 */
using Android.Content.PM;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Extensions;

public static class PackageInfoExtensions
{
    public static string GetLongVersionCodeString(this PackageInfo packageInfo)
    {
        if ((int)global::Android.OS.Build.VERSION.SdkInt >= 28)
        {
            return $"{packageInfo.LongVersionCode}";
        }
        else
        {
            return $"{packageInfo.VersionCode}";
        }
    }
}
