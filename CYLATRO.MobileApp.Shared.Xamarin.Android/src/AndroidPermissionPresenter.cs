/*
 * Asks for Android's Bluetooth connect permission only on API level 31 (S) and later. On older
 * versions there is no runtime Bluetooth connect permission to ask for, so the check reports false
 * and the request reports granted without prompting.
 */
using Android.OS;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public class AndroidPermissionPresenter : PermissionPresenter
    {
        public override async Task<bool> CheckBluetoothPermissionDeniedAsync()
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
            {
                // True when Android wants a rationale shown, which it does after the user has
                // turned the request down at least once.
                var bluetoothConnectPermissionDenied = Permissions.ShouldShowRationale<BluetoothConnectPermission>();
                return await Task.FromResult(bluetoothConnectPermissionDenied);
            }

            return await Task.FromResult(false);
        }

        public override async Task<bool> RequestBluetoothPermissionAsync()
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
            {
                var permissionStatus = await Permissions.RequestAsync<BluetoothConnectPermission>();
                var bluetoothConnectPermissionGranted = permissionStatus == PermissionStatus.Granted;
                return await Task.FromResult(bluetoothConnectPermissionGranted);
            }

            return await Task.FromResult(true);
        }
    }
}
