using System;

namespace CYLATRO.MobileApp.Shared.Core.Service
{
    /// <summary>
    /// Callbacks for a bonded Bluetooth device: errors, state changes and scanned input.
    /// </summary>
    public interface IBluetoothBoundedDeviceEventHandler
    {
        /// <summary>
        /// Behandelt eine Connect Ausnahme vom Gerät.
        /// </summary>
        void HandleConnectException(Exception exception, Model.BluetoothBoundedDevice device);

        /// <summary>
        /// Behandelt eine Disconnect Ausnahme vom Gerät.
        /// </summary>
        void HandleDisconnectException(Exception exception);

        /// <summary>
        /// Behandelt eine Ausnahme beim Lesen des Inputstreams.
        /// </summary>
        void HandleReadDataException(Exception exception);

        /// <summary>
        /// Reports the device's new connection state.
        /// </summary>
        void DeviceConnectionStateChanged(Model.BluetoothBoundedDevice device, Model.BluetoothBoundedDevice.DeviceConnectionState state);

        void DeviceDisconnectedByOperatingSystem(Model.BluetoothBoundedDevice device);

        /// <summary>
        /// Receives text read from the device.
        /// </summary>
        void HandleInput(string input);
    }
}
