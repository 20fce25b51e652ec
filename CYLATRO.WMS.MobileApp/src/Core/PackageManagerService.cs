/*
 * Filters and launches installed apps through the presenter. Listing removes any app with exactly
 * this app's technical version, applies the caller's filter, and forwards launches unchanged.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Core
{
    public partial class PackageManagerService : IPackageManagerService
    {
        private readonly IPackageManagePresenter _packageManagePresenter;
        private readonly IApplicationInfo _applicationInfo;

        public PackageManagerService(IPackageManagePresenter packageManagePresenter,
            IApplicationInfo applicationInfo)
        {
            _packageManagePresenter = packageManagePresenter ?? throw new ArgumentNullException(nameof(packageManagePresenter));
            _applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
        }

        public async Task<List<ApplicationInfo>> GetInstalledAppsAsync(Func<ApplicationInfo, bool> func)
        {
            // new Version throws on a null or malformed string, so a bad technical version fails
            // the call before any apps are fetched.
            var currendVersion = new Version(_applicationInfo.GetTechnicalVersion());

            var result = await _packageManagePresenter.GetInstalledAppsAsync();
            return result?.Where(a => a.Version != currendVersion).Where(func).ToList();
        }
        public async Task<bool> LaunchAppAsync(ApplicationInfo app, string path)
        {
            return await _packageManagePresenter.LaunchAppAsync(app, path);
        }
    }
}
