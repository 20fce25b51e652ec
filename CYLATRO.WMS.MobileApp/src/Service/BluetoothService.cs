/*
 * Extends the shared Bluetooth service with automatic connection driven by a user setting.
 * Operating-system disconnects, newly added bonded devices and device-list state changes are each
 * followed by AutoConnect, which picks at most one disconnected device and starts connecting it; a
 * failed connect instead schedules AutoReconnectAsync for that same device. Each device that
 * reaches Connected has its description saved in the settings, so later auto-connects prefer it.
 * The settings' PropertyChanged is subscribed in the constructor and unsubscribed in Dispose, so
 * switching the setting connects or disconnects at once.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.Domain;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service
{
    public class BluetoothService : CYLATRO.MobileApp.Shared.Core.Service.BluetoothService
    {
        private readonly ISettingsData _settingsData;

        private readonly ITextBroadcastService _textBroadcastService;

        public BluetoothService(
            ITextBroadcastService textBroadcastService,
            ILocalizationProvider localizationProvider,
            ILogger logger,
            IApplicationInfo applicationInfo,
            ISettingsData settingsData)
            : base(textBroadcastService, localizationProvider, logger, applicationInfo)
        {
            // Kept alongside the base class's copy because AutoConnect broadcasts its own info
            // message through it.
            _textBroadcastService = textBroadcastService;
            _settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            // Paired with the unsubscribe in Dispose; without it the settings object would keep
            // calling into a disposed service.
            _settingsData.PropertyChanged += SettingsData_PropertyChanged;
        }

        public override void HandleConnectException(Exception exception, BluetoothBoundedDevice device)
        {
            base.HandleConnectException(exception, device);
            // The reconnect is started without awaiting, so this override returns right after the
            // base handling.
            CYLATRO.MobileApp.Shared.Core.Utils.TaskExtensions.FireAndForget(AutoReconnectAsync(device));
        }

        public override void DeviceConnectionStateChanged(BluetoothBoundedDevice device, BluetoothBoundedDevice.DeviceConnectionState state)
        {
            if (state == BluetoothBoundedDevice.DeviceConnectionState.Connected)
            {
                // Saved here so AutoConnect can later prefer this exact device over others in the
                // list.
                _settingsData.LatestBluetoothDevice = device.DeviceDescription;
            }
            base.DeviceConnectionStateChanged(device, state);
        }

        public override void DeviceDisconnectedByOperatingSystem(BluetoothBoundedDevice device)
        {
            base.DeviceDisconnectedByOperatingSystem(device);
            AutoConnect();
        }

        public override void BoundedDeviceAdded(BluetoothBoundedDevice device)
        {
            base.BoundedDeviceAdded(device);
            AutoConnect();
        }

        protected override void BoundedDeviceListStateChanged()
        {
            base.BoundedDeviceListStateChanged();
            AutoConnect();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _settingsData.PropertyChanged -= SettingsData_PropertyChanged;
        }

        /// <summary>
        /// Each guard ends without connecting: when the setting is off, the list is not Loaded, a
        /// device is already connected, or no device is disconnected.
        /// </summary>
        private void AutoConnect()
        {
            if (!_settingsData.BluetoothAutoConnectionEnabled)
            {
                return;
            }
            if (BoundedDeviceListState != ServiceBoundedDeviceListState.Loaded)
            {
                return;
            }
            if (IsThereAConnectedDevice())
            {
                return;
            }
            // The count serves twice: zero ends the method, and exactly one allows the
            // single-device fallback below.
            int devices = BoundedDeviceList.Count(d => d.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Disconnected);
            if (devices < 1)
            {
                return;
            }
            BluetoothBoundedDevice? device = null;
            if (_settingsData.LatestBluetoothDevice != null)
            {
                // The remembered device is only chosen if it is currently disconnected and its
                // description equals the saved one.
                device = BoundedDeviceList.FirstOrDefault(d => d.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Disconnected && d.DeviceDescription.Equals(_settingsData.LatestBluetoothDevice));
            }
            if (device == null)
            {
                // Example: with no remembered match and three disconnected devices, nothing
                // connects and the info message is broadcast; with one, that device is connected.
                if (devices == 1)
                {
                    device = BoundedDeviceList.FirstOrDefault(d => d.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Disconnected);
                }
                else
                {
                    _textBroadcastService.Broadcast(TextBroadcastType.Info, "Bluetooth_Multiple_Bounded_Devices");
                }
            }
            if (device != null)
            {
                device.ConnectAsync().FireAndForget();
            }
        }

        private async Task AutoReconnectAsync(BluetoothBoundedDevice device)
        {
            // Checked before the 5000 ms wait so no delay is spent when the setting is off or
            // another device is already connected.
            if (_settingsData.BluetoothAutoConnectionEnabled && !IsThereAConnectedDevice())
            {
                await Task.Delay(5000);
                // The device is looked up again by description in the current list and must still
                // be disconnected, since the list may have changed during the wait.
                BluetoothBoundedDevice? device2 = BoundedDeviceList.FirstOrDefault(d => d.DeviceDescription.Equals(device.DeviceDescription) && d.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Disconnected);
                // Both conditions are rechecked because the setting or another connection may have
                // changed during the delay.
                if (_settingsData.BluetoothAutoConnectionEnabled && !IsThereAConnectedDevice() && device2 != null)
                {
                    await ConnectToDeviceAsync(device2).ConfigureAwait(continueOnCapturedContext: false);
                }
            }
        }

        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Compared by a string literal, so renaming the settings property would silently stop
            // this reaction.
            if (e.PropertyName == "BluetoothAutoConnectionEnabled")
            {
                BluetoothAutoConnectionChanged();
            }
        }

        private void BluetoothAutoConnectionChanged()
        {
            if (_settingsData.BluetoothAutoConnectionEnabled)
            {
                AutoConnect();
            }
            else
            {
                // Switching the setting off disconnects devices that are already connected, not
                // just future auto-connects.
                DisconnectConnectedDevices();
            }
        }
    }
}
