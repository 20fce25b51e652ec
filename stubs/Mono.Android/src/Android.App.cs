// Stand-in for Mono.Android's Android.App: Application and Activity, with lifecycle entry points for a host
// (Android's part), and the manifest attributes.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
	/// <summary>The app's process-wide context. The first Application created becomes Application.Context.</summary>
	public class Application : ContextWrapper
	{
		private static Context s_context;

		public Application() : base((Context)null)
		{
			s_context ??= this;
		}

		protected Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			s_context ??= this;
		}

		public static Context Context => s_context;

		public override Context ApplicationContext => this;

		public virtual void OnCreate()
		{
		}
	}

	/// <summary>
	/// A screen of the app. Android calls the protected lifecycle methods; a host does so through the Perform... methods
	/// (Android's own names), in Android's order: PerformCreate, PerformStart, PerformResume ... PerformPause, PerformStop,
	/// PerformDestroy.
	/// </summary>
	public class Activity : ContextWrapper
	{
		private Window _window;
		private LayoutInflater _layoutInflater;

		public Activity() : base((Context)null)
		{
		}

		protected Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>The intent that started the activity; a host may set it before PerformCreate.</summary>
		public Intent Intent { get; set; } = new Intent(Intent.ActionMain);

		public bool IsFinishing { get; private set; }

		public bool IsDestroyed { get; private set; }

		public Window Window => _window ??= new Window(this);

		public LayoutInflater LayoutInflater => _layoutInflater ??= new LayoutInflater(this);

		public View CurrentFocus { get; set; }

		public override Context ApplicationContext => Application.Context ?? this;

		public View FindViewById(int id)
		{
			return null;
		}

		public T FindViewById<T>(int id) where T : View
		{
			return null;
		}

		public virtual void Finish()
		{
			IsFinishing = true;
		}

		/// <summary>Builds the callback's menu and shows the mode until it is finished.</summary>
		public ActionMode StartActionMode(ActionMode.ICallback callback)
		{
			var mode = new ActionMode(callback);
			if (!callback.OnCreateActionMode(mode, mode.Menu))
			{
				return null;
			}

			callback.OnPrepareActionMode(mode, mode.Menu);
			return mode;
		}

		public void PerformCreate(Bundle savedInstanceState)
		{
			Looper.PrepareMainLooper();
			OnCreate(savedInstanceState);
		}

		public void PerformStart()
		{
			OnStart();
		}

		public void PerformResume()
		{
			OnResume();
		}

		public void PerformPause()
		{
			OnPause();
		}

		public void PerformStop()
		{
			OnStop();
		}

		public void PerformDestroy()
		{
			OnDestroy();
			IsDestroyed = true;
		}

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		protected virtual void OnStop()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		/// <summary>Back finishes the activity, as Android's default does.</summary>
		public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			if (keyCode == Keycode.Back)
			{
				OnBackPressed();
				return true;
			}

			return false;
		}

		public virtual bool OnKeyLongPress(Keycode keyCode, KeyEvent e)
		{
			return false;
		}

		public virtual void OnBackPressed()
		{
			Finish();
		}

		public virtual bool OnCreateOptionsMenu(IMenu menu)
		{
			return true;
		}

		public virtual bool OnPrepareOptionsMenu(IMenu menu)
		{
			return true;
		}

		public virtual void OnLowMemory()
		{
		}

		public virtual void OnTrimMemory(TrimMemory level)
		{
		}

		public virtual void OnConfigurationChanged(Configuration newConfig)
		{
		}

		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
		public bool Debuggable { get; set; }

		public string Label { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }

		public string Theme { get; set; }

		public bool MainLauncher { get; set; }

		public ConfigChanges ConfigurationChanges { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; }

		public string[] Categories { get; set; }

		public string DataPathPattern { get; set; }

		public string DataScheme { get; set; }
	}
}

namespace Android.App
{
	public class Dialog : Java.Lang.Object
	{
	}
}
