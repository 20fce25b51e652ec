/*
 * Extends the shared app list with other installed Android packages whose name starts with a fixed
 * prefix, keeping one entry per major.minor version. It launches an app through its launch intent
 * when the shared launch does not succeed.
 */
using Android.Content.PM;
using CYLATRO.MobileApp.Shared.Xamarin.Android.Extensions;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Xamarin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class PackageManagePresenter : CYLATRO.WMS.MobileApp.Xamarin.PackageManagePresenter
    {
        public override async Task<List<CYLATRO.WMS.MobileApp.Model.ApplicationInfo>> GetInstalledAppsAsync()
        {
            var installedApps = await base.GetInstalledAppsAsync();
            var packageManager = Application.Context.PackageManager;
            foreach (var packageInfo in packageManager.GetInstalledApplicationsCompat())
            {
                if (packageInfo.PackageName != null && packageInfo.PackageName != Application.Context.PackageName && packageInfo.PackageName.StartsWith("com.gallevel.wms.mobileapp"))
                {
                    // A package without a version name is skipped; a name that Version cannot
                    // parse, such as "1.6-beta", makes the constructor below throw out of the
                    // method.
                    var versionName = packageManager.GetPackageInfoCompat(packageInfo.PackageName).VersionName;
                    if (versionName == null)
                    {
                        continue;
                    }

                    var version = new Version(versionName);
                    // Only major and minor are compared: with 1.6.0 already listed, 1.6.3 is
                    // skipped and 1.7.0 is added. Because added entries join the list, the first
                    // package found for each major.minor wins.
                    if (!installedApps.Any(existing => existing.Version.Major == version.Major && existing.Version.Minor == version.Minor))
                    {
                        installedApps.Add(new CYLATRO.WMS.MobileApp.Model.ApplicationInfo
                        {
                            PackageName = packageInfo.PackageName,
                            Version = version
                        });
                    }
                }
            }

            return installedApps;
        }

        public override async Task<bool> LaunchAppAsync(CYLATRO.WMS.MobileApp.Model.ApplicationInfo app, string path)
        {
            if (await base.LaunchAppAsync(app, path))
            {
                return true;
            }

            // Fallback when the base launch returns false: the package's launch intent is started,
            // and false is returned if there is no intent or no activity handles it.
            var launchIntent = Application.Context.PackageManager?.GetLaunchIntentForPackage(app.PackageName);
            if (launchIntent != null)
            {
                try
                {
                    Application.Context.StartActivity(launchIntent);
                    return true;
                }
                catch (ActivityNotFoundException)
                {
                    return false;
                }
            }

            return false;
        }
    }
}
