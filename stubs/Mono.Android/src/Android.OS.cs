// Stand-in for Mono.Android's Android.OS: device build facts, Bundle, the main Looper, the vibrator.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
	public enum BuildVersionCodes
	{
		GingerbreadMr1 = 10,
		Lollipop = 21,
		M = 23,
		N = 24,
		NMr1 = 25,
		O = 26,
		P = 28,
		Q = 29,
		S = 31,
		Tiramisu = 33,
	}

	/// <summary>The stand-in device: a headless Android 13 (API 33) phone.</summary>
	public static class Build
	{
		public static string Brand => "generic";

		public static string Model => "Headless";

		public static string Device => "headless";

		public static string Display => "stand-in";

		public static string Manufacturer => "generic";

		public static string Product => "headless";

		public static class VERSION
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;

			public static string Release => "13";
		}
	}

	public interface IParcelable : Android.Runtime.IJavaObject
	{
	}

	public interface IBinder : Android.Runtime.IJavaObject
	{
	}

	/// <summary>Key-value bag of an Intent's extras or an activity's saved state.</summary>
	public sealed class Bundle : Java.Lang.Object
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public ICollection<string> KeySet()
		{
			return _values.Keys;
		}

		public bool ContainsKey(string key)
		{
			return key != null && _values.ContainsKey(key);
		}

		public int GetInt(string key)
		{
			return Get(key) is int value ? value : 0;
		}

		public bool GetBoolean(string key)
		{
			return Get(key) is bool value && value;
		}

		public string GetString(string key)
		{
			return Get(key) as string;
		}

		public object Get(string key)
		{
			return key != null && _values.TryGetValue(key, out var value) ? value : null;
		}

		public void PutInt(string key, int value)
		{
			_values[key] = value;
		}

		public void PutBoolean(string key, bool value)
		{
			_values[key] = value;
		}

		public void PutString(string key, string value)
		{
			_values[key] = value;
		}

		public void PutParcelable(string key, IParcelable value)
		{
			_values[key] = value;
		}
	}

	public sealed class ParcelUuid : Java.Lang.Object
	{
		public ParcelUuid(Java.Util.UUID uuid)
		{
			Uuid = uuid;
		}

		public Java.Util.UUID Uuid { get; }
	}

	/// <summary>
	/// The main thread's message loop. The main thread is the one that called PrepareMainLooper (Forms.Init and the
	/// activity's first lifecycle call do so). A host that wants Android's threading runs Loop() on that thread and hands
	/// work in with Post; while the loop runs it is also that thread's SynchronizationContext. Without a running loop,
	/// posted work runs at once on the posting thread.
	/// </summary>
	public sealed class Looper : Java.Lang.Object
	{
		private static readonly Looper s_mainLooper = new Looper();

		[ThreadStatic]
		private static Looper t_looper;

		private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
		private volatile bool _looping;

		private Looper()
		{
		}

		public static Looper MainLooper => s_mainLooper;

		public Thread Thread { get; private set; }

		/// <summary>True while Loop() runs.</summary>
		public bool IsLooping => _looping;

		public static Looper MyLooper()
		{
			return s_mainLooper.Thread == Thread.CurrentThread ? s_mainLooper : t_looper;
		}

		/// <summary>Makes the calling thread the main thread (first call wins).</summary>
		public static void PrepareMainLooper()
		{
			lock (s_mainLooper)
			{
				if (s_mainLooper.Thread == null)
				{
					s_mainLooper.Thread = Thread.CurrentThread;
				}
			}
		}

		/// <summary>Runs posted work on the calling (main) thread until Quit().</summary>
		public void Loop()
		{
			PrepareMainLooper();
			if (Thread != Thread.CurrentThread)
			{
				throw new InvalidOperationException("Loop() runs on the main looper's thread only");
			}

			var previousContext = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
			_looping = true;
			try
			{
				foreach (var action in _queue.GetConsumingEnumerable())
				{
					action();
				}
			}
			finally
			{
				_looping = false;
				SynchronizationContext.SetSynchronizationContext(previousContext);
			}
		}

		public void Quit()
		{
			_queue.CompleteAdding();
		}

		/// <summary>Queues the action for the loop; while no loop runs, it runs at once on the calling thread.</summary>
		public void Post(Action action)
		{
			if (!_looping)
			{
				action();
				return;
			}

			_queue.Add(action);
		}

		private sealed class LooperSynchronizationContext : SynchronizationContext
		{
			private readonly Looper _looper;

			public LooperSynchronizationContext(Looper looper)
			{
				_looper = looper;
			}

			public override void Post(SendOrPostCallback d, object state)
			{
				_looper._queue.Add(() => d(state));
			}

			public override void Send(SendOrPostCallback d, object state)
			{
				if (Thread.CurrentThread == _looper.Thread)
				{
					d(state);
					return;
				}

				using (var done = new ManualResetEventSlim())
				{
					_looper._queue.Add(() =>
					{
						try
						{
							d(state);
						}
						finally
						{
							done.Set();
						}
					});
					done.Wait();
				}
			}

			public override SynchronizationContext CreateCopy()
			{
				return this;
			}
		}
	}

	public sealed class VibrationEffect : Java.Lang.Object
	{
		public const int DefaultAmplitude = -1;

		private VibrationEffect()
		{
		}

		public static VibrationEffect CreateOneShot(long milliseconds, int amplitude)
		{
			return new VibrationEffect();
		}
	}

	/// <summary>The host has no vibrator: HasVibrator is false and Vibrate does nothing.</summary>
	public class Vibrator : Java.Lang.Object
	{
		public bool HasVibrator => false;

		public void Vibrate(VibrationEffect vibe)
		{
		}

		public void Vibrate(long milliseconds)
		{
		}
	}
}
