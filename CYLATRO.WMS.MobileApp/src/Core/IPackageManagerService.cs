/*
 * Service contract for installed apps, where listing takes a caller-supplied filter predicate and
 * launching takes an application plus a path.
 */
using CYLATRO.WMS.MobileApp.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IPackageManagerService
    {
        Task<List<ApplicationInfo>> GetInstalledAppsAsync(Func<ApplicationInfo, bool> func);

        Task<bool> LaunchAppAsync(ApplicationInfo app, string path);
    }
}
