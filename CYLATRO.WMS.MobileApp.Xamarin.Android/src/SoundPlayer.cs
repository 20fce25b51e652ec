/*
 * Plays four short feedback sounds through one Android SoundPool. The constructor maps each
 * SoundPlaySound value to a raw resource, creates the pool and loads every resource, recording the
 * pool's sound id for each value, which PlaySoundAsync later looks up. Setup errors are only
 * logged, so a player whose pool could not be built stays silent instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    using global::Android.Content;
    using global::Android.Media;
    using global::Android.OS;
    using CYLATRO.MobileApp.Shared.Core;
    using CYLATRO.MobileApp.Shared.Core.Logging;
    using CYLATRO.MobileApp.Shared.Core.Properties;
    using CYLATRO.WMS.MobileApp.Core;

    public class SoundPlayer : ISoundPlayer
    {
        private readonly Context _context;
        private readonly ILogger _logger;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;

        /// <summary>
        /// Stays null if creation failed, and PlaySoundAsync then returns without playing anything.
        /// </summary>
        [CanBeNull]
        private SoundPool _soundPool;

        private readonly Dictionary<SoundPlaySound, int> _soundToResourceIdMapping;
        /// <summary>
        /// Filled by LoadSounds with the ids that SoundPool.Load returns; a value missing here is
        /// logged as unknown when played.
        /// </summary>
        private readonly Dictionary<SoundPlaySound, int> _soundToSoundIdMapping;

        public SoundPlayer(
            Context context,
            ILogger logger,
            IMainThreadDispatcher mainThreadDispatcher)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));

            _soundToResourceIdMapping = new Dictionary<SoundPlaySound, int>
            {
                [SoundPlaySound.Notification] = Resource.Raw.NotificationSound,
                [SoundPlaySound.Positive] = Resource.Raw.PositiveSound,
                [SoundPlaySound.Neutral] = Resource.Raw.NeutralSound,
                [SoundPlaySound.Negative] = Resource.Raw.NegativeSound,
            };

            _soundToSoundIdMapping = new Dictionary<SoundPlaySound, int>();

            InitializeSoundPool();
        }

        private void InitializeSoundPool()
        {
            // This guard keeps an existing pool from being replaced.
            if (_soundPool != null)
            {
                return;
            }

            try
            {
                // The pool must be created before loading, because LoadSounds does nothing without
                // a pool. If loading throws partway, the sounds loaded so far stay playable.
                CreateSoundPool();
                LoadSounds();
            }
            catch (Exception e)
            {
                _logger.Log(e, $"Exception in {nameof(InitializeSoundPool)}");
            }
        }

        private void CreateSoundPool()
        {
            // One stream per mapped sound, four here, so every sound can play at the same time.
            var maxStreams = _soundToResourceIdMapping.Count;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // API 21 and later build the pool with notification usage attributes; older
                // versions use the legacy constructor on the notification stream.
                var audioAttributes = new AudioAttributes.Builder().SetUsage(AudioUsageKind.Notification)?.SetContentType(AudioContentType.Sonification)?.Build();
                _soundPool = new SoundPool.Builder().SetAudioAttributes(audioAttributes)?.SetMaxStreams(maxStreams)?.Build();
            }
            else
            {
                _soundPool = new SoundPool(maxStreams, Stream.Notification, 0);
            }
        }

        private void LoadSounds()
        {
            if (_soundPool == null)
            {
                return;
            }

            foreach (var kvp in _soundToResourceIdMapping)
            {
                var sound = kvp.Key;
                var resourceId = kvp.Value;
                // The final 1 is the load priority passed to SoundPool.
                var soundId = _soundPool.Load(_context, resourceId, 1);
                _soundToSoundIdMapping[sound] = soundId;
            }
        }

        public System.Threading.Tasks.Task PlaySoundAsync(SoundPlaySound sound)
        {
            if (_soundPool == null)
            {
                return System.Threading.Tasks.Task.CompletedTask;
            }

            // Playback is queued on the main thread, and the returned task completes without
            // waiting for it. Exceptions there are logged, not surfaced.
            _mainThreadDispatcher.Invoke(() =>
            {
                try
                {
                    if (!_soundToSoundIdMapping.ContainsKey(sound))
                    {
                        _logger.Log("Unknown sound {0}", sound);
                        return;
                    }

                    var soundId = _soundToSoundIdMapping[sound];
                    // Full volume on both channels, priority 1, loop 0 plays once, and rate 1 is
                    // normal speed.
                    _soundPool.Play(soundId, 1, 1, 1, 0, 1);
                }
                catch (Exception e)
                {
                    _logger.Log(e, "Exception playing sound {0}", sound);
                }
            });
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
