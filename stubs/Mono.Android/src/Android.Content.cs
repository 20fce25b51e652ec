// Stand-in for Mono.Android's Android.Content: Context (with SharedPreferences kept in JSON files and a process-wide broadcast
// registry), ContextWrapper, Intent, IntentFilter, BroadcastReceiver, clipboard and content resolver.
//
// Data folder: the environment variable ANDROID_STANDIN_DATA names it; without it, it is
// ~/.local/share/android-standin/<package name> (or <temp>/android-standin/<package name> when there is no home folder).
// Inside: shared_prefs/<name>.json (SharedPreferences), files/ (internal files), external/files/ (GetExternalFilesDir),
// android_id (the device id). The package name comes from ANDROID_STANDIN_PACKAGE, else from the namespace of the
// Application subclass, lower-cased.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views.InputMethods;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0,
	}

	[Flags]
	public enum ReceiverFlags
	{
		Exported = 2,
		NotExported = 4,
	}

	/// <summary>Where the stand-in keeps the app's data (see the top of this file).</summary>
	internal static class StandInEnvironment
	{
		private static string s_dataDir;

		public static string PackageName
		{
			get
			{
				var name = Environment.GetEnvironmentVariable("ANDROID_STANDIN_PACKAGE");
				if (!string.IsNullOrWhiteSpace(name))
				{
					return name;
				}

				return Application.Context?.GetType().Namespace?.ToLowerInvariant() ?? "app";
			}
		}

		public static string DataDir
		{
			get
			{
				if (s_dataDir == null)
				{
					var dir = Environment.GetEnvironmentVariable("ANDROID_STANDIN_DATA");
					if (string.IsNullOrWhiteSpace(dir))
					{
						var home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
						dir = string.IsNullOrEmpty(home)
							? Path.Combine(Path.GetTempPath(), "android-standin", PackageName)
							: Path.Combine(home, ".local", "share", "android-standin", PackageName);
					}

					Directory.CreateDirectory(dir);
					s_dataDir = dir;
				}

				return s_dataDir;
			}
		}

		public static string SubDir(params string[] parts)
		{
			var dir = Path.Combine(new[] { DataDir }.Concat(parts.Where(p => !string.IsNullOrEmpty(p))).ToArray());
			Directory.CreateDirectory(dir);
			return dir;
		}
	}

	/// <summary>
	/// The app's environment. Application and Activity use these implementations directly; a ContextWrapper with a base
	/// context hands every call to it.
	/// </summary>
	public class Context : Java.Lang.Object
	{
		public const string ClipboardService = "clipboard";
		public const string InputMethodService = "input_method";
		public const string VibratorService = "vibrator";
		public const string WindowService = "window";

		private static readonly Dictionary<string, Java.Lang.Object> s_systemServices = new Dictionary<string, Java.Lang.Object>();
		private static readonly Resources s_resources = new Resources();
		private static readonly PackageManager s_packageManager = new PackageManager();
		private static readonly ContentResolver s_contentResolver = new ContentResolver();

		private Resources.Theme _theme;

		public Context()
		{
		}

		protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public virtual Context ApplicationContext => Application.Context ?? this;

		public virtual string PackageName => StandInEnvironment.PackageName;

		public virtual PackageManager PackageManager => s_packageManager;

		public virtual Resources Resources => s_resources;

		public virtual ContentResolver ContentResolver => s_contentResolver;

		public virtual Resources.Theme Theme => _theme ??= new Resources.Theme();

		public virtual void SetTheme(int resid)
		{
			Theme.ResourceId = resid;
		}

		public virtual Java.Lang.Object GetSystemService(string name)
		{
			lock (s_systemServices)
			{
				if (name == null)
				{
					return null;
				}

				if (!s_systemServices.TryGetValue(name, out var service))
				{
					service = name switch
					{
						ClipboardService => new ClipboardManager(),
						InputMethodService => new InputMethodManager(),
						VibratorService => new Vibrator(),
						WindowService => new Android.Views.WindowManagerImpl(),
						_ => null,
					};
					s_systemServices[name] = service;
				}

				return service;
			}
		}

		public virtual Permission CheckSelfPermission(string permission)
		{
			// Every permission counts as granted here; Android answers Denied for any dangerous
			// permission the user has not granted.
			return Permission.Granted;
		}

		public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			BroadcastRegistry.Register(this, receiver, filter);
			// Android returns the latest sticky broadcast that matches the filter, if there is
			// one; this stub keeps no sticky broadcasts and always returns null.
			return null;
		}

		public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, ReceiverFlags flags)
		{
			return RegisterReceiver(receiver, filter);
		}

		public virtual void UnregisterReceiver(BroadcastReceiver receiver)
		{
			BroadcastRegistry.Unregister(this, receiver);
		}

		/// <summary>Delivers the intent to every receiver registered for its action, at once and in registration order.</summary>
		public virtual void SendBroadcast(Intent intent)
		{
			BroadcastRegistry.Send(intent);
		}

		/// <summary>No other activities or apps exist on the host: the intent goes nowhere.</summary>
		public virtual void StartActivity(Intent intent)
		{
		}

		public virtual Java.IO.File FilesDir => new Java.IO.File(StandInEnvironment.SubDir("files"));

		public virtual Java.IO.File GetExternalFilesDir(string type)
		{
			return new Java.IO.File(StandInEnvironment.SubDir("external", "files", type));
		}

		public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			return SharedPreferences.Get(name);
		}
	}

	/// <summary>
	/// FilesDir, Theme, SetTheme, CheckSelfPermission and StartActivity are not overridden below,
	/// so a wrapper answers them itself even when it has a base context; Android's ContextWrapper
	/// hands these to the base as well.
	/// </summary>
	public class ContextWrapper : Context
	{
		public ContextWrapper(Context @base)
		{
			BaseContext = @base;
		}

		protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Context BaseContext { get; private set; }

		/// <summary>
		/// Without a base context, each member falls back to Context's own implementation;
		/// Android's ContextWrapper throws a NullPointerException when it is used before a base
		/// context is attached.
		/// </summary>
		public override Context ApplicationContext => BaseContext != null ? BaseContext.ApplicationContext : base.ApplicationContext;

		public override string PackageName => BaseContext != null ? BaseContext.PackageName : base.PackageName;

		public override PackageManager PackageManager => BaseContext != null ? BaseContext.PackageManager : base.PackageManager;

		public override Resources Resources => BaseContext != null ? BaseContext.Resources : base.Resources;

		public override ContentResolver ContentResolver => BaseContext != null ? BaseContext.ContentResolver : base.ContentResolver;

		public override Java.Lang.Object GetSystemService(string name)
		{
			return BaseContext != null ? BaseContext.GetSystemService(name) : base.GetSystemService(name);
		}

		public override Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			return BaseContext != null ? BaseContext.RegisterReceiver(receiver, filter) : base.RegisterReceiver(receiver, filter);
		}

		public override void UnregisterReceiver(BroadcastReceiver receiver)
		{
			if (BaseContext != null)
			{
				BaseContext.UnregisterReceiver(receiver);
			}
			else
			{
				base.UnregisterReceiver(receiver);
			}
		}

		public override void SendBroadcast(Intent intent)
		{
			if (BaseContext != null)
			{
				BaseContext.SendBroadcast(intent);
			}
			else
			{
				base.SendBroadcast(intent);
			}
		}

		public override Java.IO.File GetExternalFilesDir(string type)
		{
			return BaseContext != null ? BaseContext.GetExternalFilesDir(type) : base.GetExternalFilesDir(type);
		}

		public override ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			return BaseContext != null ? BaseContext.GetSharedPreferences(name, mode) : base.GetSharedPreferences(name, mode);
		}
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	/// <summary>Receivers registered per context; a broadcast goes to those whose filter names the intent's action.</summary>
	internal static class BroadcastRegistry
	{
		private static readonly List<(Context Context, BroadcastReceiver Receiver, IntentFilter Filter)> s_registrations = new List<(Context, BroadcastReceiver, IntentFilter)>();

		public static void Register(Context context, BroadcastReceiver receiver, IntentFilter filter)
		{
			if (receiver == null || filter == null)
			{
				return;
			}

			lock (s_registrations)
			{
				s_registrations.Add((context, receiver, filter));
			}
		}

		public static void Unregister(Context context, BroadcastReceiver receiver)
		{
			lock (s_registrations)
			{
				// Removing a receiver that was never registered does nothing here; Android throws
				// an IllegalArgumentException for it.
				s_registrations.RemoveAll(r => r.Context == context && r.Receiver == receiver);
			}
		}

		public static void Send(Intent intent)
		{
			if (intent?.Action == null)
			{
				return;
			}

			List<(Context Context, BroadcastReceiver Receiver, IntentFilter Filter)> targets;
			lock (s_registrations)
			{
				// Only the action is compared here; Android also matches the intent's categories,
				// data and type against each filter before delivering.
				targets = s_registrations.Where(r => r.Filter.MatchAction(intent.Action)).ToList();
			}

			foreach (var target in targets)
			{
				target.Receiver.OnReceive(target.Context, intent);
			}
		}
	}

	public class IntentFilter : Java.Lang.Object
	{
		private readonly List<string> _actions = new List<string>();

		public IntentFilter()
		{
		}

		public IntentFilter(string action)
		{
			AddAction(action);
		}

		public void AddAction(string action)
		{
			if (action != null && !_actions.Contains(action))
			{
				_actions.Add(action);
			}
		}

		public bool HasAction(string action)
		{
			return action != null && _actions.Contains(action);
		}

		public bool MatchAction(string action)
		{
			return HasAction(action);
		}

		public int CountActions()
		{
			return _actions.Count;
		}
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionView = "android.intent.action.VIEW";
		public const string CategoryDefault = "android.intent.category.DEFAULT";
		public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
		public const string CategoryLauncher = "android.intent.category.LAUNCHER";
		public const string ExtraStream = "android.intent.extra.STREAM";

		private Bundle _extras;

		public Intent()
		{
		}

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public string Action { get; set; }

		public Android.Net.Uri Data { get; set; }

		/// <summary>Null while the intent has no extras, as on Android.</summary>
		public Bundle Extras => _extras;

		public bool HasExtra(string name)
		{
			return _extras?.ContainsKey(name) == true;
		}

		public string GetStringExtra(string name)
		{
			return _extras?.GetString(name);
		}

		public int GetIntExtra(string name, int defaultValue)
		{
			return HasExtra(name) && _extras.Get(name) is int value ? value : defaultValue;
		}

		public Java.Lang.Object GetParcelableExtra(string name)
		{
			return _extras?.Get(name) as Java.Lang.Object;
		}

		public Java.Lang.Object GetParcelableExtra(string name, Java.Lang.Class clazz)
		{
			var value = GetParcelableExtra(name);
			return value != null && clazz.Type.IsInstanceOfType(value) ? value : null;
		}

		public Intent PutExtra(string name, string value)
		{
			(_extras ??= new Bundle()).PutString(name, value);
			return this;
		}

		public Intent PutExtra(string name, int value)
		{
			(_extras ??= new Bundle()).PutInt(name, value);
			return this;
		}

		public Intent PutExtra(string name, bool value)
		{
			(_extras ??= new Bundle()).PutBoolean(name, value);
			return this;
		}

		public Intent PutExtra(string name, IParcelable value)
		{
			(_extras ??= new Bundle()).PutParcelable(name, value);
			return this;
		}
	}

	public class ActivityNotFoundException : Android.Util.AndroidRuntimeException
	{
		public ActivityNotFoundException(string message) : base(message)
		{
		}
	}

	public sealed class ClipData : Java.Lang.Object
	{
		private ClipData(string label, string text)
		{
			Label = label;
			Text = text;
		}

		public string Label { get; }

		public string Text { get; }

		public static ClipData NewPlainText(string label, string text)
		{
			return new ClipData(label, text);
		}
	}

	/// <summary>The process's clipboard.</summary>
	public class ClipboardManager : Java.Lang.Object
	{
		public ClipData PrimaryClip { get; set; }
	}

	/// <summary>Opens file: URIs and plain paths on the host's file system.</summary>
	public class ContentResolver : Java.Lang.Object
	{
		public Stream OpenInputStream(Android.Net.Uri uri)
		{
			var path = uri?.Path;
			if (string.IsNullOrEmpty(path) || uri.Scheme != null && uri.Scheme != "file")
			{
				throw new Java.IO.FileNotFoundException(uri?.ToString());
			}

			try
			{
				return File.OpenRead(path);
			}
			catch (IOException ex)
			{
				throw new Java.IO.FileNotFoundException(ex.Message);
			}
		}
	}

	public interface ISharedPreferences : Android.Runtime.IJavaObject
	{
		IDictionary<string, object> All { get; }

		bool GetBoolean(string key, bool defValue);

		int GetInt(string key, int defValue);

		string GetString(string key, string defValue);

		bool Contains(string key);

		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
	{
		ISharedPreferencesEditor PutBoolean(string key, bool value);

		ISharedPreferencesEditor PutInt(string key, int value);

		ISharedPreferencesEditor PutString(string key, string value);

		ISharedPreferencesEditor Remove(string key);

		ISharedPreferencesEditor Clear();

		void Apply();

		bool Commit();
	}

	/// <summary>
	/// Preferences of one name, kept in shared_prefs/&lt;name&gt;.json of the data folder as one JSON object (booleans,
	/// numbers and strings). One instance per name; an editor's changes reach memory and file on Apply/Commit.
	/// </summary>
	internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		private static readonly Dictionary<string, SharedPreferences> s_instances = new Dictionary<string, SharedPreferences>();

		private readonly string _path;
		private readonly Dictionary<string, object> _values;

		private SharedPreferences(string path)
		{
			_path = path;
			_values = Load(path);
		}

		public static SharedPreferences Get(string name)
		{
			var path = Path.Combine(StandInEnvironment.SubDir("shared_prefs"), (name ?? "default") + ".json");
			lock (s_instances)
			{
				if (!s_instances.TryGetValue(path, out var preferences))
				{
					preferences = new SharedPreferences(path);
					s_instances[path] = preferences;
				}

				return preferences;
			}
		}

		public IDictionary<string, object> All
		{
			get
			{
				lock (_values)
				{
					return new Dictionary<string, object>(_values);
				}
			}
		}

		public bool GetBoolean(string key, bool defValue)
		{
			// For this getter and the next two, a value of another type under the key gives
			// defValue here, where Android throws a ClassCastException. A number beyond the int
			// range is loaded as a long, so GetInt gives defValue for it.
			return TryGet(key, out var value) && value is bool b ? b : defValue;
		}

		public int GetInt(string key, int defValue)
		{
			return TryGet(key, out var value) && value is int i ? i : defValue;
		}

		public string GetString(string key, string defValue)
		{
			return TryGet(key, out var value) && value is string s ? s : defValue;
		}

		public bool Contains(string key)
		{
			return TryGet(key, out _);
		}

		public ISharedPreferencesEditor Edit()
		{
			return new Editor(this);
		}

		private bool TryGet(string key, out object value)
		{
			lock (_values)
			{
				value = null;
				return key != null && _values.TryGetValue(key, out value);
			}
		}

		private void Write(Dictionary<string, object> changes, ISet<string> removals, bool clear)
		{
			lock (_values)
			{
				if (clear)
				{
					_values.Clear();
				}

				// Removals run before puts, so a key that is both removed and put in one editor
				// keeps the put value whatever the call order. For example, PutInt("a", 1) then
				// Remove("a") leaves a = 1, while on Android the later call wins and a would be
				// gone.
				foreach (var key in removals)
				{
					_values.Remove(key);
				}

				foreach (var change in changes)
				{
					if (change.Value == null)
					{
						_values.Remove(change.Key);
					}
					else
					{
						_values[change.Key] = change.Value;
					}
				}

				Save();
			}
		}

		private static Dictionary<string, object> Load(string path)
		{
			var values = new Dictionary<string, object>();
			if (!File.Exists(path))
			{
				return values;
			}

			using var document = JsonDocument.Parse(File.ReadAllText(path));
			foreach (var property in document.RootElement.EnumerateObject())
			{
				var element = property.Value;
				switch (element.ValueKind)
				{
					case JsonValueKind.True:
					case JsonValueKind.False:
						values[property.Name] = element.GetBoolean();
						break;
					case JsonValueKind.Number:
						if (element.TryGetInt32(out var i))
						{
							values[property.Name] = i;
						}
						else if (element.TryGetInt64(out var l))
						{
							values[property.Name] = l;
						}
						else
						{
							values[property.Name] = element.GetSingle();
						}

						break;
					case JsonValueKind.String:
						values[property.Name] = element.GetString();
						break;
				}
			}

			return values;
		}

		private void Save()
		{
			var temp = _path + ".tmp";
			using (var stream = File.Create(temp))
			using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
			{
				writer.WriteStartObject();
				foreach (var entry in _values)
				{
					switch (entry.Value)
					{
						case bool b:
							writer.WriteBoolean(entry.Key, b);
							break;
						case int i:
							writer.WriteNumber(entry.Key, i);
							break;
						case long l:
							writer.WriteNumber(entry.Key, l);
							break;
						case float f:
							writer.WriteNumber(entry.Key, f);
							break;
						default:
							writer.WriteString(entry.Key, entry.Value.ToString());
							break;
					}
				}

				writer.WriteEndObject();
			}

			File.Move(temp, _path, true);
		}

		private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			private readonly SharedPreferences _owner;
			private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
			private readonly HashSet<string> _removals = new HashSet<string>();
			private bool _clear;

			public Editor(SharedPreferences owner)
			{
				_owner = owner;
			}

			public ISharedPreferencesEditor PutBoolean(string key, bool value)
			{
				_changes[key] = value;
				return this;
			}

			public ISharedPreferencesEditor PutInt(string key, int value)
			{
				_changes[key] = value;
				return this;
			}

			public ISharedPreferencesEditor PutString(string key, string value)
			{
				_changes[key] = value;
				return this;
			}

			public ISharedPreferencesEditor Remove(string key)
			{
				_removals.Add(key);
				return this;
			}

			public ISharedPreferencesEditor Clear()
			{
				_clear = true;
				return this;
			}

			public void Apply()
			{
				// Apply writes the file at once on the calling thread; Android's apply updates
				// memory at once and writes to disk in the background.
				Commit();
			}

			public bool Commit()
			{
				// The editor keeps its changes after a commit, so committing it again reapplies
				// them all over anything written in between; Android empties an editor once it
				// commits. A failed file write throws here rather than returning false.
				_owner.Write(_changes, _removals, _clear);
				return true;
			}
		}
	}
}
