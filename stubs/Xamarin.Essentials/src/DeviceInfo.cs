// Stand-in for Xamarin.Essentials' DeviceInfo, DevicePlatform, DeviceDisplay and DisplayInfo (Android build) on an Android 13 phone.
using System;

namespace Xamarin.Essentials
{
	public static class DeviceInfo
	{
		/// <summary>Android 13, as Build.VERSION in the Mono.Android stand-in.</summary>
		public static Version Version => new Version(13, 0);

		public static DevicePlatform Platform => DevicePlatform.Android;
	}

	/// <summary>
	/// Only Android is defined, and ToString is not overridden, so it gives the type name;
	/// Essentials returns the platform's name.
	/// </summary>
	public readonly struct DevicePlatform : IEquatable<DevicePlatform>
	{
		private readonly string _devicePlatform;

		private DevicePlatform(string devicePlatform)
		{
			_devicePlatform = devicePlatform;
		}

		public static DevicePlatform Android { get; } = new DevicePlatform("Android");

		public bool Equals(DevicePlatform other)
		{
			return _devicePlatform == other._devicePlatform;
		}

		public override bool Equals(object obj)
		{
			return obj is DevicePlatform other && Equals(other);
		}

		public override int GetHashCode()
		{
			return _devicePlatform == null ? 0 : _devicePlatform.GetHashCode();
		}

		public static bool operator ==(DevicePlatform left, DevicePlatform right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(DevicePlatform left, DevicePlatform right)
		{
			return !left.Equals(right);
		}
	}

	public static class DeviceDisplay
	{
		/// <summary>A 1080 x 1920 pixel screen at density 2 (540 x 960 units).</summary>
		public static DisplayInfo MainDisplayInfo => new DisplayInfo(2);
	}

	public readonly struct DisplayInfo
	{
		internal DisplayInfo(double density)
		{
			Density = density;
		}

		public double Density { get; }
	}
}
