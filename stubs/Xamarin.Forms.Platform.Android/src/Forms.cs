// Stand-in for Xamarin.Forms.Platform.Android's Forms.Init: instead of Android's platform services it gives Xamarin.Forms
// a headless platform (main-thread dispatch over the main Looper, real timers, named sizes, the screen of the stand-in
// device) and the system resources provider, so that Xamarin.Forms pages can be created and run without a screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static bool IsInitialized { get; private set; }

		public static Context Context { get; private set; }

		/// <summary>Makes the calling thread the main thread and sets up the headless platform (once).</summary>
		public static void Init(Context activity, Bundle bundle)
		{
			Looper.PrepareMainLooper();
			Context = activity;
			if (IsInitialized)
			{
				return;
			}

			Device.PlatformServices = new Platform.Android.HeadlessPlatformServices();
			Device.Info = new Platform.Android.HeadlessDeviceInfo(activity);
			Device.SetIdiom(TargetIdiom.Phone);
			Device.SetFlags(new List<string>());
			DependencyService.Register<ISystemResourcesProvider, Platform.Android.SystemResourcesProvider>();
			IsInitialized = true;
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	/// <summary>Xamarin.Forms' view of the platform, without a screen.</summary>
	internal sealed class HeadlessPlatformServices : IPlatformServices
	{
		private static readonly HttpClient s_httpClient = new HttpClient();

		public bool IsInvokeRequired => Looper.MyLooper() != Looper.MainLooper;

		public OSAppTheme RequestedTheme => OSAppTheme.Light;

		public string RuntimePlatform => Device.Android;

		/// <summary>Runs on the main looper: queued while the host runs Looper.Loop(), otherwise at once.</summary>
		public void BeginInvokeOnMainThread(Action action)
		{
			Looper.MainLooper.Post(action);
		}

		public Ticker CreateTicker()
		{
			return new HeadlessTicker();
		}

		public Assembly[] GetAssemblies()
		{
			return AppDomain.CurrentDomain.GetAssemblies();
		}

		public string GetHash(string input)
		{
			return GetMD5Hash(input);
		}

		public string GetMD5Hash(string input)
		{
			return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
		}

		/// <summary>Android's text sizes in sp.</summary>
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size)
			{
				case NamedSize.Micro:
					return 10;
				case NamedSize.Small:
					return 14;
				case NamedSize.Medium:
					return 17;
				case NamedSize.Large:
					return 22;
				case NamedSize.Body:
					return 16;
				case NamedSize.Caption:
					return 12;
				case NamedSize.Header:
					return 96;
				case NamedSize.Title:
					return 24;
				case NamedSize.Subtitle:
					return 16;
				default:
					return typeof(Button).IsAssignableFrom(targetElementType) || typeof(Label).IsAssignableFrom(targetElementType) ? 14 : 18;
			}
		}

		public Color GetNamedColor(string name)
		{
			return Color.Default;
		}

		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
		{
			return s_httpClient.GetStreamAsync(uri, cancellationToken);
		}

		public IIsolatedStorageFile GetUserStoreForApplication()
		{
			return new IsolatedStorageFile(Path.Combine(global::Xamarin.Forms.Forms.Context.FilesDirPath(), "isolated"));
		}

		/// <summary>No browser on the host: the URI is not opened.</summary>
		public void OpenUriAction(Uri uri)
		{
		}

		/// <summary>Finishes the current activity, as Android does.</summary>
		public void QuitApplication()
		{
			FormsAppCompatActivity.Current?.Finish();
		}

		/// <summary>Nothing is measured: every view asks for no space.</summary>
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
		{
			return new SizeRequest(new Size(0, 0));
		}

		/// <summary>Single-shot timer, started again after each callback that returns true; callbacks run on the main looper.</summary>
		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			Timer timer = null;
			timer = new Timer(_ => BeginInvokeOnMainThread(() =>
			{
				if (callback())
				{
					timer.Change(interval, Timeout.InfiniteTimeSpan);
				}
				else
				{
					timer.Dispose();
				}
			}), null, Timeout.Infinite, Timeout.Infinite);
			timer.Change(interval, Timeout.InfiniteTimeSpan);
		}
	}

	/// <summary>Animation ticks every 16 ms on the main looper while animations run.</summary>
	internal sealed class HeadlessTicker : Ticker
	{
		private Timer _timer;

		protected override void EnableTimer()
		{
			_timer ??= new Timer(_ => Looper.MainLooper.Post(() => SendSignals()), null, 16, 16);
		}

		protected override void DisableTimer()
		{
			_timer?.Dispose();
			_timer = null;
		}
	}

	/// <summary>The stand-in device's screen (see Android.Util.DisplayMetrics): pixels and density-independent size.</summary>
	internal sealed class HeadlessDeviceInfo : DeviceInfo
	{
		private readonly global::Android.Util.DisplayMetrics _metrics;

		public HeadlessDeviceInfo(Context context)
		{
			_metrics = context?.Resources?.DisplayMetrics ?? new global::Android.Util.DisplayMetrics();
			CurrentOrientation = DeviceOrientation.Portrait;
		}

		public override Size PixelScreenSize => new Size(_metrics.WidthPixels, _metrics.HeightPixels);

		public override Size ScaledScreenSize => new Size(_metrics.WidthPixels / ScalingFactor, _metrics.HeightPixels / ScalingFactor);

		public override double ScalingFactor => _metrics.Density;
	}

	/// <summary>The Device.Styles that Android's platform provides, as Label styles.</summary>
	internal sealed class SystemResourcesProvider : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources()
		{
			var dictionary = new ResourceDictionary();
			dictionary[Device.Styles.TitleStyleKey] = LabelStyle(24);
			dictionary[Device.Styles.SubtitleStyleKey] = LabelStyle(16);
			dictionary[Device.Styles.BodyStyleKey] = LabelStyle(16);
			dictionary[Device.Styles.CaptionStyleKey] = LabelStyle(12);
			dictionary[Device.Styles.ListItemTextStyleKey] = LabelStyle(16);
			dictionary[Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14);
			return dictionary;
		}

		private static Style LabelStyle(double fontSize)
		{
			return new Style(typeof(Label))
			{
				Setters = { new Setter { Property = Label.FontSizeProperty, Value = fontSize } },
			};
		}
	}

	/// <summary>Xamarin.Forms' file store (image cache ...) in a folder of the app's files.</summary>
	internal sealed class IsolatedStorageFile : IIsolatedStorageFile
	{
		private readonly string _root;

		public IsolatedStorageFile(string root)
		{
			_root = root;
			Directory.CreateDirectory(root);
		}

		public Task CreateDirectoryAsync(string path)
		{
			Directory.CreateDirectory(Path.Combine(_root, path));
			return Task.CompletedTask;
		}

		public Task<bool> GetDirectoryExistsAsync(string path)
		{
			return Task.FromResult(Directory.Exists(Path.Combine(_root, path)));
		}

		public Task<bool> GetFileExistsAsync(string path)
		{
			return Task.FromResult(File.Exists(Path.Combine(_root, path)));
		}

		public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
		{
			return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Path.Combine(_root, path))));
		}

		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
		{
			return Task.FromResult<Stream>(new FileStream(Path.Combine(_root, path), mode, access));
		}

		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
		{
			return Task.FromResult<Stream>(new FileStream(Path.Combine(_root, path), mode, access, share));
		}
	}

	internal static class ContextPaths
	{
		public static string FilesDirPath(this Context context)
		{
			return (context ?? global::Android.App.Application.Context)?.FilesDir?.Path ?? Path.GetTempPath();
		}
	}
}
