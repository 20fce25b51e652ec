/*
 * Backs a settings page that shows the Bluetooth state and the Bluetooth service's device list,
 * and lets the user connect, disconnect or open system settings. The constructor subscribes to the
 * service's PropertyChanged event and to its list's CollectionChanged event, and Dispose removes
 * both handlers. A state change refreshes two localized texts. Any list change rebuilds the page's
 * own sorted list of device view models.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
	using System;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.Linq;
	using System.Threading.Tasks;

	using CYLATRO.MobileApp.Shared.Core.Model;
	using CYLATRO.MobileApp.Shared.Core.Service;
	using CYLATRO.MobileApp.Shared.Core.Utils;
	using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
	using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
	using CYLATRO.WMS.MobileApp.ViewModel.Base;
	public class BluetoothScannerViewModel : PageViewModel
	{
		private readonly IBluetoothService _bluetoothService;

		private readonly IBluetoothControllerService _bluetoothController;

		private string _bluetoothStateText;

		private string _bluetoothStateDetailText;

		public ObservableCollection<BluetoothBoundedDeviceViewModel> BoundedDeviceList { get; }

		public string ExplanationText { get; }

		public string OpenSettingsButtonText { get; }

		public string AutoConnectText { get; }

		public string BoundedDeviceListEmptyText { get; }

		public RelayCommand OpenSettingsCommand { get; }

		/// <summary>
		/// Both services are required. The handlers are attached before the first
		/// UpdateBluetoothStateText and UpdateBoundedDeviceList calls fill the initial state, so
		/// the page starts in sync and then follows later changes.
		/// </summary>
		public BluetoothScannerViewModel(IPageViewModelParams parameters, IBluetoothService bluetoothService, IBluetoothControllerService bluetoothController) : base(parameters)
		{
			BoundedDeviceList = new ObservableCollection<BluetoothBoundedDeviceViewModel>();
			_bluetoothService = bluetoothService ?? throw new ArgumentNullException("bluetoothService");
			_bluetoothController = bluetoothController ?? throw new ArgumentNullException("bluetoothController");
			_bluetoothService.PropertyChanged += BluetoothService_PropertyChanged;
			// The collection handler is attached only if the service already has a list here; a
			// list that is null at this point is not observed by this instance.
			if (_bluetoothService.BoundedDeviceList != null)
			{
				_bluetoothService.BoundedDeviceList.CollectionChanged += BluetoothService_BoundedDeviceList_CollectionChanged;
			}
			Title = base.LocalizationProvider.Localize("BluetoothScanner_Title");
			ExplanationText = _bluetoothService.GetExplanationText();
			OpenSettingsButtonText = base.LocalizationProvider.Localize("BluetoothScanner_Open_Settings_Button_Text");
			AutoConnectText = base.LocalizationProvider.Localize("BluetoothScanner_AutoConnect_Text");
			BoundedDeviceListEmptyText = _bluetoothService.GetBoundedDeviceListEmptyText();
			UpdateBluetoothStateText();
			UpdateBoundedDeviceList();
			OpenSettingsCommand = CreateCommand(OpenSettings, "OpenSettingsCommand");
		}

		/// <summary>
		/// Detaches both handlers so the service's events no longer reference this view model; the
		/// null checks match the conditional subscription in the constructor.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_bluetoothService != null)
			{
				_bluetoothService.PropertyChanged -= BluetoothService_PropertyChanged;
				if (_bluetoothService.BoundedDeviceList != null)
				{
					_bluetoothService.BoundedDeviceList.CollectionChanged -= BluetoothService_BoundedDeviceList_CollectionChanged;
				}
			}
			base.Dispose(disposing);
		}

		private void BluetoothService_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "BluetoothState")
			{
				UpdateBluetoothStateText();
			}
		}

		/// <summary>
		/// Maps the current state to one key for the headline and one for the detail text; for
		/// example, Disabled selects both _Disabled keys.
		/// </summary>
		private void UpdateBluetoothStateText()
		{
			string key = string.Empty;
			string key2 = string.Empty;
			switch (_bluetoothService.BluetoothState)
			{
				case BluetoothService.ServiceBluetoothState.NotAvailable:
					key = "BluetoothScanner_BluetoothState_NotAvailable";
					key2 = "BluetoothScanner_BluetoothStateDetail_NotAvailable";
					break;
				case BluetoothService.ServiceBluetoothState.Disabled:
					key = "BluetoothScanner_BluetoothState_Disabled";
					key2 = "BluetoothScanner_BluetoothStateDetail_Disabled";
					break;
				case BluetoothService.ServiceBluetoothState.PermissionDenied:
					key = "BluetoothScanner_BluetoothState_PermissionDenied";
					key2 = "BluetoothScanner_BluetoothStateDetail_PermissionDenied";
					break;
				case BluetoothService.ServiceBluetoothState.Enabled:
					key = "BluetoothScanner_BluetoothState_Enabled";
					key2 = "BluetoothScanner_BluetoothStateDetail_Enabled";
					break;
			}
			BluetoothStateText = base.LocalizationProvider.Localize(key);
			BluetoothStateDetailText = base.LocalizationProvider.Localize(key2);
			// IsBluetoothActive is computed from the service state and cannot notify by itself, so
			// its change is raised here whenever the texts are refreshed.
			OnPropertyChanged("IsBluetoothActive");
		}

		private void BluetoothService_BoundedDeviceList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// The rebuild is handed to DispatchToMainThread instead of running inside the event
			// handler.
			DispatchToMainThread(UpdateBoundedDeviceList);
		}

		private void UpdateBoundedDeviceList()
		{
			// Rebuilds from scratch rather than applying the change arguments. It adds one view
			// model per device, ordered by DeviceDescription.Name, so devices named C, A, B end up
			// as A, B, C; a null or empty service list leaves the page list empty.
			BoundedDeviceList.Clear();
			if (_bluetoothService.BoundedDeviceList?.Any() == true)
			{
				foreach (BluetoothBoundedDevice item in from x in _bluetoothService.BoundedDeviceList
														orderby x.DeviceDescription.Name
														select x)
				{
					BluetoothBoundedDeviceViewModel item2 = CreateViewModel<BluetoothBoundedDeviceViewModel>(item);
					BoundedDeviceList.Add(item2);
				}
			}
			// BoundedDeviceListIsEmpty is computed from Count, so it is raised after every
			// rebuild.
			OnPropertyChanged("BoundedDeviceListIsEmpty");
		}

		/// <summary>
		/// Acts as a tap action, not a stored selection. The getter always returns null, and the
		/// setter opens a disconnect alert for a Connected device and a connect alert for any other
		/// state.
		/// </summary>
		public BluetoothBoundedDeviceViewModel SelectedItemInBoundedDeviceList
		{
			get
			{
				return null;
			}
			set
			{
				if (value != null)
				{
					if (value.Device.ConnectionState == BluetoothBoundedDevice.DeviceConnectionState.Connected)
					{
						AskToDisconnect(value.Device);
					}
					else
					{
						AskToConnect(value.Device);
					}
				}
				// Raising the change makes a binding re-read the getter's null, so the same device
				// can be tapped again.
				OnPropertyChanged("SelectedItemInBoundedDeviceList");
			}
		}

		public string BluetoothStateText
		{
			get
			{
				return _bluetoothStateText;
			}
			set
			{
				Set(ref _bluetoothStateText, value, "BluetoothStateText");
			}
		}

		public string BluetoothStateDetailText
		{
			get
			{
				return _bluetoothStateDetailText;
			}
			set
			{
				Set(ref _bluetoothStateDetailText, value, "BluetoothStateDetailText");
			}
		}

		public bool IsBluetoothActive => _bluetoothService.BluetoothState == BluetoothService.ServiceBluetoothState.Enabled;

		public bool BoundedDeviceListIsEmpty => BoundedDeviceList.Count == 0;

		private void AskToConnect(BluetoothBoundedDevice device)
		{
			// The device name fills the message. Only the positive button has an action, so the
			// negative button just closes the alert.
			AlertService.DisplayAlert(base.LocalizationProvider.Localize("BluetoothScanner_AskToConnect_Alert_Title"), base.LocalizationProvider.Localize("BluetoothScanner_AskToConnect_Alert_Message", device.DeviceDescription.Name), base.LocalizationProvider.Localize("BluetoothScanner_AskToConnect_Alert_Positive_Button"), delegate
			{
				_bluetoothService.ConnectToDeviceAsync(device);
			}, base.LocalizationProvider.Localize("BluetoothScanner_AskToConnect_Alert_Negative_Button"), null);
		}

		private void AskToDisconnect(BluetoothBoundedDevice device)
		{
			AlertService.DisplayAlert(base.LocalizationProvider.Localize("BluetoothScanner_AskToDisconnect_Alert_Title"), base.LocalizationProvider.Localize("BluetoothScanner_AskToDisconnect_Alert_Message", device.DeviceDescription.Name), base.LocalizationProvider.Localize("BluetoothScanner_AskToDisconnect_Alert_Positive_Button"), delegate
			{
				_bluetoothService.DisconnectFromDevice(device);
			}, base.LocalizationProvider.Localize("BluetoothScanner_AskToDisconnect_Alert_Negative_Button"), null);
		}

		private void OpenSettings()
		{
			// When permission is denied, the permission flow runs in the background with the
			// logger passed to FireAndForget. Every other state opens system settings directly.
			if (_bluetoothService.BluetoothState == BluetoothService.ServiceBluetoothState.PermissionDenied)
			{
				RequestPermissionAsync().FireAndForget(base.Logger);
			}
			else
			{
				_bluetoothController.OpenSettings();
			}
		}

		private async Task RequestPermissionAsync()
		{
			// An already denied permission leads to system settings instead of a new request.
			// Otherwise the controller starts only if the request returns true, and a refusal ends
			// with no action.
			if (await base.PermissionPresenter.CheckBluetoothPermissionDeniedAsync())
			{
				_bluetoothController.OpenSettings();
			}
			else if (await base.PermissionPresenter.RequestBluetoothPermissionAsync())
			{
				_bluetoothController.Start();
			}
		}
	}
}
