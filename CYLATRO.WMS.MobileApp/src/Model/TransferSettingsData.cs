/*
 * Takes a read-only snapshot of selected settings from an ISettingsData: the server list,
 * connection timeout, last Bluetooth device, input layout, keyboard visibility and Bluetooth
 * auto-connect. Every property is get-only, so none can be reassigned once the constructor
 * returns.
 */
using System.Collections.ObjectModel;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.Model
{
	public class TransferSettingsData
	{
		#region Ctor

		public TransferSettingsData(ISettingsData settingsData)
		{
			// Only the collection reference is stored, not a copy of its items, so servers later
			// added to or removed from that same collection instance are seen here too.
			MobileServers = settingsData.MobileServers;
			ConnectionTimeout = settingsData.ConnectionTimeout;
			LatestBluetoothDevice = settingsData.LatestBluetoothDevice;
			EingabeLayout = settingsData.EingabeLayout;
			KeyboardVisible = settingsData.KeyboardVisible;
			BluetoothAutoConnectionEnabled = settingsData.BluetoothAutoConnectionEnabled;
		}

		#endregion


		#region Properties

		public ObservableCollection<MobileServer> MobileServers { get; }

		public int ConnectionTimeout { get; }

		public BluetoothDeviceDescription LatestBluetoothDevice { get; }

		public bool BluetoothAutoConnectionEnabled { get; }

		public MengenEingabeLayout EingabeLayout { get; }

		public bool KeyboardVisible { get; }

		public bool QuantityPrefixEnabled { get; }

		public bool NumPadAutoOpenEnabled { get; }

		public bool AutoFocusEnabled { get; }

		public bool AutoBoxenBestaetigungEnabled { get; }

		public int BoxenBestaetigungDuration { get; }

		public bool CamScanEnabled { get; }

		public bool AutoCamScanEnabled { get; }

		public NachschubSortierung NachschubSortierung { get; }

		public SortDirection NachschubSortierungReihenfolge { get; }

		public bool NachschubPlatzSortEinlagerungsdatumEnabled { get; }

		public bool SpeakerEnabled { get; }
		public bool ControlSoundEnabled { get; }

		public bool ReadySoundEnabled { get; }

		public bool ErrorSoundEnabled { get; }

		public bool ConfirmationSoundEnabled { get; }

		#endregion
	}
}
