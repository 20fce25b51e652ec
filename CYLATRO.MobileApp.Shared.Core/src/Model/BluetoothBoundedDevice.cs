/*
 * Base for a device that a derived class connects, disconnects and moves between states. Each
 * change of ConnectionState goes to the event handler. CancelAndCreateToken gives each new piece
 * of cancellable work a fresh token source, and Dispose cancels whichever source is current.
 */
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Service;

namespace CYLATRO.MobileApp.Shared.Core.Model;

/// <summary>
/// A bonded Bluetooth device (e.g. a scanner); the platform connects it and reports its state and input to the event handler.
/// </summary>
public abstract class BluetoothBoundedDevice : ObservableObject, IDisposable
{
	public enum DeviceConnectionState
	{
		Bounded,
		Disconnected,
		Connecting,
		Connected,
		Disconnecting
	}

	/// <summary>
	/// A new device starts as Bounded until a derived class sets another state.
	/// </summary>
	private DeviceConnectionState _connectionState = DeviceConnectionState.Bounded;

	protected BluetoothBoundedDevice(BluetoothDeviceDescription deviceDescription, ILogger logger, IBluetoothBoundedDeviceEventHandler eventHandler)
	{
		DeviceDescription = deviceDescription;
		Logger = logger;
		EventHandler = eventHandler;
	}

	public BluetoothDeviceDescription DeviceDescription { get; }

	protected ILogger Logger { get; }

	protected IBluetoothBoundedDeviceEventHandler EventHandler { get; }

	protected CancellationTokenSource CancellationToken { get; private set; }

	public DeviceConnectionState ConnectionState
	{
		get => _connectionState;
		protected set
		{
			// The handler is told, with the new state, only when Set returns true.
			if (Set(ref _connectionState, value))
			{
				EventHandler.DeviceConnectionStateChanged(this, value);
			}
		}
	}

	public abstract Task ConnectAsync();

	public abstract void Disconnect();

	public virtual void OnDisconnectedByOperatingSystem()
	{
		EventHandler.DeviceDisconnectedByOperatingSystem(this);
	}

	protected void CancelAndCreateToken()
	{
		// The previous source is cancelled before it is replaced, so work still watching the old
		// token is stopped; on the first call there is none.
		CancellationToken?.Cancel();
		CancellationToken = new CancellationTokenSource();
	}

	protected virtual void Dispose(bool disposing)
	{
		// The cancel runs for both values of disposing; only the disposing path also disposes the
		// source and clears the property.
		CancellationToken?.Cancel();

		if (disposing)
		{
			CancellationToken?.Dispose();
			CancellationToken = null;
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
