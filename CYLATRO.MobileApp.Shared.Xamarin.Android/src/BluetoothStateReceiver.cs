/*
 * Broadcast receiver that turns three Bluetooth broadcasts into four .NET events: adapter state
 * change, bond completed, bond removed and ACL disconnect. For bond and disconnect broadcasts, the
 * device is taken from the intent extras and passed to the event. Intents with any other action
 * are ignored.
 */
using System;
using Android.Bluetooth;
using Android.Content;
using CYLATRO.MobileApp.Shared.Xamarin.Android.Extensions;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public class BluetoothStateReceiver : BroadcastReceiver
    {
        public event Action OnActionStateChanged;
        public event Action<BluetoothDevice> OnDeviceBounded;
        public event Action<BluetoothDevice> OnDeviceUnbounded;
        public event Action<BluetoothDevice> OnDisconnected;

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent == null)
            {
                return;
            }

            if (intent.Action == BluetoothAdapter.ActionStateChanged)
            {
                // Raised with no arguments, so handlers read the adapter state themselves.
                OnActionStateChanged?.Invoke();
                return;
            }

            if (intent.Action == BluetoothDevice.ActionBondStateChanged)
            {
                var extras = intent.Extras;
                // A bond broadcast without extras raises nothing.
                if (extras is not null)
                {
                    var mBondState = extras.GetInt(BluetoothDevice.ExtraBondState);
                    // Bonding is an intermediate step and is ignored; only the final Bonded or
                    // None state raises an event, and any other value raises nothing.
                    if (mBondState == (int)Bond.Bonding)
                    {
                        return;
                    }

                    var mDevice = intent.GetParcelableExtraCompat<BluetoothDevice>(BluetoothDevice.ExtraDevice);
                    if (mBondState == (int)Bond.Bonded)
                    {
                        OnDeviceBounded?.Invoke(mDevice);
                        return;
                    }

                    if (mBondState == (int)Bond.None)
                    {
                        OnDeviceUnbounded?.Invoke(mDevice);
                        return;
                    }
                }
            }
            else if (intent.Action == BluetoothDevice.ActionAclDisconnected)
            {
                // The disconnected device is passed on as is; handlers decide whether it matters.
                var mDevice = intent.GetParcelableExtraCompat<BluetoothDevice>(BluetoothDevice.ExtraDevice);
                OnDisconnected?.Invoke(mDevice);
            }
        }
    }
}
