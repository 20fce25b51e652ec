// Stand-in for Xamarin.Forms.Platform.Android's FormsAppCompatActivity: keeps the loaded Xamarin.Forms Application as
// Application.Current and passes the activity's lifecycle on to it (start, sleep, resume) and the Back key to its pages.
using System;
using Android.OS;
using AndroidX.AppCompat.App;

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : AppCompatActivity
	{
		private Application _application;
		private bool _started;
		private bool _stopped;

		public FormsAppCompatActivity()
		{
		}

		protected FormsAppCompatActivity(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>The activity that was created last and is not destroyed.</summary>
		internal static FormsAppCompatActivity Current { get; private set; }

		protected void LoadApplication(Application application)
		{
			_application = application ?? throw new ArgumentNullException(nameof(application));
			Application.Current = application;
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			Current = this;
			base.OnCreate(savedInstanceState);
		}

		/// <summary>The first start starts the application; a start after a stop resumes it.</summary>
		protected override void OnStart()
		{
			base.OnStart();
			if (_application == null)
			{
				return;
			}

			if (!_started)
			{
				_started = true;
				_application.SendStart();
			}
			else if (_stopped)
			{
				_application.SendResume();
			}

			_stopped = false;
		}

		protected override void OnStop()
		{
			base.OnStop();
			if (_application != null && _started && !_stopped)
			{
				_stopped = true;
				_application.SendSleep();
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (Current == this)
			{
				Current = null;
			}
		}

		/// <summary>The current page handles Back first; otherwise Android's default finishes the activity.</summary>
		public override void OnBackPressed()
		{
			if (_application?.MainPage?.SendBackButtonPressed() == true)
			{
				return;
			}

			base.OnBackPressed();
		}
	}
}
