/*
 * Shows a bonded Bluetooth device with a localized text for its connection state. It subscribes to
 * the device's PropertyChanged, recomputes the text whenever ConnectionState changes and
 * unsubscribes on disposal.
 */
using System;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Generic
{
	public class BluetoothBoundedDeviceViewModel : BaseViewModel
	{
		private string _connectionState;

		public BluetoothBoundedDeviceViewModel(IBaseViewModelParams parameters, BluetoothBoundedDevice device) : base(parameters)
		{
			this.Device = device ?? throw new ArgumentNullException(nameof(device));
			this.Device.PropertyChanged += this.Device_PropertyChanged;

			// Computed once here, so the text is available before the first change notification.
			this.UpdateConnectionState();
		}

		public BluetoothBoundedDevice Device { get; }

		public String ConnectionState
		{
			get
			{
				return this._connectionState;
			}

			set
			{
				this.Set(ref this._connectionState, value);
			}
		}


		protected override void Dispose(Boolean disposing)
		{
			if (this.Device != null)
				this.Device.PropertyChanged -= this.Device_PropertyChanged;

			base.Dispose(disposing);
		}


		private void Device_PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(BluetoothBoundedDevice.ConnectionState))
				this.UpdateConnectionState();
		}

		private void UpdateConnectionState()
		{
			var ctx = String.Empty;
			// Each state listed below maps to a localization key; any other state keeps
			// String.Empty as the key.
			switch (this.Device.ConnectionState)
			{
				case BluetoothBoundedDevice.DeviceConnectionState.Bounded:
					ctx = "BluetoothDevice_ConnectionState_Bounded";
					break;
				case BluetoothBoundedDevice.DeviceConnectionState.Connecting:
					ctx = "BluetoothDevice_ConnectionState_Connecting";
					break;
				case BluetoothBoundedDevice.DeviceConnectionState.Disconnecting:
					ctx = "BluetoothDevice_ConnectionState_Disconnecting";
					break;
				case BluetoothBoundedDevice.DeviceConnectionState.Connected:
					ctx = "BluetoothDevice_ConnectionState_Connected";
					break;
			}

			this.ConnectionState = this.LocalizationProvider.Localize(ctx);
		}
	}
}
