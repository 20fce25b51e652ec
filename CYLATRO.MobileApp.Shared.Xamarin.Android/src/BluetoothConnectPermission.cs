/*
 * Xamarin.Essentials permission that requires BluetoothScan and BluetoothConnect, both marked as
 * runtime permissions.
 */
using System.Collections.Generic;
using Xamarin.Essentials;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public class BluetoothConnectPermission : Permissions.BasePlatformPermission
    {
        public virtual (string androidPermission, bool isRuntime)[] RequiredPermissions
        {
            get
            {
                // A new array is built on each read, so changing one result does not affect later
                // reads.
                var results = new List<(string androidPermission, bool isRuntime)>
                {
                    (global::Android.Manifest.Permission.BluetoothScan!, true),
                    (global::Android.Manifest.Permission.BluetoothConnect!, true)
                };

                return results.ToArray();
            }
        }
    }
}
