/*
 * Checks whether camera and Bluetooth permissions are denied and requests each of them, every call
 * returning a bool.
 */
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IPermissionPresenter
    {
        Task<bool> CheckCameraPermissionDeniedAsync();

        Task<bool> RequestCameraPermissionAsync();

        Task<bool> CheckBluetoothPermissionDeniedAsync();

        Task<bool> RequestBluetoothPermissionAsync();
    }
}
