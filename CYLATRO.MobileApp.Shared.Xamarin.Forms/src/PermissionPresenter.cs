using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using Xamarin.Essentials;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Camera permission through Xamarin.Essentials. Bluetooth needs no runtime permission here;
    /// a platform overrides the Bluetooth members where it does.
    /// </summary>
    public class PermissionPresenter : IPermissionPresenter
    {
        public virtual async Task<bool> CheckCameraPermissionDeniedAsync()
        {
            return await Permissions.CheckStatusAsync<Permissions.Camera>() == PermissionStatus.Denied;
        }

        public virtual async Task<bool> RequestCameraPermissionAsync()
        {
            return await Permissions.RequestAsync<Permissions.Camera>() == PermissionStatus.Granted;
        }

        public virtual Task<bool> CheckBluetoothPermissionDeniedAsync()
        {
            return Task.FromResult(false);
        }

        public virtual Task<bool> RequestBluetoothPermissionAsync()
        {
            return Task.FromResult(true);
        }
    }
}
