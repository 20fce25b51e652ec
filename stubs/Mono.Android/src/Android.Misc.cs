// Stand-in for Mono.Android's Android (Manifest), Android.Util, Android.Net, Android.Provider and Android.Bluetooth.
// The host has no Bluetooth: BluetoothAdapter.DefaultAdapter is null, as on a device without it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Android
{
	public sealed class Manifest
	{
		public static class Permission
		{
			public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
			public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
		}
	}
}

namespace Android.Util
{
	public class AndroidException : Java.Lang.Exception
	{
		public AndroidException(string message) : base(message)
		{
		}
	}

	public class AndroidRuntimeException : Java.Lang.RuntimeException
	{
		public AndroidRuntimeException(string message) : base(message)
		{
		}
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		/// <summary>
		/// These are fixed values for a 720 by 1280 screen at density 2, while Android fills them
		/// from the device's display.
		/// </summary>
		public float Density { get; set; } = 2f;

		public int DensityDpi { get; set; } = 320;

		public int WidthPixels { get; set; } = 720;

		public int HeightPixels { get; set; } = 1280;
	}
}

namespace Android.Net
{
	/// <summary>A URI string with its parts.</summary>
	public class Uri : Java.Lang.Object, IParcelable
	{
		private readonly string _uriString;
		private readonly System.Uri _uri;

		private Uri(string uriString)
		{
			_uriString = uriString;
			System.Uri.TryCreate(uriString, UriKind.Absolute, out _uri);
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public string Scheme => _uri?.Scheme;

		/// <summary>
		/// For an opaque URI this gives the part after the scheme, whereas Android returns null.
		/// </summary>
		public string Path => _uri != null ? System.Uri.UnescapeDataString(_uri.AbsolutePath) : _uriString;

		public string LastPathSegment
		{
			get
			{
				var path = Path?.TrimEnd('/');
				return string.IsNullOrEmpty(path) ? null : path.Substring(path.LastIndexOf('/') + 1);
			}
		}

		public override string ToString()
		{
			return _uriString;
		}
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionBluetoothSettings = "android.settings.BLUETOOTH_SETTINGS";

		public static class Secure
		{
			public const string AndroidId = "android_id";

			private static readonly object s_lock = new object();

			/// <summary>android_id is a random 64-bit hex id made on first use and kept in the data folder.</summary>
			public static string GetString(ContentResolver resolver, string name)
			{
				// Only android_id is known here, and any other setting gives null, whereas Android
				// returns the stored value.
				if (name != AndroidId)
				{
					return null;
				}

				lock (s_lock)
				{
					var path = System.IO.Path.Combine(StandInEnvironment.DataDir, "android_id");
					if (!File.Exists(path))
					{
						File.WriteAllText(path, Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(8)).ToLowerInvariant());
					}

					return File.ReadAllText(path).Trim();
				}
			}
		}
	}
}

namespace Android.Bluetooth
{
	public enum Bond
	{
		None = 10,
		Bonding = 11,
		Bonded = 12,
	}

	public sealed class BluetoothAdapter : Java.Lang.Object
	{
		public const string ActionStateChanged = "android.bluetooth.adapter.action.STATE_CHANGED";

		private BluetoothAdapter()
		{
		}

		/// <summary>Null: the host has no Bluetooth adapter.</summary>
		public static BluetoothAdapter DefaultAdapter => null;

		public bool IsEnabled => false;

		public ICollection<BluetoothDevice> BondedDevices => new List<BluetoothDevice>();
	}

	public sealed class BluetoothDevice : Java.Lang.Object, IParcelable
	{
		public const string ActionBondStateChanged = "android.bluetooth.device.action.BOND_STATE_CHANGED";
		public const string ActionAclDisconnected = "android.bluetooth.device.action.ACL_DISCONNECTED";
		public const string ExtraBondState = "android.bluetooth.device.extra.BOND_STATE";
		public const string ExtraDevice = "android.bluetooth.device.extra.DEVICE";

		public BluetoothDevice(string address, string name)
		{
			Address = address;
			Name = name;
		}

		public string Address { get; }

		public string Name { get; }

		public ParcelUuid[] GetUuids()
		{
			return Array.Empty<ParcelUuid>();
		}

		public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid)
		{
			return new BluetoothSocket();
		}

		public BluetoothSocket CreateInsecureRfcommSocketToServiceRecord(Java.Util.UUID uuid)
		{
			return new BluetoothSocket();
		}
	}

	/// <summary>No radio: connecting fails with an IOException, as for a device out of reach.</summary>
	public sealed class BluetoothSocket : Java.Lang.Object
	{
		public Stream InputStream => Stream.Null;

		public Task ConnectAsync()
		{
			return Task.FromException(new Java.IO.IOException("read failed, socket might closed or timeout"));
		}

		public void Close()
		{
		}
	}
}
