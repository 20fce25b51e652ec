using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.MobileApp.Core;
using IBluetoothControllerService = CYLATRO.MobileApp.Shared.Core.Service.IBluetoothControllerService;
using CYLATRO.WMS.MobileApp.Service;
using ServiceProvider = CYLATRO.MobileApp.Shared.Xamarin.ServiceProvider;

namespace ClientLib.Tests
{
	/// <summary>SharedPreferences in memory.</summary>
	internal sealed class MemoryStorage : IStorage
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		/// <summary>
		/// A missing key or a stored value of another type yields the default: after SaveInt("a",
		/// 3), LoadString("a", "x") returns "x". A stored null also gives the default, because null
		/// never matches the type pattern.
		/// </summary>
		private T Load<T>(string key, T defaultValue) => _values.TryGetValue(key, out var value) && value is T t ? t : defaultValue;

		public bool LoadBool(string key, bool defaultValue = false) => Load(key, defaultValue);
		public int LoadInt(string key, int defaultValue = 0) => Load(key, defaultValue);
		public string LoadString(string key, string defaultValue = null) => Load(key, defaultValue);
		public TInstanceType LoadObject<TInstanceType>(string key) where TInstanceType : class => Load<TInstanceType>(key, null);
		public object LoadObject(string key) => Load<object>(key, null);
		public void SaveBool(string key, bool value) => _values[key] = value;
		public void SaveInt(string key, int value) => _values[key] = value;
		public void SaveString(string key, string value) => _values[key] = value;
		public void SaveObject(string key, object value) => _values[key] = value;
		public Task<bool> SaveImageAsync(byte[] image, uint width, uint height) => Task.FromResult(false);
		public IEnumerable<string> GetAllKeys() => _values.Keys.ToList();
		public void DeleteKey(string key) => _values.Remove(key);
	}

	/// <summary>The UI thread is the calling thread.</summary>
	internal sealed class InlineDispatcher : IMainThreadDispatcher
	{
		/// <summary>
		/// Runs the work at once on the caller, and InvokeAsync hands back the function's own task,
		/// so nothing is queued.
		/// </summary>
		public void Invoke(Action action) => action();
		public Task InvokeAsync(Func<Task> func) => func();
	}

	/// <summary>A platform part with no effect here (screen, vibration, log): every call does nothing.</summary>
	public class Silent : DispatchProxy
	{
		protected override object Invoke(MethodInfo targetMethod, object[] args)
		{
			var type = targetMethod.ReturnType;
			if (type == typeof(Task)) return Task.CompletedTask;
			// The task's result type is known only at run time, so Task.FromResult is closed over
			// it by reflection: Task<bool> completes with false, Task<string> with null.
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
			{
				var result = type.GetGenericArguments()[0];
				return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result)
					.Invoke(null, new[] { result.IsValueType ? Activator.CreateInstance(result) : null });
			}
			// Void counts as a value type but cannot be instantiated, hence its exclusion; other
			// value types get their zero value, and references get null.
			return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
		}

		/// <summary>Registers the platform part as one that does nothing.</summary>
		public static void Register<T>(ServiceProvider serviceProvider) where T : class
		{
			// One proxy is made per registration, so each resolve of T returns this same instance.
			var silent = DispatchProxy.Create<T, Silent>();
			serviceProvider.Register(() => silent);
		}

		/// <summary>Registers the platform parts that no test plays (log, sound, vibration, popups ...) as doing nothing.</summary>
		public static void RegisterPlatform(ServiceProvider serviceProvider)
		{
			Register<ILogger>(serviceProvider);
			Register<ILogManager>(serviceProvider);
			Register<IVibrationService>(serviceProvider);
			Register<ITextBroadcaster>(serviceProvider);
			Register<ITextToSpeechBroadcaster>(serviceProvider);
			Register<ISoundPlayer>(serviceProvider);
			Register<IKeyboardVisibilityChanger>(serviceProvider);
			Register<IScreenshotService>(serviceProvider);
			Register<IPlatformInternationalization>(serviceProvider);
			Register<IBluetoothControllerService>(serviceProvider);
			Register<IPopupPresenter>(serviceProvider);
			Register<IActionSheetPresenter>(serviceProvider);
			Register<IProgressPresenter>(serviceProvider);
			Register<IPackageManagePresenter>(serviceProvider);
			Register<ISharePresenter>(serviceProvider);
			Register<ICameraPresenter>(serviceProvider);
			Register<IPermissionPresenter>(serviceProvider);
		}
	}
}
