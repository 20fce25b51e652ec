/*
 * Backs the input settings page. The constructor loads localized captions, builds the
 * quantity-entry layout description, and creates the command that hands layout selection to the
 * settings domain. Most editable values live in the shared SettingsData; this class adds
 * seconds-based wrappers over millisecond durations and availability flags derived from several
 * settings. Because those members are computed, it listens to SettingsData.PropertyChanged and
 * re-raises notifications for them, and it unsubscribes in Dispose. A layout change rebuilds the
 * layout description text.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class InputSettingsViewModel : PageViewModel
    {
        #region Fields

        /// <summary>
        /// Receives the layout-selection request from the command; this class never changes the
        /// layout itself.
        /// </summary>
        private readonly ISettingsDomain _domainModel;

        #endregion

        #region Construction

        public InputSettingsViewModel(IPageViewModelParams parameters, ISettingsDomain domainModel) : base(parameters)
        {
            _domainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));

            // Without this subscription, the computed properties below would never notify the view
            // when SettingsData changes. The handler is removed again in Dispose.
            SettingsData.PropertyChanged += SettingsData_PropertyChanged;

            Title = LocalizationProvider.Localize("InputSettings_Title");
            KeyboardTitle = LocalizationProvider.Localize("InputSettings_Keyboard_Title");
            KeyboardDescription = LocalizationProvider.Localize("InputSettings_Keyboard_Description");

            HashPrefixTitle = LocalizationProvider.Localize("InputSettings_HashPrefixTitle");
            HashPrefixDescription = LocalizationProvider.Localize("InputSettings_HashPrefix_Description");

            NumPadTitle = LocalizationProvider.Localize("InputSettings_NumPad_Title");
            NumPadDescription = LocalizationProvider.Localize("InputSettings_NumPad_Description");

            AutoFocusTitle = LocalizationProvider.Localize("InputSettings_AutoFocus_Title");
            AutoFocusDescription = LocalizationProvider.Localize("InputSettings_AutoFocus_Description");

            BoxenBestaetigungTitle = LocalizationProvider.Localize("InputSettings_BoxenBestaetigung_Title");
            BoxenBestaetigungDescription = LocalizationProvider.Localize("InputSettings_BoxenBestaetigung_Description");
            AutoBoxenBestaetigungDescription = LocalizationProvider.Localize("InputSettings_AutoBoxenBestaetigung_Description");

            MengenEingabeLayoutTitle = LocalizationProvider.Localize("InputSettings_MengenEingabeLayout_Title");

            CamScanTitle = LocalizationProvider.Localize("InputSettings_CamScan_Title");
            CamScanDescription = LocalizationProvider.Localize("InputSettings_CamScan_Description");
            AutoCamScanDescription = LocalizationProvider.Localize("InputSettings_AutoCamScan_Description");
            AutoCamScanDurationDescription = LocalizationProvider.Localize("InputSettings_AutoCamScanDuration_Description");

            // Sets the initial text from the current layout; later updates come from
            // SettingsData_PropertyChanged.
            UpdateMengenEingabeLayoutDescription();
            MengenEingabeLayoutCommand = CreateCommand(ExecuteMengenEingabeLayoutCommand, nameof(MengenEingabeLayoutCommand));
        }

        #endregion

        #region Properties
        public string NumPadDescription { get; set; }

        public string NumPadTitle { get; set; }

        public string AutoFocusDescription { get; set; }

        public string AutoFocusTitle { get; set; }

        public string BoxenBestaetigungDescription { get; set; }

        public string AutoBoxenBestaetigungDescription { get; set; }

        public string BoxenBestaetigungTitle { get; set; }

        public string HashPrefixDescription { get; set; }

        public string HashPrefixTitle { get; set; }

        public string KeyboardDescription { get; set; }

        public string KeyboardTitle { get; set; }

        public string MengenEingabeLayoutTitle { get; set; }

        /// <summary>
        /// Backing field for the formatted layout description, which is refreshed whenever
        /// EingabeLayout changes.
        /// </summary>
        private string _mengenEingabeLayoutDescription;
        public string MengenEingabeLayoutDescription
        {
            get => _mengenEingabeLayoutDescription;
            set => Set(ref _mengenEingabeLayoutDescription, value);
        }

        public int BoxenBestaetigungInSeconds
        {
            // SettingsData stores milliseconds, and integer division truncates. For example, 2500
            // ms reads as 2 seconds, and writing 3 stores 3000 ms. Change notifications come from
            // the BoxenBestaetigungDuration branch of the handler.
            get => SettingsData.BoxenBestaetigungDuration / 1000;
            set => SettingsData.BoxenBestaetigungDuration = value * 1000;
        }

        /// <summary>
        /// Fixed lower bound of one second, exposed for binding; the setter above does not enforce
        /// it.
        /// </summary>
        public int MinBoxenBestaetigungInSeconds => 1;

        public string CamScanDescription { get; }
        public string CamScanTitle { get; }
        public string AutoCamScanDescription { get; }
        public string AutoCamScanDurationDescription { get; }
        /// <summary>
        /// True only when the camera can act as a scanner and camera scanning is on; the handler
        /// re-raises it when either input changes.
        /// </summary>
        public bool IsAutoCamScanEnabledAvailable => SettingsData.IsCameraAsScannerAvailable && SettingsData.CamScanEnabled;

        public bool IsAutoCamScanDurationAvailable => SettingsData.AutoCamScanEnabled;

        public int AutoCamScanDurationInSeconds
        {
            // Uses the same millisecond-to-second truncation as BoxenBestaetigungInSeconds, so
            // 1500 ms reads as 1.
            get => SettingsData.AutoCamScanDuration / 1000;
            set => SettingsData.AutoCamScanDuration = value * 1000;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing drops the reference SettingsData holds to this instance, so no handler
            // runs after disposal. The null check keeps disposal from throwing when SettingsData
            // is absent.
            if (SettingsData != null)
            {
                SettingsData.PropertyChanged -= SettingsData_PropertyChanged;
            }

            base.Dispose(disposing);
        }

        public RelayCommand MengenEingabeLayoutCommand { get; }
        private void ExecuteMengenEingabeLayoutCommand()
        {
            // The control sound plays before delegating, so every tap gives feedback.
            SoundPlayService.PlaySound(SoundPlaySound.Control);
            _domainModel.OnMengenEingabeLayoutSelected();
        }

        private void UpdateMengenEingabeLayoutDescription()
        {
            // Starts empty, so a layout value that matches no case yields the description with an
            // empty layout name instead of failing.
            string mengenEingabeLayout = string.Empty;
            switch (SettingsData.EingabeLayout)
            {
                case MengenEingabeLayout.Layout1:
                    mengenEingabeLayout = LocalizationProvider.Localize("MengenEingabeLayout_Layout1");
                    break;
                case MengenEingabeLayout.Layout2:
                    mengenEingabeLayout = LocalizationProvider.Localize("MengenEingabeLayout_Layout2");
                    break;
                case MengenEingabeLayout.Layout3:
                    mengenEingabeLayout = LocalizationProvider.Localize("MengenEingabeLayout_Layout3");
                    break;
            }

            // The localized layout name fills the argument of the description resource.
            MengenEingabeLayoutDescription = LocalizationProvider.Localize("InputSettings_MengenEingabeLayout_Description", mengenEingabeLayout);
        }

        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The branches are exclusive and keyed by property name. Each maps one SettingsData
            // property to the members of this class that depend on it, so any new derived property
            // needs its own branch here.
            if (e.PropertyName.Equals(nameof(SettingsData.EingabeLayout)))
            {
                UpdateMengenEingabeLayoutDescription();
            }
            else if (e.PropertyName.Equals(nameof(SettingsData.BoxenBestaetigungDuration)))
            {
                OnPropertyChanged(nameof(BoxenBestaetigungInSeconds));
            }
            else if (e.PropertyName.Equals(nameof(SettingsData.CamScanEnabled)) || e.PropertyName.Equals(nameof(SettingsData.IsCameraAsScannerAvailable)))
            {
                OnPropertyChanged(nameof(IsAutoCamScanEnabledAvailable));
            }
            else if (e.PropertyName.Equals(nameof(SettingsData.AutoCamScanEnabled)))
            {
                OnPropertyChanged(nameof(IsAutoCamScanDurationAvailable));
            }
        }
    }
}
