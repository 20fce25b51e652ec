// Stand-in for Mono.Android's Android.Media (SoundPool) and Android.Speech.Tts (TextToSpeech). The host plays no sound
// and speaks no text: loading and playing give ids as on a device, the speech engine reports a successful start.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Android.Media
{
	public enum Stream
	{
		Notification = 5,
	}

	public enum AudioUsageKind
	{
		Notification = 5,
	}

	public enum AudioContentType
	{
		Sonification = 4,
	}

	public class AudioAttributes : Java.Lang.Object
	{
		private AudioAttributes()
		{
		}

		public class Builder : Java.Lang.Object
		{
			public Builder SetUsage(AudioUsageKind usage)
			{
				return this;
			}

			public Builder SetContentType(AudioContentType contentType)
			{
				return this;
			}

			public AudioAttributes Build()
			{
				return new AudioAttributes();
			}
		}
	}

	public class SoundPool : Java.Lang.Object
	{
		private int _nextSoundId;
		private int _nextStreamId;

		public SoundPool(int maxStreams, Stream streamType, int srcQuality)
		{
		}

		public int Load(Context context, int resId, int priority)
		{
			// Any resId gets a new id and counts as loaded at once, while Android loads
			// asynchronously and Play gives 0 until loading completes.
			return Interlocked.Increment(ref _nextSoundId);
		}

		/// <summary>A stream id for a loaded sound, 0 otherwise.</summary>
		public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
		{
			return soundID > 0 && soundID <= _nextSoundId ? Interlocked.Increment(ref _nextStreamId) : 0;
		}

		public class Builder : Java.Lang.Object
		{
			private int _maxStreams = 1;

			public Builder SetAudioAttributes(AudioAttributes attributes)
			{
				return this;
			}

			public Builder SetMaxStreams(int maxStreams)
			{
				_maxStreams = maxStreams;
				return this;
			}

			public SoundPool Build()
			{
				return new SoundPool(_maxStreams, Stream.Notification, 0);
			}
		}
	}
}

namespace Android.Speech.Tts
{
	public enum OperationResult
	{
		Stopped = -2,
		Error = -1,
		Success = 0,
	}

	public enum QueueMode
	{
		Flush = 0,
		Add = 1,
	}

	public enum LanguageAvailableResult
	{
		NotSupported = -2,
		MissingData = -1,
		Available = 0,
		CountryAvailable = 1,
		CountryVarAvailable = 2,
	}

	public class TextToSpeech : Java.Lang.Object
	{
		/// <summary>The engine reports its start to the listener afterwards, on the main looper, as Android does.</summary>
		public TextToSpeech(Context context, IOnInitListener listener)
		{
			Task.Run(() => Looper.MainLooper.Post(() => listener?.OnInit(OperationResult.Success)));
		}

		public bool IsSpeaking => false;

		public ICollection<Java.Util.Locale> AvailableLanguages => new List<Java.Util.Locale> { Java.Util.Locale.Default };

		public OperationResult Stop()
		{
			return OperationResult.Success;
		}

		public OperationResult Speak(string text, QueueMode queueMode, Bundle @params, string utteranceId)
		{
			return OperationResult.Success;
		}

		public OperationResult Speak(string text, QueueMode queueMode, IDictionary<string, string> @params)
		{
			return OperationResult.Success;
		}

		public LanguageAvailableResult SetLanguage(Java.Util.Locale loc)
		{
			// Every locale is reported Available, even where Android would return MissingData or
			// NotSupported.
			return LanguageAvailableResult.Available;
		}

		public interface IOnInitListener : Android.Runtime.IJavaObject
		{
			void OnInit(OperationResult status);
		}
	}
}
