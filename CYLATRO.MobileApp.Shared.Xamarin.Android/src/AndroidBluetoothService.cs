/*
 * Keeps the shared Bluetooth service in step with the Android adapter by setting whether Bluetooth
 * is usable, filling the bonded device list and reacting to broadcasts. Start reads the current
 * state once and then registers one BluetoothStateReceiver for adapter state, bond state and ACL
 * disconnect broadcasts. Adapter changes rebuild the whole list, bond changes add or remove a
 * single device, and a disconnect broadcast goes to the matching connected device. The
 * availability state must be set before the list is rebuilt, because the list is loaded only when
 * that state is Enabled.
 */
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Xamarin.Android.Extensions;
using System;
using System.Linq;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    /// <summary>
    /// Android Bluetooth implementation
    /// </summary>
    public class AndroidBluetoothService : IBluetoothControllerService
    {
        private readonly Context _context;
        private readonly IBluetoothService _bluetoothService;
        /// <summary>
        /// Null when the device has no Bluetooth adapter, in which case UpdateAvailability reports
        /// NotAvailable.
        /// </summary>
        private readonly BluetoothAdapter _bluetoothAdapter;
        private readonly BluetoothStateReceiver _broadcastReceiver;
        private readonly ILogger _logger;

        /// <summary>
        /// Guards StartObservation so that repeated Start calls do not register the receiver again.
        /// </summary>
        private bool _receiverRegistered;

        public AndroidBluetoothService(Context context, IBluetoothService bluetoothService, BluetoothStateReceiver bluetoothStateReceiver, ILogger logger)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _bluetoothService = bluetoothService ?? throw new ArgumentNullException(nameof(bluetoothService));
            _bluetoothAdapter = BluetoothAdapter.DefaultAdapter;
            _broadcastReceiver = bluetoothStateReceiver ?? throw new ArgumentNullException(nameof(bluetoothStateReceiver));
            // Handlers are attached here but fire only after StartObservation registers the
            // receiver.
            _broadcastReceiver.OnActionStateChanged += BroadcastReceiver_OnActionStateChanged;
            _broadcastReceiver.OnDeviceBounded += BroadcastReceiver_OnDeviceBounded;
            _broadcastReceiver.OnDeviceUnbounded += BroadcastReceiver_OnDeviceUnbounded;
            _broadcastReceiver.OnDisconnected += BroadcastReceiver_OnDeviceDisconnected;
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        private void StartObservation()
        {
            if (_receiverRegistered)
            {
                return;
            }

            // The same receiver is registered for three filters, and its OnReceive tells them
            // apart by the intent action.
            _context.RegisterReceiverCompat(_broadcastReceiver, new IntentFilter(BluetoothAdapter.ActionStateChanged), true);
            _context.RegisterReceiverCompat(_broadcastReceiver, new IntentFilter(BluetoothDevice.ActionBondStateChanged), true);
            _context.RegisterReceiverCompat(_broadcastReceiver, new IntentFilter(BluetoothDevice.ActionAclDisconnected), true);
            _receiverRegistered = true;
        }

        private void BroadcastReceiver_OnActionStateChanged()
        {
            // Availability comes first, because UpdateBoundedDevices reads the state it sets.
            UpdateAvailability();
            UpdateBoundedDevices();
        }

        private void BroadcastReceiver_OnDeviceBounded(BluetoothDevice device)
        {
            var boundedDevice = BoundedDeviceFromBluetoothDevice(device);
            _bluetoothService.BoundedDeviceAdded(boundedDevice);
        }

        private void BroadcastReceiver_OnDeviceUnbounded(BluetoothDevice device)
        {
            // Devices are matched by address, which BoundedDeviceFromBluetoothDevice stores as the
            // identifier; nothing happens if no device matches.
            var boundedDevice = _bluetoothService.BoundedDeviceList.FirstOrDefault(d => d.DeviceDescription.Identifier == device.Address);
            if (boundedDevice != null)
            {
                _bluetoothService.BoundedDeviceRemoved(boundedDevice);
            }
        }

        private void BroadcastReceiver_OnDeviceDisconnected(BluetoothDevice device)
        {
            // Only a device that is currently Connected is told, so a broadcast for an idle or
            // connecting device is ignored.
            var boundedDevice = _bluetoothService.BoundedDeviceList.FirstOrDefault(d =>
                d.DeviceDescription.Identifier == device.Address && d.ConnectionState == Core.Model.BluetoothBoundedDevice.DeviceConnectionState.Connected);

            boundedDevice?.OnDisconnectedByOperatingSystem();
        }

        private void UpdateAvailability()
        {
            if (_bluetoothAdapter == null)
            {
                _bluetoothService.BluetoothState = BluetoothService.ServiceBluetoothState.NotAvailable;
                return;
            }

            // On API level S and later, a missing BluetoothConnect grant takes priority over the
            // enabled flag and gives PermissionDenied.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.S &&
                _context.CheckSelfPermission(global::Android.Manifest.Permission.BluetoothConnect) != Permission.Granted)
            {
                _bluetoothService.BluetoothState = BluetoothService.ServiceBluetoothState.PermissionDenied;
                return;
            }

            _bluetoothService.BluetoothState = _bluetoothAdapter.IsEnabled
                ? BluetoothService.ServiceBluetoothState.Enabled
                : BluetoothService.ServiceBluetoothState.Disabled;
        }

        private void UpdateBoundedDevices()
        {
            // Any state other than Enabled empties the list and marks it Blank.
            if (_bluetoothService.BluetoothState != BluetoothService.ServiceBluetoothState.Enabled)
            {
                _bluetoothService.BoundedDeviceList.Clear();
                _bluetoothService.BoundedDeviceListState = BluetoothService.ServiceBoundedDeviceListState.Blank;
                return;
            }

            try
            {
                // Loading is set before the list is cleared, and an exception part way through
                // leaves a partly filled list marked Error.
                _bluetoothService.BoundedDeviceListState = BluetoothService.ServiceBoundedDeviceListState.Loading;

                _bluetoothService.BoundedDeviceList.Clear();

                var androidDeviceList = _bluetoothAdapter.BondedDevices;

                if (androidDeviceList != null)
                {
                    foreach (var androidDevice in androidDeviceList)
                    {
                        // Only devices that report the UUID checked in DeviceSupportsSpp are
                        // listed.
                        if (!DeviceSupportsSpp(androidDevice))
                        {
                            continue;
                        }

                        var boundedDevice = BoundedDeviceFromBluetoothDevice(androidDevice);
                        _bluetoothService.BoundedDeviceList.Add(boundedDevice);
                    }
                }

                _bluetoothService.BoundedDeviceListState = BluetoothService.ServiceBoundedDeviceListState.Loaded;
            }
            catch (Exception ex)
            {
                _bluetoothService.BoundedDeviceListState = BluetoothService.ServiceBoundedDeviceListState.Error;
                _logger.Log(ex, "{0}.{1}", nameof(AndroidBluetoothService), nameof(UpdateBoundedDevices));
                _bluetoothService.HandleExceptionLoadingBoundedDeviceListThrewException(ex);
            }
        }

        private AndroidBluetoothBoundedDevice BoundedDeviceFromBluetoothDevice(BluetoothDevice androidDevice)
        {
            // A null, empty or whitespace name becomes "Unnamed Device".
            var name = string.IsNullOrWhiteSpace(androidDevice.Name) ? "Unnamed Device" : androidDevice.Name;

            // The address becomes the identifier, and the shared service is passed as the device's
            // event handler.
            return new AndroidBluetoothBoundedDevice(new(androidDevice.Address, name), _logger, _bluetoothService, androidDevice);
        }

        private bool DeviceSupportsSpp(BluetoothDevice androidDevice)
        {
            try
            {
                // Any exception while reading the UUIDs counts as unsupported, so that one device
                // is skipped rather than the whole list failing.
                var supportedUuids = androidDevice.GetUuids();
                if (supportedUuids != null)
                {
                    foreach (var id in supportedUuids)
                    {
                        if (id.Uuid?.ToString() == "00001101-0000-1000-8000-00805f9b34fb")
                        {
                            return true;
                        }
                    }
                }

                // Also reached when GetUuids returns null.
                return false;
            }
            catch (Exception ex)
            {
                _logger.Log(ex, "{0}.{1}", nameof(AndroidBluetoothService), nameof(DeviceSupportsSpp));
                return false;
            }
        }


        #region IBluetoothControllerService
        public void Start()
        {
            // Same order as the state-change handler, with observation started last, after the
            // first list is built.
            UpdateAvailability();
            UpdateBoundedDevices();

            StartObservation();
        }

        /// <summary>
        /// Sleep and Resume do no work, and the receiver stays registered.
        /// </summary>
        public void Sleep()
        {
        }

        public void Resume()
        {
        }

        public void OpenSettings()
        {
            // Returns without action when there is no live activity, because the settings screen
            // is started from that activity.
            var activity = MainApplication.Instance.CurrentMainActivity;
            if (activity is null || activity.IsDestroyed || activity.IsFinishing)
            {
                return;
            }

            var settingsIntent = new Intent(Settings.ActionBluetoothSettings);
            activity.StartActivity(settingsIntent);
        }
        #endregion
    }
}
