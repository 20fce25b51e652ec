/*
 * Keeps the list of bonded Bluetooth devices, tracks adapter and list states, and turns device
 * callbacks into log lines, localized broadcast messages and events. Devices call back through the
 * IBluetoothBoundedDeviceEventHandler methods for connection state, input and errors, and those
 * calls are re-raised as OnInputReceived and OnDeviceConnectionStateChanged. Devices join the list
 * through BoundedDeviceAdded and leave through BoundedDeviceRemoved, which also disposes them.
 * Dispose, or the finalizer, disposes and clears whatever is still in the list. Connecting first
 * disconnects every device in the list that is connected or connecting.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Model;
using Blue = CYLATRO.MobileApp.Shared.Core.Model.BluetoothBoundedDevice;

namespace CYLATRO.MobileApp.Shared.Core.Service
{
	public class BluetoothService : ObservableObject, IBluetoothService, IBluetoothBoundedDeviceEventHandler, INotifyPropertyChanged, IDisposable
	{
		public enum ServiceBluetoothState
		{
			NotAvailable,
			Disabled,
			PermissionDenied,
			Enabled
		}

		public enum ServiceBoundedDeviceListState
		{
			Blank,
			Loading,
			Loaded,
			Error
		}

		private readonly ITextBroadcastService _textBroadcastService;
		private readonly ILogger _logger;
		private readonly IApplicationInfo _applicationInfo;
		private ServiceBluetoothState _bluetoothState;
		private ServiceBoundedDeviceListState _boundedDeviceListState;

		public event Action<string> OnInputReceived;

		public event Action<Blue, Blue.DeviceConnectionState> OnDeviceConnectionStateChanged;

		public BluetoothService(
			ITextBroadcastService textBroadcastService,
			ILocalizationProvider localizationProvider,
			ILogger logger,
			IApplicationInfo applicationInfo)
		{
			LocalizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
			_textBroadcastService = textBroadcastService ?? throw new ArgumentNullException(nameof(textBroadcastService));
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_applicationInfo = applicationInfo;
			BoundedDeviceList = new ObservableCollection<BluetoothBoundedDevice>();
		}

		/// <summary>
		/// The finalizer does the same work as Dispose, because Dispose(bool) does not branch on
		/// its flag.
		/// </summary>
		~BluetoothService()
		{
			Dispose(false);
		}

		public ObservableCollection<BluetoothBoundedDevice> BoundedDeviceList { get; }

		public ServiceBluetoothState BluetoothState
		{
			get => _bluetoothState;
			set
			{
				Set(ref _bluetoothState, value);
				// The log line runs on every assignment, even when Set finds the value unchanged.
				_logger.Log("{0}.{1}: {2}", nameof(BluetoothService), nameof(BluetoothState), value);
			}
		}

		public ServiceBoundedDeviceListState BoundedDeviceListState
		{
			get => _boundedDeviceListState;
			set
			{
				Set(ref _boundedDeviceListState, value);
				_logger.Log("{0}.{1}: {2}", nameof(BluetoothService), nameof(BoundedDeviceListState), value);
				// The subclass hook runs after every assignment, whether or not the value changed.
				BoundedDeviceListStateChanged();
			}
		}

		private ILocalizationProvider LocalizationProvider { get; }

		protected virtual void Dispose(bool disposing)
		{
			// Each device is disposed before the list is emptied, so the service owns the devices
			// that are in the list.
			foreach (var boundedDevice in BoundedDeviceList)
			{
				boundedDevice.Dispose();
			}
			BoundedDeviceList.Clear();
		}

		protected virtual void BoundedDeviceListStateChanged() { }

		protected void DisconnectConnectedDevices()
		{
			foreach (var boundedDevice in BoundedDeviceList)
			{
				// Only devices that are Connected or Connecting get Disconnect; devices in any
				// other state are left alone.
				if (boundedDevice.ConnectionState == Blue.DeviceConnectionState.Connected || 
				    boundedDevice.ConnectionState == Blue.DeviceConnectionState.Connecting)
				{
					boundedDevice.Disconnect();
				}
			}
		}

		private void BroadcastLocalizedText(TextBroadcastType type, string key, params object[] args)
		{
			var locale = LocalizationProvider.Localize(key);
			// string.Format runs only when arguments are passed, so a localized text without
			// arguments is used as is. With arguments, a device name fills {0}, as in
			// Bluetooth_Device_Connected.
			var message = args.Length > 0 ? string.Format(locale, args) : locale;
			_textBroadcastService.Broadcast(type, message, null);
		}

		/// <summary>
		/// The exception and device are not used here; only a generic localized error is broadcast.
		/// Subclasses can override this to use them.
		/// </summary>
		public virtual void HandleConnectException(Exception exception, BluetoothBoundedDevice device)
		{
			BroadcastLocalizedText(TextBroadcastType.Error, "Bluetooth_Error_Connect");
		}

		public void HandleDisconnectException(Exception exception)
		{
			BroadcastLocalizedText(TextBroadcastType.Error, "Bluetooth_Error_Disconnect");
		}

		public void HandleReadDataException(Exception exception)
		{
			BroadcastLocalizedText(TextBroadcastType.Error, "Bluetooth_Error_ReadData");
		}

		public virtual void DeviceConnectionStateChanged(BluetoothBoundedDevice device, BluetoothBoundedDevice.DeviceConnectionState state)
		{
			// Only Connected produces a success message. Every state, Connected included, is then
			// forwarded through the event.
			if (state == BluetoothBoundedDevice.DeviceConnectionState.Connected)
			{
				BroadcastLocalizedText(TextBroadcastType.Success, "Bluetooth_Device_Connected", device.DeviceDescription.Name);
			}
			OnDeviceConnectionStateChanged?.Invoke(device, state);
		}

		public virtual void DeviceDisconnectedByOperatingSystem(BluetoothBoundedDevice device) { }

		public void HandleInput(string input)
		{
			_logger.Log("Bluetooth input received: {0}", input);
			OnInputReceived?.Invoke(input);
		}

		public async Task ConnectToDeviceAsync(Blue device)
		{
			// The existing connections are dropped synchronously before the new connection is
			// awaited.
			DisconnectConnectedDevices();
			await device.ConnectAsync().ConfigureAwait(false);
		}

		public void DisconnectFromDevice(Blue device)
		{
			device.Disconnect();
		}

		public bool IsThereAConnectedDevice()
		{
			// A device that is still Connecting does not count.
			return BoundedDeviceList.Any(d => d.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Connected);
		}

		public virtual string GetExplanationText()
		{
			// The platform string must equal "iOS" exactly; any other value selects the default
			// key.
			var key = _applicationInfo.GetPlatform() == "iOS" ? "BluetoothScanner_Explanation_Text_iOS" : "BluetoothScanner_Explanation_Text";
			return LocalizationProvider.Localize(key);
		}

		public virtual string GetBoundedDeviceListEmptyText()
		{
			var key = _applicationInfo.GetPlatform() == "iOS" ? "BluetoothScanner_NoDevices_Text_iOS" : "BluetoothScanner_NoDevices_Text";
			return LocalizationProvider.Localize(key);
		}

		public void HandleExceptionLoadingBoundedDeviceListThrewException(Exception exception)
		{
			BroadcastLocalizedText(TextBroadcastType.Error, "Bluetooth_Error_Loading_Bounded_Devices");
		}

		public virtual void BoundedDeviceAdded(BluetoothBoundedDevice device)
		{
			BoundedDeviceList.Add(device);
		}

		public void BoundedDeviceRemoved(BluetoothBoundedDevice device)
		{
			// The device is disposed even if Remove did not find it in the list.
			BoundedDeviceList.Remove(device);
			device.Dispose();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
