// Stand-in for Mono.Android's Android.Content.PM and Android.Content.Res: the package manager (the app alone is
// installed), configuration and resources of a headless phone (360x640 dp at density 2).
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Util;

namespace Android.Content.PM
{
	public enum Permission
	{
		Denied = -1,
		Granted = 0,
	}

	[Flags]
	public enum PackageInfoFlags
	{
		MetaData = 128,
	}

	[Flags]
	public enum ConfigChanges
	{
		Keyboard = 16,
		KeyboardHidden = 32,
		Orientation = 128,
		UiMode = 512,
		ScreenSize = 1024,
	}

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }

		public string VersionName { get; set; }

		public int VersionCode { get; set; }

		public long LongVersionCode { get; set; }
	}

	public class ApplicationInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }
	}

	/// <summary>Only the app's own package is installed; its version is the version of the Application's assembly.</summary>
	public class PackageManager : Java.Lang.Object
	{
		public PackageInfo GetPackageInfo(string packageName, Android.Content.PM.PackageInfoFlags flags)
		{
			if (packageName == null || packageName != Application.Context?.PackageName)
			{
				throw new NameNotFoundException(packageName);
			}

			var assembly = Application.Context.GetType().Assembly;
			var version = assembly.GetName().Version ?? new Version(1, 0);
			var versionName = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion?.Split('+')[0]
				?? version.ToString(3);
			return new PackageInfo
			{
				PackageName = packageName,
				VersionName = versionName,
				VersionCode = Math.Max(0, version.Build),
				LongVersionCode = Math.Max(0, version.Build),
			};
		}

		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			return GetPackageInfo(packageName, (Android.Content.PM.PackageInfoFlags)flags.Value);
		}

		public IList<ApplicationInfo> GetInstalledApplications(Android.Content.PM.PackageInfoFlags flags)
		{
			var packageName = Application.Context?.PackageName;
			return packageName == null
				? new List<ApplicationInfo>()
				: new List<ApplicationInfo> { new ApplicationInfo { PackageName = packageName } };
		}

		public IList<ApplicationInfo> GetInstalledApplications(ApplicationInfoFlags flags)
		{
			return GetInstalledApplications((Android.Content.PM.PackageInfoFlags)flags.Value);
		}

		public Intent GetLaunchIntentForPackage(string packageName)
		{
			// This stub always returns null, even for the app itself; Android gives the launch
			// intent of a package that has a launcher activity.
			return null;
		}

		public sealed class PackageInfoFlags : Java.Lang.Object
		{
			private PackageInfoFlags(long value)
			{
				Value = value;
			}

			public long Value { get; }

			public static PackageInfoFlags Of(long value)
			{
				return new PackageInfoFlags(value);
			}
		}

		public sealed class ApplicationInfoFlags : Java.Lang.Object
		{
			private ApplicationInfoFlags(long value)
			{
				Value = value;
			}

			public long Value { get; }

			public static ApplicationInfoFlags Of(long value)
			{
				return new ApplicationInfoFlags(value);
			}
		}

		public class NameNotFoundException : Android.Util.AndroidException
		{
			public NameNotFoundException(string name) : base(name)
			{
			}
		}
	}
}

namespace Android.Content.Res
{
	public enum Orientation
	{
		Undefined = 0,
		Portrait = 1,
		Landscape = 2,
	}

	public enum KeyboardType
	{
		Undefined = 0,
		Nokeys = 1,
		Qwerty = 2,
	}

	public enum KeyboardHidden
	{
		Undefined = 0,
		No = 1,
		Yes = 2,
	}

	public enum HardKeyboardHidden
	{
		Undefined = 0,
		No = 1,
		Yes = 2,
	}

	[Flags]
	public enum UiMode
	{
		Undefined = 0,
		TypeNormal = 1,
		NightNo = 16,
		NightYes = 32,
	}

	public class Configuration : Java.Lang.Object
	{
		public Configuration()
		{
		}

		public Configuration(Configuration o)
		{
			ScreenWidthDp = o.ScreenWidthDp;
			ScreenHeightDp = o.ScreenHeightDp;
			Orientation = o.Orientation;
			Keyboard = o.Keyboard;
			KeyboardHidden = o.KeyboardHidden;
			HardKeyboardHidden = o.HardKeyboardHidden;
			UiMode = o.UiMode;
			Locale = o.Locale;
		}

		/// <summary>
		/// A new Configuration here starts with the headless phone's values; on Android, a new
		/// Configuration has each of these fields undefined.
		/// </summary>
		public int ScreenWidthDp { get; set; } = 360;

		public int ScreenHeightDp { get; set; } = 640;

		public Orientation Orientation { get; set; } = Orientation.Portrait;

		public KeyboardType Keyboard { get; set; } = KeyboardType.Nokeys;

		public KeyboardHidden KeyboardHidden { get; set; } = KeyboardHidden.Yes;

		public HardKeyboardHidden HardKeyboardHidden { get; set; } = HardKeyboardHidden.Yes;

		public UiMode UiMode { get; set; } = UiMode.TypeNormal | UiMode.NightNo;

		public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;

		/// <summary>The kinds of change between this configuration and the other one.</summary>
		public Android.Content.PM.ConfigChanges Diff(Configuration delta)
		{
			// Locale is never compared here, and a field left undefined (0) in delta still counts
			// as a change; Android's diff reports locale changes and skips undefined fields of
			// delta.
			Android.Content.PM.ConfigChanges changes = 0;
			if (ScreenWidthDp != delta.ScreenWidthDp || ScreenHeightDp != delta.ScreenHeightDp)
			{
				changes |= Android.Content.PM.ConfigChanges.ScreenSize;
			}

			if (Orientation != delta.Orientation)
			{
				changes |= Android.Content.PM.ConfigChanges.Orientation;
			}

			if (Keyboard != delta.Keyboard)
			{
				changes |= Android.Content.PM.ConfigChanges.Keyboard;
			}

			if (KeyboardHidden != delta.KeyboardHidden || HardKeyboardHidden != delta.HardKeyboardHidden)
			{
				changes |= Android.Content.PM.ConfigChanges.KeyboardHidden;
			}

			if (UiMode != delta.UiMode)
			{
				changes |= Android.Content.PM.ConfigChanges.UiMode;
			}

			return changes;
		}
	}

	/// <summary>The app's resources. The stand-in has no resource tables: lookups by name give 0.</summary>
	public class Resources : Java.Lang.Object
	{
		public DisplayMetrics DisplayMetrics { get; private set; } = new DisplayMetrics();

		public Configuration Configuration { get; private set; } = new Configuration();

		public int GetIdentifier(string name, string defType, string defPackage)
		{
			return 0;
		}

		public int GetDimensionPixelSize(int id)
		{
			return 0;
		}

		public Android.Graphics.Color GetColor(int id)
		{
			return Android.Graphics.Color.Transparent;
		}

		public Android.Graphics.Color GetColor(int id, Theme theme)
		{
			return GetColor(id);
		}

		public void UpdateConfiguration(Configuration config, DisplayMetrics metrics)
		{
			if (config != null)
			{
				Configuration = config;
			}

			if (metrics != null)
			{
				DisplayMetrics = metrics;
			}
		}

		public sealed class Theme : Java.Lang.Object
		{
			public int ResourceId { get; set; }
		}
	}

	public class ColorStateList : Java.Lang.Object
	{
		private ColorStateList(Android.Graphics.Color color)
		{
			DefaultColor = color;
		}

		public Android.Graphics.Color DefaultColor { get; }

		public static ColorStateList ValueOf(Android.Graphics.Color color)
		{
			return new ColorStateList(color);
		}
	}
}
