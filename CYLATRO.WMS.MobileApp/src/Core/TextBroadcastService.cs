/*
 * Sends one user message to several outputs: the on-screen text, speech, a type-specific sound,
 * and vibration on errors. Broadcast logs the message, shows non-null text on the main thread, and
 * picks a sound from the type. It then either speaks the text (with the sound first) or only plays
 * the sound, depending on SpeakerEnabled. The last spoken text is stored so RepeatLastBroadcast
 * can speak it again. All calls to the platform outputs go through the main-thread dispatcher,
 * except the repeat.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Service;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class TextBroadcastService : ITextBroadcastService
    {
        private readonly ILogger _logger;
        private readonly ITextBroadcaster _textBroadcaster;
        private readonly ITextToSpeechBroadcaster _textToSpeechBroadcaster;
        private readonly ISettingsData _settingsData;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly ISoundPlayService _soundPlayService;
        private readonly IVibrationService _vibrationService;

        /// <summary>
        /// Holds the last text sent to speech, already stripped of quotes. It stays null until the
        /// first spoken broadcast and is read by RepeatLastBroadcast.
        /// </summary>
        private string _lastBroadcastTextToSpeech;

        public TextBroadcastService(ITextBroadcaster textBroadcaster, ITextToSpeechBroadcaster textToSpeechBroadcaster, ISettingsData settingsData,
            IMainThreadDispatcher mainThreadDispatcher, ILogger logger, ISoundPlayService soundPlayService, IVibrationService vibrationService)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _textBroadcaster = textBroadcaster ?? throw new ArgumentNullException(nameof(textBroadcaster));
            _textToSpeechBroadcaster = textToSpeechBroadcaster ?? throw new ArgumentNullException(nameof(textToSpeechBroadcaster));
            _settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            _mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            _soundPlayService = soundPlayService ?? throw new ArgumentNullException(nameof(soundPlayService));
            _vibrationService = vibrationService ?? throw new ArgumentNullException(nameof(vibrationService));
        }

        /// <summary>
        /// The text is recorded before dispatching, so a repeat request finds it even before speech
        /// starts. The ContinueWith here has no continuation options, so speech follows even if the
        /// sound task faulted.
        /// </summary>
        private void BroadcastTextToSpeech(string speakText, SoundPlaySound? sound = null)
        {
            _lastBroadcastTextToSpeech = speakText;
            if (sound != null)
            {
                _mainThreadDispatcher.Invoke(() =>
                {
                    // Workaround, Speak and play libraries(invokes) do not work well together. This hopefully will delay it enough
                    _soundPlayService.PlaySoundAsync(sound.Value).ContinueWith(
                          _ => _textToSpeechBroadcaster.BroadcastTextToSpeech(speakText), TaskScheduler.Current
                    ).FireAndForget(_logger);
                });
            }
            else
            {
                _mainThreadDispatcher.Invoke(() =>
                {
                    _textToSpeechBroadcaster.BroadcastTextToSpeech(speakText);
                });
            }
        }
        /// <summary>
        /// Only Success and Error map to a sound; every other type returns null and gets no sound.
        /// </summary>
        private SoundPlaySound? SoundForTextBroadCastType(TextBroadcastType type)
        {
            switch (type)
            {
                case TextBroadcastType.Success: return SoundPlaySound.Success;
                case TextBroadcastType.Error: return SoundPlaySound.Error;
                default: return null;
            }
        }

        /// <summary>
        /// A null or empty differentSpeakText means the displayed text is also the text spoken.
        /// </summary>
        public void Broadcast(TextBroadcastType type, string text, string differentSpeakText = null)
        {
            if (string.IsNullOrEmpty(differentSpeakText))
            {
                _logger.Log("TextBroadcast: [{0}] {1}", type, text);
            }
            else
            {
                _logger.Log("TextBroadcast: [{0}] {1}. Speak: {2}", type, text, differentSpeakText);
            }

            // With null text nothing is displayed, but a non-empty differentSpeakText can still be
            // spoken.
            if (text != null)
            {
                _mainThreadDispatcher.Invoke(() =>
                {
                    _textBroadcaster.BroadcastText(type, text);
                });
            }

            var sound = SoundForTextBroadCastType(type);
            // Example: text "Fehler" with differentSpeakText "" speaks "Fehler", while
            // differentSpeakText "Bitte prüfen" speaks that instead.
            var broadcastText = string.IsNullOrEmpty(differentSpeakText) ? text : differentSpeakText;

            // When the speaker is enabled and there is text to speak, the sound plays before the
            // speech. Otherwise, including speaker on with nothing to speak, only the sound plays,
            // if the type has one.
            if (_settingsData.SpeakerEnabled && broadcastText != null)
            {
                // Removes every single and double quote before speaking, so 'A1' is spoken as A1;
                // the stored repeat text has them removed too.
                var textToSay = Regex.Replace(broadcastText, @"'|""", string.Empty);
                BroadcastTextToSpeech(textToSay, sound);
            }
            else if (sound != null)
            {
                _mainThreadDispatcher.Invoke(() =>
                {
                    _soundPlayService.PlaySound(sound.Value);
                });
            }

            // Vibration depends only on the setting and the Error type, independent of the speaker
            // and sound paths above.
            if (_settingsData.IsVibrationEnabled && type == TextBroadcastType.Error)
            {
                _mainThreadDispatcher.Invoke(() =>
                {
                    _vibrationService.Vibrate();
                });
            }
        }

        /// <summary>
        /// Repeats only the speech, without the sound, and calls the speech broadcaster directly on
        /// the calling thread instead of through the dispatcher.
        /// </summary>
        public void RepeatLastBroadcast()
        {
            var textToSpeechBroadcast = _lastBroadcastTextToSpeech;

            if (_settingsData.SpeakerEnabled && textToSpeechBroadcast != null)
            {
                _textToSpeechBroadcaster.BroadcastTextToSpeech(textToSpeechBroadcast);
            }
        }

        /// <summary>
        /// Forwards the culture to the speech broadcaster only; displayed text and sounds are not
        /// affected.
        /// </summary>
        public void UpdateCultureInfo(CultureInfo ci)
        {
            _textToSpeechBroadcaster.UpdateCultureInfo(ci);
        }
    }
}
