/*
 * Decides from per-type user settings whether a sound is played, then hands it to the platform
 * player. PlaySound is the synchronous entry point and starts PlaySoundAsync without awaiting it.
 * PlaySoundAsync checks the settings in sequence, returns early when the requested type is muted,
 * and otherwise logs and awaits the player.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Service;
using System;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class SoundPlayService : ISoundPlayService
    {
        private readonly ILogger _logger;
        private readonly ISoundPlayer _soundPlayer;
        private readonly ISettingsData _settingsData;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;

        /// <summary>
        /// All four dependencies are required; the dispatcher is only stored and never used in this
        /// class.
        /// </summary>
        public SoundPlayService(ISoundPlayer soundPlayer, ISettingsData settingsData, IMainThreadDispatcher mainThreadDispatcher, ILogger logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _soundPlayer = soundPlayer ?? throw new ArgumentNullException(nameof(soundPlayer));
            _settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            _mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
        }

        /// <summary>
        /// Returns at once. Any exception from the settings checks or the player stays in the
        /// unawaited task, which goes to FireAndForget together with the logger.
        /// </summary>
        public void PlaySound(SoundPlaySound sound)
        {
            PlaySoundAsync(sound).FireAndForget(_logger);
        }

        /// <summary>
        /// Each sound type is muted by its own setting. Control is tied to ControlSoundEnabled, and
        /// any sound with no matching check always plays.
        /// </summary>
        public async Task PlaySoundAsync(SoundPlaySound sound)
        {
            // Each check compares one setting with one sound type, so a disabled setting mutes
            // only its own type.
            if (_settingsData.ControlSoundEnabled == false && sound == SoundPlaySound.Control)
            {
                return;
            }

            if (_settingsData.ReadySoundEnabled == false && sound == SoundPlaySound.Ready)
            {
                return;
            }

            // Example: with ErrorSoundEnabled false, an Error sound returns here unlogged, while a
            // Success sound still plays when ConfirmationSoundEnabled is true.
            if (_settingsData.ErrorSoundEnabled == false && sound == SoundPlaySound.Error)
            {
                return;
            }

            if (_settingsData.ConfirmationSoundEnabled == false && sound == SoundPlaySound.Success)
            {
                return;
            }

            // Only sounds that pass every check are logged, so muted requests leave no log entry.
            _logger.Log("PlaySound {0}", sound);
            await _soundPlayer.PlaySoundAsync(sound);
        }
    }
}
