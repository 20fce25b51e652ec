using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.MobileApp.Shared.Core.Service
{
    /// <summary>
    /// Manages bonded Bluetooth devices, connects to them and forwards scanned input.
    /// </summary>
    public interface IBluetoothService : IBluetoothBoundedDeviceEventHandler, INotifyPropertyChanged
    {
        /// <summary>
        /// Ereignis, das alle Änderungen einer Einlesung vermittelt.
        /// </summary>
        event Action<string> OnInputReceived;

        /// <summary>
        /// Ereignis, das alle Änderungen im DeviceConnectionState vermittelt.
        /// </summary>
        event Action<BluetoothBoundedDevice, BluetoothBoundedDevice.DeviceConnectionState> OnDeviceConnectionStateChanged;

        /// <summary>
        /// Status vom BluetoothService
        /// </summary>
        BluetoothService.ServiceBluetoothState BluetoothState { get; set; }

        /// <summary>
        /// Status der BoundedList
        /// </summary>
        BluetoothService.ServiceBoundedDeviceListState BoundedDeviceListState { get; set; }

        /// <summary>
        /// List der BoundetDevices.
        /// </summary>
        ObservableCollection<BluetoothBoundedDevice> BoundedDeviceList { get; }

        /// <summary>
        /// Connects asynchronously; failures go to HandleConnectException.
        /// </summary>
        Task ConnectToDeviceAsync(BluetoothBoundedDevice device);

        void DisconnectFromDevice(BluetoothBoundedDevice device);

        /// <summary>
        /// True when at least one device is connected.
        /// </summary>
        bool IsThereAConnectedDevice();

        /// <summary>
        /// Hilfemethode um im Fehlerfall Text für Screen zu bekommen.
        /// </summary>
        string GetExplanationText();

        /// <summary>
        /// Hilfemethode um Text für leere List
        /// zu bekommen
        /// </summary>
        string GetBoundedDeviceListEmptyText();

        /// <summary>
        /// Applicationlogik, wenn ein BoundedDevice hinzugefügt wird.
        /// </summary>
        void BoundedDeviceAdded(BluetoothBoundedDevice device);

        /// <summary>
        /// Applicationlogik, wenn ein BoundedDevice entfernt wird.
        /// </summary>
        void BoundedDeviceRemoved(BluetoothBoundedDevice device);

        /// <summary>
        /// Handles a failure while loading the bonded device list.
        /// </summary>
        void HandleExceptionLoadingBoundedDeviceListThrewException(Exception exception);
    }
}
