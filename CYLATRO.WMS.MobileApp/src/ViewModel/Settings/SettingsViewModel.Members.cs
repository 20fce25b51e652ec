/*
 * Declares the bindable members of the settings page, in alphabetical order except for the last
 * one. Most entries are a RelayCommand plus a Title and a Description string. BugReportSendMode,
 * DiagnosticsAnonymous and SaveToGalery have text only, and Version pairs its command with a Title
 * and a Value. Three group titles head the sections. All members are get-only, so each is set once
 * during construction.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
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
    public partial class SettingsViewModel
    {
        public RelayCommand BluetoothCommand { get; }

        public string BluetoothDescription { get; }

        public string BluetoothTitle { get; }

        /// <summary>
        /// No command belongs to BugReportSendMode; its options are held in BugReportSendModes at
        /// the end of the class.
        /// </summary>
        public string BugReportSendModeDescription { get; }

        public string BugReportSendModeTitle { get; }

        public RelayCommand DashboardCommand { get; }

        public string DashboardDescription { get; }

        public string DashboardTitle { get; }

        public RelayCommand DeviceIdCommand { get; }

        public string DeviceIdDescription { get; }

        public string DeviceIdTitle { get; }

        public string DiagnosticsAnonymousDescription { get; }

        public string DiagnosticsAnonymousTitle { get; }

        public string DiagnosticsGroupTitle { get; }

        public RelayCommand FeedbackCommand { get; }

        public string FeedbackDescription { get; }

        public string FeedbackTitle { get; }

        public RelayCommand InputCommand { get; }

        public string InputDescription { get; }

        public string InputTitle { get; }

        public string LegalGroupTitle { get; }

        public RelayCommand LogCommand { get; }

        public string LogDescription { get; }

        public string LogTitle { get; }

        /// <summary>
        /// The Open prefix sorts this command away from PrivacyNoticeDescription and
        /// PrivacyNoticeTitle, which belong with it.
        /// </summary>
        public RelayCommand OpenPrivacyNoticeCommand { get; }

        public string PrivacyNoticeDescription { get; }

        public string PrivacyNoticeTitle { get; }

        public string SaveToGaleryDescription { get; }

        public string SaveToGaleryTitle { get; }

        public RelayCommand ServerCommand { get; }

        public string ServerDescription { get; }

        public string ServerTitle { get; }

        public string SettingsGroupTitle { get; }

        public RelayCommand SoundsCommand { get; }

        public string SoundsDescription { get; }

        public string SoundsTitle { get; }

        public RelayCommand ThirdPartyLicensesCommand { get; }

        public string ThirdPartyLicensesDescription { get; }

        public string ThirdPartyLicensesTitle { get; }

        public RelayCommand TransferCommand { get; }

        public string TransferDescription { get; }

        public string TransferTitle { get; }

        public RelayCommand VersionCommand { get; }

        public string VersionTitle { get; }

        /// <summary>
        /// Takes the place of a description for the Version entry.
        /// </summary>
        public string VersionValue { get; }

        public RelayCommand ViewCommand { get; }

        public string ViewDescription { get; }

        public string ViewTitle { get; }

        /// <summary>
        /// Each item is an EnumViewModel that pairs a BugReportSendMode with
        /// IBugReportSendModeFormatter, the IEnumFormatter&lt;BugReportSendMode&gt; declared in
        /// this document. The property is get-only, so bindings keep one collection while its items
        /// can still change.
        /// </summary>
        public ObservableRangeCollection<EnumViewModel<BugReportSendMode, IBugReportSendModeFormatter>> BugReportSendModes { get; }
    }
}
