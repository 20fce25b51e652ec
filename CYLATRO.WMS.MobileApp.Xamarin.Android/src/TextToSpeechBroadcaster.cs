/*
 * Speaks text through Android TextToSpeech and creates the engine on the first request. That first
 * BroadcastTextToSpeech call only stores the text and starts the engine; OnInit then applies the
 * language and speaks the stored text. Later calls speak at once. UpdateCultureInfo sets the
 * language, and each new utterance flushes whatever is still being spoken.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    using System;
    using System.Globalization;
    using System.Linq;
    using global::Android.Content;
    using global::Android.OS;
    using global::Android.Speech.Tts;
    using Java.Util;
    using CYLATRO.MobileApp.Shared.Xamarin.Android;
    using WMS.MobileApp.Core;

    public class TextToSpeechBroadcaster : Java.Lang.Object, ITextToSpeechBroadcaster, TextToSpeech.IOnInitListener
    {
	    private readonly Context _context;
	    private Locale _locale;
	    /// <summary>
	    /// Holds the latest requested text, so OnInit can speak it once the engine is ready.
	    /// </summary>
	    private string _toSpeak;
	    private TextToSpeech _speaker;

        public TextToSpeechBroadcaster(Context context)
	    {
		    _context = context ?? throw new ArgumentNullException(nameof(context));
        }

	    private void LetTheSeakerSpeak()
	    {
            // Speech is skipped while no live main activity exists, even though the engine itself
            // uses the application context.
            if (!(MainApplication.Instance.CurrentMainActivity is {} activity) ||
                activity.IsDestroyed ||
                activity.IsFinishing)
            {
                return;
            }

		    if (_speaker == null)
		    {
			    return;
		    }

		    if (_speaker.IsSpeaking)
		    {
			    _speaker.Stop();
		    }

#pragma warning disable S1133 //Deprecated methods should be removed
		    if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
		    {
			    // Flush drops queued utterances. API 21 and later use the overload that takes an
			    // utterance id, passed here as null.
			    _speaker.Speak(_toSpeak, QueueMode.Flush, null, null);
		    }
		    else
		    {
			    _speaker.Speak(_toSpeak, QueueMode.Flush, null);
		    }
#pragma warning restore S1133 //Deprecated methods should be removed
	    }
	    
	    private void UpdateLocale()
	    {
		    try 
		    {
			    if (_speaker == null || _locale == null) 
			    {
				    return;
			    }

			    // Returns here only on exact support. Otherwise, for example when a plain "de"
			    // locale reports anything but Available, the first available locale with the same
			    // ISO3Language is used. Errors are ignored, leaving the previous language in
			    // place.
			    if (_speaker.SetLanguage(_locale) == LanguageAvailableResult.Available) 
			    {
				    return;
			    }

			    var availableLanguages = _speaker.AvailableLanguages;
			    var newLocale = availableLanguages?.FirstOrDefault(l => l.ISO3Language == _locale.ISO3Language);

			    if (newLocale != null)
			    {
				    _speaker.SetLanguage(newLocale);
			    }
		    } 
		    catch 
		    {
			    //Not do anything.
		    }
	    }
	    
	    public void OnInit(OperationResult status)
	    {
		    // A failed initialization leaves the stored text unspoken.
		    if (status.Equals(OperationResult.Success))
		    {
			    UpdateLocale();
			    this.LetTheSeakerSpeak();
		    }
	    }
	    
	    public void BroadcastTextToSpeech(string text)
	    {
		    this._toSpeak = text;

		    if (_speaker == null)
		    {
			    _speaker = new TextToSpeech(this._context.ApplicationContext, this);
			    // The locale is applied here only if one is already set; OnInit applies it again
			    // once the engine is ready.
			    UpdateLocale();
		    }
		    else
		    {
			    this.LetTheSeakerSpeak();
		    }
	    }

	    public void UpdateCultureInfo(CultureInfo ci)
	    {
		    try
		    {
			    // Only the two-letter language is kept, so the culture's region is dropped.
			    _locale = new Locale(ci.TwoLetterISOLanguageName);
		    }
		    catch 
		    {
			    //Not do anything.
		    }
		
		    UpdateLocale();
	    }
	}
}
