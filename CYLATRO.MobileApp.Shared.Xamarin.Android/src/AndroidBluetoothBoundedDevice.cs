/*
 * Wraps an Android bonded Bluetooth device as a serial link that connects over an RFCOMM socket
 * and turns the incoming characters into text lines for the event handler. ConnectAsync creates a
 * fresh cancellation token and opens the socket on a worker task. It then stays in a read loop
 * until that token is cancelled, so its task ends only when reading stops. Disconnect and
 * OnDisconnectedByOperatingSystem both cancel the token and close the socket, which ends the loop.
 * All these paths share the socket field, which is set to null once the socket is closed.
 */
using Android.Bluetooth;
using Android.OS;
using Java.IO;
using Java.Util;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Service;
using System;
using System.Text;
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public class AndroidBluetoothBoundedDevice : BluetoothBoundedDevice
    {
        /// <summary>
        /// Native device the socket is created from; the constructor rejects null.
        /// </summary>
        private readonly BluetoothDevice _androidDevice;
        /// <summary>
        /// Set by ConnectTaskAsync and cleared by CloseSocket or Dispose; null means no open
        /// socket.
        /// </summary>
        private BluetoothSocket _bluetoothSocket;

        public AndroidBluetoothBoundedDevice(BluetoothDeviceDescription deviceDescription, ILogger logger, IBluetoothBoundedDeviceEventHandler eventHandler, BluetoothDevice androidDevice)
            : base(deviceDescription, logger, eventHandler)
        {
            _androidDevice = androidDevice ?? throw new ArgumentNullException(nameof(androidDevice));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Close runs whether or not disposing is true, while the managed wrapper is disposed
            // and released only when disposing is true.
            _bluetoothSocket?.Close();

            if (disposing)
            {
                _bluetoothSocket?.Dispose();
                _bluetoothSocket = null;
            }
        }

        public override async Task ConnectAsync()
        {
            CancelAndCreateToken();
            // Connection errors are handled inside ConnectTaskAsync, so the read loop below still
            // runs; it returns at once if no socket was created.
            await Task.Run(ConnectTaskAsync, CancellationToken.Token).ConfigureAwait(false);

            await WaitForInputTaskAsync();
        }

        public override void Disconnect()
        {
            var previousState = ConnectionState;
            // The old state is kept so a failed close can put it back instead of leaving the
            // device stuck in Disconnecting.
            ConnectionState = DeviceConnectionState.Disconnecting;

            try
            {
                // Cancelling first tells the read loop to stop polling before its socket is
                // closed.
                CancellationToken?.Cancel();
                CloseSocket();
                ConnectionState = DeviceConnectionState.Disconnected;
            }
            catch (Exception ex)
            {
                ConnectionState = previousState;
                Logger.Log(ex, "{0}.{1}", nameof(AndroidBluetoothBoundedDevice), nameof(Disconnect));
                EventHandler.HandleDisconnectException(ex);
            }
        }

        public override void OnDisconnectedByOperatingSystem()
        {
            try
            {
                CancellationToken?.Cancel();
                CloseSocket();
            }
            catch (Exception ex)
            {
                Logger.Log(ex, "{0}.{1}", nameof(AndroidBluetoothBoundedDevice), nameof(OnDisconnectedByOperatingSystem));
            }
            finally
            {
                // Set in finally so the device ends up Disconnected even if closing throws, and
                // before the base method runs.
                ConnectionState = DeviceConnectionState.Disconnected;
            }

            base.OnDisconnectedByOperatingSystem();
        }

        private async Task ConnectTaskAsync()
        {
            // A device already in Connecting rolls back to Disconnected on failure rather than to
            // Connecting; a device in Connected rolls back to Connected.
            var previousState = ConnectionState == DeviceConnectionState.Connecting
                ? DeviceConnectionState.Disconnected
                : ConnectionState;

            ConnectionState = DeviceConnectionState.Connecting;

            try
            {
                var uuid = UUID.FromString("00001101-0000-1000-8000-00805f9b34fb");
                // On API level GingerbreadMr1 and later an insecure RFCOMM socket is used, and on
                // older levels the secure variant; both target the UUID above.
                _bluetoothSocket = Build.VERSION.SdkInt >= BuildVersionCodes.GingerbreadMr1
                    ? _androidDevice.CreateInsecureRfcommSocketToServiceRecord(uuid)
                    : _androidDevice.CreateRfcommSocketToServiceRecord(uuid);

                if (_bluetoothSocket == null)
                {
                    throw new Exception("Socket is null");
                }

                await _bluetoothSocket.ConnectAsync();
                ConnectionState = DeviceConnectionState.Connected;
            }
            catch (TaskCanceledException ex)
            {
                // Cancellation is only logged: the state is not rolled back and the event handler
                // is not told.
                Logger.Log(ex, "{0}.{1} Cancelled", nameof(AndroidBluetoothBoundedDevice), nameof(ConnectTaskAsync));
            }
            catch (Exception ex)
            {
                // Any other failure restores the earlier state and passes the error to the event
                // handler along with this device.
                ConnectionState = previousState;
                Logger.Log(ex, "{0}.{1}", nameof(AndroidBluetoothBoundedDevice), nameof(ConnectTaskAsync));
                EventHandler.HandleConnectException(ex, this);
            }
        }

        private async Task WaitForInputTaskAsync()
        {
            if (_bluetoothSocket == null)
            {
                return;
            }

            try
            {
                var inputStreamReader = new InputStreamReader(_bluetoothSocket.InputStream);
                var bufferedReader = new BufferedReader(inputStreamReader);

                var stringBuilder = new StringBuilder();
                // The loop reads only when Ready reports waiting characters, and it exits only
                // through cancellation or an exception.
                while (!CancellationToken.IsCancellationRequested)
                {
                    if (!bufferedReader.Ready())
                    {
                        continue;
                    }

                    // A new zeroed buffer on each pass means any slot ReadAsync leaves unfilled
                    // stays '\0', and the check below skips those slots.
                    var chr = new char[100];
                    await bufferedReader.ReadAsync(chr);

                    if (CancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    if (chr.Length == 0)
                    {
                        continue;
                    }

                    foreach (var c in chr)
                    {
                        // Tab, CR and LF end a line, and a run of them yields one line because an
                        // empty builder emits nothing. Example: "AB\r\nC" emits "AB" at '\r',
                        // ignores '\n', and holds "C" until the next delimiter.
                        if (c == '\t' || c == '\n' || c == '\r')
                        {
                            if (stringBuilder.Length > 0)
                            {
                                var stringResult = stringBuilder.ToString();
                                stringBuilder.Clear();

                                EventHandler.HandleInput(stringResult);
                            }

                            continue;
                        }

                        if (c != '\0')
                        {
                            stringBuilder.Append(c);
                        }
                    }
                }
            }
            catch (TaskCanceledException ex)
            {
                Logger.Log(ex, "{0}.{1} Cancelled", nameof(AndroidBluetoothBoundedDevice), nameof(WaitForInputTaskAsync));
            }
            catch (Exception ex)
            {
                Logger.Log(ex, "{0}.{1}", nameof(AndroidBluetoothBoundedDevice), nameof(WaitForInputTaskAsync));
                EventHandler.HandleReadDataException(ex);
            }
        }

        private void CloseSocket()
        {
            // Used by both disconnect paths; the null-conditional calls make a second call
            // harmless.
            _bluetoothSocket?.Close();
            _bluetoothSocket?.Dispose();
            _bluetoothSocket = null;
        }
    }
}
