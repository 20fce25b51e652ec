/*
 * Detects and launches older installed versions of the app through a custom URL scheme built from
 * each version's major and minor numbers. GetInstalledAppsAsync probes every listed former version
 * with Launcher.CanOpenAsync and returns only those that can be opened, treating probe errors as
 * not installed. LaunchAppAsync opens the matching scheme URL with an optional path. It refuses
 * apps that carry a package name and reports launcher errors as false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using Xamarin.Essentials;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public class PackageManagePresenter : IPackageManagePresenter
    {
        /// <summary>
        /// A list of the former app versions
        /// </summary>
        /// <remarks>
        /// IMPORTANT: This scheme uses the custom scheme, which has been replaced by an app link.
        /// </remarks>
        private static readonly Version[] FormerVersions =
        {
            new Version(1, 5)
        };

        #region PlatformSpeciic Methods

        /// <summary>
        /// Only Major and Minor are used. Example: version 1.5 gives "cylatro-wms-mobile-1.5".
        /// </summary>
        private string GetSchemeForVersion(Version version) => $"cylatro-wms-mobile-{version.Major}.{version.Minor}";

        private string GetUrlForVersion(Version version, string path = null)
        {
            var scheme = GetSchemeForVersion(version);
            return string.IsNullOrEmpty(path) ? scheme + Uri.SchemeDelimiter : scheme + Uri.SchemeDelimiter + path;
        }

        #endregion

        #region IPackageManagerPresenter

        /// <inheritdoc />
        public virtual async Task<List<ApplicationInfo>> GetInstalledAppsAsync()
        {
            var result = new List<ApplicationInfo>();
            foreach (var formerVersion in FormerVersions)
            {
                var url = GetUrlForVersion(formerVersion);

                var isInstalled = false;
                try
                {
                    // Any exception from the probe leaves isInstalled false, so that version is
                    // left out of the result.
                    isInstalled = await Launcher.CanOpenAsync(url);
                }
                catch (Exception)
                {
                    //ignored
                }

                if (!isInstalled)
                {
                    continue;
                }

                // Only the version is filled in; PackageName stays unset, which LaunchAppAsync
                // requires.
                result.Add(new ApplicationInfo { Version = formerVersion });
            }

            return result;
        }

        /// <inheritdoc />
        public virtual async Task<bool> LaunchAppAsync(ApplicationInfo app, string path)
        {
            // Only scheme-based apps, recognised by an empty PackageName, can be launched here;
            // any other app returns false at once.
            if (!string.IsNullOrEmpty(app.PackageName))
            {
                return false;
            }

            var url = GetUrlForVersion(app.Version, path);

            try
            {
                // Launch failures are reported as false instead of propagating to the caller.
                await Launcher.OpenAsync(url);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
