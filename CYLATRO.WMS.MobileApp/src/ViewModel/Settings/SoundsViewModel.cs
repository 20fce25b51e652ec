/*
 * Backs the sounds and vibration settings page. It supplies localized group titles and
 * descriptions, switches for individual sounds and for vibration, and a choice of broadcast option
 * after a successful booking. Each switch reads and writes the shared settings directly. While the
 * page has appearance, changing a sound switch plays that sound, and switching vibration on
 * vibrates once, as immediate feedback. The settings subscription made in the constructor is
 * removed in Dispose, and it relays the four sound flags back to the view.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class SoundsViewModel :
        PageViewModel
    {
        private readonly IVibrationService _vibrationService;

        public SoundsViewModel(
            IPageViewModelParams parameters,
            IVibrationService vibrationService)
            : base(parameters)
        {
            // A null vibration service fails construction at once.
            _vibrationService = vibrationService ?? throw new ArgumentNullException(nameof(vibrationService));
            SettingsData.PropertyChanged += SettingsData_PropertyChanged;

            Title = LocalizationProvider.Localize("Sounds_Title");
            
            SpeakerGroupTitle = LocalizationProvider.Localize("Sounds_Speaker_Group_Title");
            SpeakerTitle = LocalizationProvider.Localize("Sounds_Speaker_Title");
            SpeakerDescription = LocalizationProvider.Localize("Sounds_Speaker_Description");

            SoundsGroupTitle = LocalizationProvider.Localize("Sounds_Group_Title");

            ControlSoundTitle = LocalizationProvider.Localize("Sounds_ControlSound_Title");
            ControlSoundDescription = LocalizationProvider.Localize("Sounds_ControlSound_Description");

            ReadySoundTitle = LocalizationProvider.Localize("Sounds_ReadySound_Title");
            ReadySoundDescription = LocalizationProvider.Localize("Sounds_ReadySound_Description");

            ErrorSoundTitle = LocalizationProvider.Localize("Sounds_ErrorSound_Title");
            ErrorSoundDescription = LocalizationProvider.Localize("Sounds_ErrorSound_Description");

            ConfirmationSoundTitle = LocalizationProvider.Localize("Sounds_ConfirmationSound_Title");
            ConfirmationSoundDescription = LocalizationProvider.Localize("Sounds_ConfirmationSound_Description");

            LagerPlatzInKommissionierungTitle = LocalizationProvider.Localize("Sounds_LagerPlatzInKommissionierung_Title");
            LagerPlatzInKommissionierungDescription = LocalizationProvider.Localize("Sounds_LagerPlatzInKommissionierung_Description");

            VibrationGroupTitle = LocalizationProvider.Localize("Vibration_Group_Title");

            IsVibrationEnabledTitle = LocalizationProvider.Localize("Vibration_IsVibrationEnabled_Title");
            IsVibrationEnabledDescription = LocalizationProvider.Localize("Vibration_IsVibrationEnabled_Description");

            BroadcastGroupTitle = LocalizationProvider.Localize("Broadcast_Group_Title");
            BuchungSuccessBroadcastTitle = LocalizationProvider.Localize("Broadcast_BuchungSuccess_Title");
            BuchungSuccessBroadcastDescription = LocalizationProvider.Localize("Broadcast_BuchungSuccess_Description");

            // Every option of the broadcast enum becomes an item here, and BroadcastOptionItem
            // looks up the current setting in this list.
            BuchungSuccessBroadcastOptions = GetAllEnumViewModels<BuchungSuccessBroadcastOption, IBuchungSuccessBroadcastOptionFormatter>();

            // Support is queried once here and kept for the lifetime of the view model.
            IsVibrationSupported = vibrationService.IsVibrationSupported();
        }

        public string SpeakerGroupTitle { get; }

        public string ConfirmationSoundDescription { get; }

        public string ConfirmationSoundTitle { get; }

        public string ErrorSoundDescription { get; }

        public string ControlSoundDescription { get; }

        public string SpeakerDescription { get; }

        public string SpeakerTitle { get; }

        public string SoundsGroupTitle { get; }

        public string VibrationGroupTitle { get; }

        public string ControlSoundTitle { get; }

        public string ReadySoundTitle { get; }

        public string ReadySoundDescription { get; }

        public string ErrorSoundTitle { get; }

        public string LagerPlatzInKommissionierungTitle { get; }

        public string LagerPlatzInKommissionierungDescription { get; }

        public string IsVibrationEnabledTitle { get; }

        public string IsVibrationEnabledDescription { get; }

        public bool IsVibrationSupported { get; }

        public string BroadcastGroupTitle { get; }

        public string BuchungSuccessBroadcastTitle { get; }

        public string BuchungSuccessBroadcastDescription { get; }

        public ObservableRangeCollection<EnumViewModel<BuchungSuccessBroadcastOption, IBuchungSuccessBroadcastOptionFormatter>> BuchungSuccessBroadcastOptions { get; }

        #region Properties

        public bool ControlSoundEnabled
        {
            get
            {
                return SettingsData.ControlSoundEnabled;
            }
            set
            {
                // The setting is written before the sound plays. The sound plays whether the
                // switch was turned on or off, but only when HasAppearance is true.
                SettingsData.ControlSoundEnabled = value;
                if (HasAppearance)
                {
                    SoundPlayService.PlaySound(SoundPlaySound.Control);
                }
            }
        }

        public bool ReadySoundEnabled
        {
            get
            {
                return SettingsData.ReadySoundEnabled;
            }
            set
            {
                SettingsData.ReadySoundEnabled = value;
                if (HasAppearance)
                {
                    SoundPlayService.PlaySound(SoundPlaySound.Ready);
                }
            }
        }

        public bool ErrorSoundEnabled
        {
            get
            {
                return SettingsData.ErrorSoundEnabled;
            }
            set
            {
                SettingsData.ErrorSoundEnabled = value;
                if (HasAppearance)
                {
                    SoundPlayService.PlaySound(SoundPlaySound.Error);
                }
            }
        }

        public bool ConfirmationSoundEnabled
        {
            get
            {
                return SettingsData.ConfirmationSoundEnabled;
            }
            set
            {
                SettingsData.ConfirmationSoundEnabled = value;
                if (HasAppearance)
                {
                    // The confirmation switch previews with the Success sound.
                    SoundPlayService.PlaySound(SoundPlaySound.Success);
                }
            }
        }

        public bool VibrationEnabled
        {
            get
            {
                return SettingsData.IsVibrationEnabled;
            }
            set
            {
                SettingsData.IsVibrationEnabled = value;
                // Unlike the sound switches, vibration feedback happens only when the value is
                // true; switching vibration off gives no feedback.
                if (HasAppearance && value)
                {
                    _vibrationService.Vibrate();
                }
            }
        }

        public EnumViewModel<BuchungSuccessBroadcastOption, IBuchungSuccessBroadcastOptionFormatter> BroadcastOptionItem
        {
            // First throws InvalidOperationException if the stored setting matches none of the
            // options, so the list must hold every value the settings can contain.
            get => BuchungSuccessBroadcastOptions.First(s => s.EnumValue == SettingsData.BuchungSuccessBroadcast);
            set
            {
                // A null selection leaves the stored setting unchanged.
                if (value != null)
                {
                    SettingsData.BuchungSuccessBroadcast = value.EnumValue;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first, and SettingsData is checked for null before the handler is
            // removed.
            base.Dispose(disposing);

            if (SettingsData != null)
            {
                SettingsData.PropertyChanged -= SettingsData_PropertyChanged;
            }
        }

        #endregion Properties

        #region Private members

        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the four sound flags are relayed; vibration and broadcast changes made
            // elsewhere raise nothing here. For example, when another page sets ErrorSoundEnabled,
            // ErrorSoundEnabled is raised here and a bound switch updates. Its setter is not
            // called, so no preview sound plays.
            if (e.PropertyName.Equals(nameof(SettingsData.ControlSoundEnabled)))
            {
                OnPropertyChanged(nameof(ControlSoundEnabled));
            }
            else if (e.PropertyName.Equals(nameof(SettingsData.ReadySoundEnabled)))
            {
                OnPropertyChanged(nameof(ReadySoundEnabled));
            }
            else if (e.PropertyName.Equals(nameof(SettingsData.ErrorSoundEnabled)))
            {
                OnPropertyChanged(nameof(ErrorSoundEnabled));
            }
            else if (e.PropertyName.Equals(nameof(SettingsData.ConfirmationSoundEnabled)))
            {
                OnPropertyChanged(nameof(ConfirmationSoundEnabled));
            }
        }

        #endregion Private members
    }
}
