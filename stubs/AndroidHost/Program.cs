// Stand-in for Android itself: starts the app as Android would and shows it on a text screen (see TextScreen).
using System;
using System.IO;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using CYLATRO.WMS.MobileApp.Xamarin.Android;
using View = Android.Views.View;

namespace AndroidHost
{
	/// <summary>
	/// Does Android's part: creates the [Application] and calls OnCreate, creates the launcher activity and runs its
	/// lifecycle with the intent named on the command line (a URI to view, or a file sent to the app), then reads commands
	/// from standard input (see TextScreen) and prints the page after each one.
	/// The main thread runs the main looper; commands are posted to it, as input events are on a device.
	/// </summary>
	public static class Program
	{
		private static readonly TimeSpan Settle = TimeSpan.FromMilliseconds(1000);
		private static readonly TimeSpan MaxWait = TimeSpan.FromSeconds(10);

		public static int Main(string[] args)
		{
			Looper.PrepareMainLooper();
			Toast.Shown += (sender, e) => Console.WriteLine("toast: " + TextOf(((Toast)sender).View));

			MainActivity activity = null;
			TextScreen screen = null;
			var input = new Thread(() =>
			{
				while (!Looper.MainLooper.IsLooping)
				{
					Thread.Sleep(10);
				}

				// Android starts the app on its main thread, inside the main loop.
				var started = OnMain(() =>
				{
					var application = new MainApplication(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
					application.OnCreate();

					activity = new MainActivity();
					if (args.Length > 0)
					{
						activity.Intent = args[0].Contains("://")
							? new Intent(Intent.ActionView, Android.Net.Uri.Parse(args[0]))
							: new Intent(Intent.ActionSend).PutExtra(Intent.ExtraStream, Android.Net.Uri.Parse(Path.GetFullPath(args[0])));
					}

					activity.PerformCreate(null);
					activity.PerformStart();
					activity.PerformResume();

					screen = new TextScreen(
						code => activity.SendBroadcast(new Intent(DefaultBarcodeScanReceiver.IntentAction).PutExtra("barcode_string", code)),
						() => activity.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back)));
					return (string)null;
				});
				if (started != null)
				{
					Console.WriteLine(started);
					Looper.MainLooper.Quit();
					return;
				}

				Console.Write(WaitForScreen(screen));
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					Console.WriteLine("> " + line);
					var message = OnMain(() => screen.Act(line));
					if (message != null)
					{
						Console.WriteLine(message);
					}

					Console.Write(WaitForScreen(screen));
				}

				OnMain(() =>
				{
					activity.PerformPause();
					activity.PerformStop();
					activity.PerformDestroy();
					return (string)null;
				});
				Looper.MainLooper.Quit();
			});
			input.Start();

			Looper.MainLooper.Loop();
			return 0;
		}

		/// <summary>
		/// Renders until the screen stays the same for a moment, so that the work a command started has shown.
		/// </summary>
		private static string WaitForScreen(TextScreen screen)
		{
			var started = DateTime.UtcNow;
			var shown = OnMain(screen.Render);
			var stableSince = DateTime.UtcNow;
			while (DateTime.UtcNow - stableSince < Settle && DateTime.UtcNow - started < MaxWait)
			{
				Thread.Sleep(50);
				var now = OnMain(screen.Render);
				if (now != shown)
				{
					shown = now;
					stableSince = DateTime.UtcNow;
				}
			}

			return shown;
		}

		private static string OnMain(Func<string> action)
		{
			string result = null;
			Exception error = null;
			using (var done = new ManualResetEventSlim())
			{
				Looper.MainLooper.Post(() =>
				{
					try
					{
						result = action();
					}
					catch (Exception ex)
					{
						error = ex;
					}
					finally
					{
						done.Set();
					}
				});
				done.Wait();
			}

			return error == null ? result : "error: " + error.Message;
		}

		private static string TextOf(View view)
		{
			switch (view)
			{
				case TextView textView:
					return textView.Text;
				case ViewGroup group:
					var text = string.Empty;
					for (var i = 0; i < group.ChildCount; i++)
					{
						text += TextOf(group.GetChildAt(i));
					}

					return text;
				default:
					return string.Empty;
			}
		}
	}
}
