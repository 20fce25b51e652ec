/*
 * Lists installed applications and launches a given one with a path, returning a bool result.
 */
using CYLATRO.WMS.MobileApp.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IPackageManagePresenter
    {
        Task<List<ApplicationInfo>> GetInstalledAppsAsync();

        Task<bool> LaunchAppAsync(ApplicationInfo app, string path);
    }
}
