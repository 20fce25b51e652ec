/*
 * Backs the settings page and its actions. The constructor first checks its three services. It
 * then resolves every title and description through localization, reads the display version,
 * builds the list of bug report send mode choices and wires one command per row. Most commands
 * play a control sound and then hand off to a matching handler on the settings domain. The version
 * and device id rows instead show an alert whose accept button copies the value to the clipboard
 * and broadcasts an info text. The selected bug report send mode is never held here: it is read
 * from and written to SettingsData and matched against the list built in the constructor.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    /// <summary>
    /// Represents the Object Model for a Settings page.
    /// </summary>
    public partial class SettingsViewModel : PageViewModel
    {
        /// <summary>
        /// The linked domain model.
        /// </summary>
        private readonly ISettingsDomain _domainModel;

        /// <summary>
        /// The linked application info.
        /// </summary>
        private readonly IApplicationInfo _applicationInfo;

        /// <summary>
        /// The linked share service.
        /// </summary>
        private readonly IShareService _shareService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsViewModel"/> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="domainModel">The linked domain model.</param>
        /// <param name="applicationInfo">The linked application info.</param>
        /// <param name="shareService"> Sharing Service.</param>
        public SettingsViewModel(IPageViewModelParams parameters, ISettingsDomain domainModel, IApplicationInfo applicationInfo, IShareService shareService)
            : base(parameters)
        {
            // All three services are checked before anything else runs, so a missing one fails
            // construction with ArgumentNullException instead of failing later in a command or in
            // the version lookup below.
            _applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
            _domainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));
            _shareService = shareService ?? throw new ArgumentNullException(nameof(shareService));

            // Every text is resolved once, here, following the key pattern "Settings_<Item>_Title"
            // and "Settings_<Item>_Description".
            Title = LocalizationProvider.Localize("Settings_Title");

            // Headers
            SettingsGroupTitle = LocalizationProvider.Localize("Settings_SettingsGroup_Title");
            DiagnosticsGroupTitle = LocalizationProvider.Localize("Settings_DiagnosticsGroup_Title");

            ServerTitle = LocalizationProvider.Localize("Settings_Server_Title");
            ServerDescription = LocalizationProvider.Localize("Settings_Server_Description");
            BluetoothTitle = LocalizationProvider.Localize("Settings_Bluetooth_Title");
            BluetoothDescription = LocalizationProvider.Localize("Settings_Bluetooth_Description");
            FeedbackTitle = LocalizationProvider.Localize("Settings_Feedback_Title");
            FeedbackDescription = LocalizationProvider.Localize("Settings_Feedback_Description");

            VersionTitle = LocalizationProvider.Localize("Settings_Version_Title");

            DeviceIdTitle = LocalizationProvider.Localize("Settings_DeviceId_Title");
            DeviceIdDescription = LocalizationProvider.Localize("Settings_DeviceId_Description");
            LogTitle = LocalizationProvider.Localize("Settings_Log_Title");
            LogDescription = LocalizationProvider.Localize("Settings_Log_Description");

            SoundsTitle = LocalizationProvider.Localize("Settings_Sounds_Title");
            SoundsDescription = LocalizationProvider.Localize("Settings_Sounds_Description");
            InputTitle = LocalizationProvider.Localize("Settings_Input_Title");
            InputDescription = LocalizationProvider.Localize("Settings_Input_Description");
            ViewTitle = LocalizationProvider.Localize("Settings_View_Title");
            ViewDescription = LocalizationProvider.Localize("Settings_View_Description");
            DashboardTitle = LocalizationProvider.Localize("Settings_Dashboard_Title");
            DashboardDescription = LocalizationProvider.Localize("Settings_Dashboard_Description");
            SaveToGaleryTitle = LocalizationProvider.Localize("Settings_SaveToGalery_Title");
            SaveToGaleryDescription = LocalizationProvider.Localize("Settings_SaveToGalery_Description");
            TransferTitle = LocalizationProvider.Localize("Settings_Transfer_Title");
            TransferDescription = LocalizationProvider.Localize("Settings_Transfer_Description");

            DiagnosticsAnonymousTitle = LocalizationProvider.Localize("Settings_Diagnostics_Anonymous_Title");
            DiagnosticsAnonymousDescription = LocalizationProvider.Localize("Settings_Diagnostics_Anonymous_Description");

            BugReportSendModeTitle = LocalizationProvider.Localize("Settings_BugReportSendMode_Title");
            BugReportSendModeDescription = LocalizationProvider.Localize("Settings_BugReportSendMode_Description");

            // Legal section
            LegalGroupTitle = LocalizationProvider.Localize("Settings_LegalGroup_Title");

            PrivacyNoticeTitle = LocalizationProvider.Localize("Settings_PrivacyNotice_Title");
            PrivacyNoticeDescription = LocalizationProvider.Localize("Settings_PrivacyNotice_Description");

            ThirdPartyLicensesTitle = LocalizationProvider.Localize("Settings_ThirdPartyLicenses_Title");
            ThirdPartyLicensesDescription = LocalizationProvider.Localize("Settings_ThirdPartyLicenses_Description");

            // The page shows the display version, while the alert opened by VersionCommand shows
            // the core library version, a separate value.
            VersionValue = _applicationInfo.GetDisplayVersion();

            // This list must exist before SelectedBugReportSendMode is read, because its getter
            // searches it.
            BugReportSendModes = GetAllEnumViewModels<BugReportSendMode, IBugReportSendModeFormatter>();

            // Commands
            ServerCommand = CreateCommand(() => ExecuteControlCommand(_domainModel.OnServerSelected), "ServerCommand");
            // Each domain-bound row goes through ExecuteControlCommand, so the control sound plays
            // before the domain handler runs. The string argument repeats the property name.
            BluetoothCommand = CreateCommand(() => ExecuteControlCommand(_domainModel.OnBluetoothSelected), "BluetoothCommand");
            FeedbackCommand = CreateCommand(() => ExecuteControlCommand(_domainModel.OnFeedbackSelected), "FeedbackCommand");
            LogCommand = CreateCommand(() => ExecuteControlCommand(_domainModel.OnLogSelected), "LogCommand");
            SoundsCommand = CreateCommand(() => ExecuteControlCommand(_domainModel.OnSoundsSelected), "SoundsCommand");
            InputCommand = CreateCommand(() => ExecuteControlCommand(_domainModel.OnInputSelected), "InputCommand");
            ViewCommand = CreateCommand(() => ExecuteControlCommand(_domainModel.OnViewSelected), "ViewCommand");
            DashboardCommand = CreateCommand(() => ExecuteControlCommand(_domainModel.OnDashboardSelected), "DashboardCommand");
            TransferCommand = CreateCommand(() => ExecuteControlCommand(_domainModel.OnTransferSelected), "TransferCommand");
            // The version and device id rows call their alert methods directly, so no control
            // sound plays for them.
            VersionCommand = CreateCommand(OnVersionSelected, "VersionCommand");
            DeviceIdCommand = CreateCommand(OnDeviceIdSelected, "DeviceIdCommand");

            // The privacy notice goes to the share service rather than the domain, and also plays
            // no control sound.
            OpenPrivacyNoticeCommand = CreateCommand(OpenPrivacyNotice, "OpenPrivacyNoticeCommand");
            // Unlike the privacy notice, the licenses row goes through the domain and plays the
            // control sound.
            ThirdPartyLicensesCommand = CreateCommand(() => ExecuteControlCommand(_domainModel.OnLicensesSelected), "ThirdPartyLicensesCommand");
        }

        /// <summary>
        /// Gets or sets the selected send mode for bug reports.
        /// </summary>
        public EnumViewModel<BugReportSendMode, IBugReportSendModeFormatter> SelectedBugReportSendMode
        {
            // The getter looks up the stored mode in BugReportSendModes, so a bound picker gets an
            // item instance from its own list. The list must contain the stored mode, or First
            // throws InvalidOperationException.
            get => BugReportSendModes.First(s => s.EnumValue == SettingsData.BugReportSendMode);
            set
            {
                // A null value, such as a cleared selection, is ignored, and the stored mode stays
                // unchanged.
                if (value != null)
                {
                    // Only the enum value is stored. The next read maps it back to the matching
                    // list entry.
                    SettingsData.BugReportSendMode = value.EnumValue;
                }
            }
        }

        /// <summary>
        /// Executes the control command.
        /// </summary>
        /// <param name="execute">The action.</param>
        private void ExecuteControlCommand(Action execute)
        {
            // The sound is played before the action, so it still plays if the action throws.
            SoundPlayService.PlaySound(SoundPlaySound.Control);
            execute();
        }

        /// <summary>
        /// Displays the alert with the current core (shared) version number.
        /// </summary>
        private void OnVersionSelected()
        {
            // The alert's message is the core library version, the same value that
            // CopyVersionToClipboard later copies.
            var title = LocalizationProvider.Localize("Settings_CoreVersion_Alert_Title");
            var message = _applicationInfo.GetCoreLibraryVersion();
            var cancel = LocalizationProvider.Localize("Settings_CoreVersion_Alert_Close_Button");
            var accept = LocalizationProvider.Localize("Settings_CoreVersion_Alert_Copy_Button");

            // Only the accept button gets a callback, which is the copy action. The cancel label
            // is passed without one.
            AlertService.DisplayAlert(title, message, accept, CopyVersionToClipboard, cancel);
        }

        /// <summary>
        /// Displays the alert with the current device id.
        /// </summary>
        private void OnDeviceIdSelected()
        {
            var title = LocalizationProvider.Localize("Settings_DeviceId_Alert_Title");
            // The device identifier comes from application info and is shown as the alert's
            // message text.
            var message = _applicationInfo.GetDeviceIdentifier();
            var cancel = LocalizationProvider.Localize("Settings_DeviceId_Alert_Close_Button");
            var accept = LocalizationProvider.Localize("Settings_DeviceId_Alert_Copy_Button");

            // Accepting runs CopyDeviceIdToClipboard. The close button is passed only its label.
            AlertService.DisplayAlert(title, message, accept, CopyDeviceIdToClipboard, cancel);
        }

        /// <summary>
        /// The version is read again here instead of reusing the alert's message, then copied, then
        /// confirmed with an info broadcast.
        /// </summary>
        private void CopyVersionToClipboard()
        {
            var content = _applicationInfo.GetCoreLibraryVersion();
            _applicationInfo.CopyToClipboard(content);

            // The info text tells the user the core version was copied.
            TextBroadcastService.Broadcast(TextBroadcastType.Info, LocalizationProvider.Localize("Settings_CoreVersionToClipboard"));
        }

        /// <summary>
        /// This follows the same read, copy and broadcast sequence as CopyVersionToClipboard, but
        /// for the device identifier.
        /// </summary>
        private void CopyDeviceIdToClipboard()
        {
            var content = _applicationInfo.GetDeviceIdentifier();
            _applicationInfo.CopyToClipboard(content);

            // The info text tells the user the device id was copied.
            TextBroadcastService.Broadcast(TextBroadcastType.Info, LocalizationProvider.Localize("Settings_DeviceIdToClipboard"));
        }

        /// <summary>
        /// The call goes straight to the share service, with no control sound, unlike the rows
        /// routed through ExecuteControlCommand.
        /// </summary>
        private void OpenPrivacyNotice()
        {
            _shareService.OpenPrivacyNoticeUrl();
        }
    }
}
