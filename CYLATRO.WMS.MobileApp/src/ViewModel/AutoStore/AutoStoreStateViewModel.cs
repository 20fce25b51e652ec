/*
 * Popup page that shows the live state of an AutoStore port and the bin presented there, and
 * offers commands to refresh, request, close or print for that bin. While the page is visible, it
 * listens to the domain's state object, its port-state and close-bin requests, the print command
 * and the settings. Each change re-runs UpdateValues, which rewrites the display strings, command
 * availability and the current storage location. Closing a bin can detour through the
 * content-capacity popup, either on purpose or when the close request reports a missing content
 * code.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.AutoStore
{
    using System;
    using System.ComponentModel;

    using CYLATRO.MobileApp.Shared.Core.Service.Requests;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.Core;
    using CYLATRO.WMS.MobileApp.Domain;
    using CYLATRO.WMS.MobileApp.Model;
    using CYLATRO.WMS.MobileApp.Model.AutoStore;
    using CYLATRO.WMS.MobileApp.Model.Drucken;
    using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

    public partial class AutoStoreStateViewModel : AdditionalOptionsPage, IPopupViewModel
    {
        /// <summary>
        /// Separate dialog ids keep the manual-refresh spinner and the close-bin spinner apart, so
        /// dismissing one does not touch the other.
        /// </summary>
        private const string UpdateStateProgressDialogId = nameof(AutoStoreStateViewModel) + ".UpdateStateProgress";
        private const string ProgressDialogId = nameof(AutoStoreStateViewModel) + ".Progress";

        private readonly IAutoStoreDomain _autoStoreDomain;
        private readonly IAutoStoreController _autoStoreController;
        private readonly IAutoStorePortModeFormatter _portModeFormatter;
        private readonly IAutoStoreBinModeFormatter _binModeFormatter;

        private string _binValue;
        private string _portValue;
        private string _binModeValue;
        private string _portModeValue;
        private WarenLagerPlatz _currentLagerPlatz;
        /// <summary>
        /// Set only by UpdateState, so a refresh started by the user shows the progress dialog and
        /// background refreshes do not.
        /// </summary>
        private bool _isManuelRefresh;
        private string _requestBinButtonText;

        public RelayCommand UpdateStateCommand { get; }

        public RelayCommand CloseBinCommand { get; }
        public string CloseBinButtonText { get; }
        public RelayCommand EvaluateAndCloseBinCommand { get; }
        public string EvaluateAndCloseBinButtonText { get; }

        public RelayCommand OpenDruckVorlagenForBinCommand { get; }
        public string OpenDruckVorlagenForBinButtonText { get; }

        public RelayCommand RequestBinCommand { get; }

        public string UpdateStateButtonText { get; }

        public RelayCommand CancelCommand { get; }
        public string CancelButtonTitle { get; }

        public RelayCommand ChangePortCommand { get; }
        public string ChangePortButtonText { get; }

        public string PortTitle { get; }
        public string PortModeTitle { get; }
        public string RememberPortTitle { get; }
        public string BinTitle { get; }
        public string BinModeTitle { get; }

        public string RequestBinButtonText
        {
            get => _requestBinButtonText;
            set => Set(ref _requestBinButtonText, value);
        }

        public string BinValue
        {
            get => _binValue;
            private set => Set(ref _binValue, value);
        }

        public string BinModeValue
        {
            get => _binModeValue;
            private set => Set(ref _binModeValue, value);
        }

        public string PortValue
        {
            get => _portValue;
            private set => Set(ref _portValue, value);
        }

        public string PortModeValue
        {
            get => _portModeValue;
            private set => Set(ref _portModeValue, value);
        }

        /// <summary>
        /// Values are refreshed before the handlers are attached, so the page shows the current
        /// state even if no change event arrives. Each handler added here is removed in
        /// OnDisappearing, which keeps a hidden page from reacting to domain events.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            this.UpdateValues();
            this._autoStoreDomain.AutoStoreState.PropertyChanged += this.AutoStoreState_PropertyChanged;
            this._autoStoreDomain.GetPortStateServiceRequest.OnIsRefreshingChanged += this.PortState_OnIsRefreshingChanged;
            this._autoStoreDomain.GetPortStateServiceRequest.OnThrewException += this.ExceptionHandler.HandleException;
            this._autoStoreDomain.CloseBinServiceRequest.OnIsRefreshingChanged += this.AutoStore_OnIsRefreshingChanged;
            this._autoStoreDomain.CloseBinServiceRequest.OnThrewException += this.CloseBin_OnThrewException;
            this.OpenDruckVorlagenCommand.CanExecuteChanged += this.OpenDruckVorlagenCommand_CanExecuteChanged;
            this.SettingsData.PropertyChanged += this.SettingsData_PropertyChanged;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            this._autoStoreDomain.AutoStoreState.PropertyChanged -= this.AutoStoreState_PropertyChanged;
            this._autoStoreDomain.GetPortStateServiceRequest.OnIsRefreshingChanged -= this.PortState_OnIsRefreshingChanged;
            this._autoStoreDomain.GetPortStateServiceRequest.OnThrewException -= this.ExceptionHandler.HandleException;
            this._autoStoreDomain.CloseBinServiceRequest.OnIsRefreshingChanged -= this.AutoStore_OnIsRefreshingChanged;
            this._autoStoreDomain.CloseBinServiceRequest.OnThrewException -= this.CloseBin_OnThrewException;
            this.OpenDruckVorlagenCommand.CanExecuteChanged -= this.OpenDruckVorlagenCommand_CanExecuteChanged;
            this.SettingsData.PropertyChanged -= this.SettingsData_PropertyChanged;
        }

        /// <summary>
        /// Print templates opened from this page use the storage location of the bin at the port.
        /// This is null when no bin is present.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
        {
            return this._currentLagerPlatz;
        }

        private void UpdateState()
        {
            this._isManuelRefresh = true;
            this._autoStoreDomain.UpdateState();
        }

        /// <summary>
        /// When a refresh ends while the spinner is up, the flag is cleared and the spinner
        /// dismissed. While the flag is set, other notifications show the spinner.
        /// </summary>
        private void PortState_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (!isRefreshing && this.ProgressService.IsShowingProgress(UpdateStateProgressDialogId))
            {
                this._isManuelRefresh = false;
                this.ProgressService.Dismiss(UpdateStateProgressDialogId);
            }
            else if (this._isManuelRefresh)
            {
                this.ProgressService.Show(UpdateStateProgressDialogId);
            }
        }

        /// <summary>
        /// A missing content code is recovered from by asking the user for the fill level. CloseBin
        /// is passed as the callback, so the close is retried with the chosen content. Any other
        /// failure goes to the general exception handler.
        /// </summary>
        private void CloseBin_OnThrewException(Exception exception)
        {
            if (AutoStoreDomain.IsContentCodeMissing(exception))
            {
                this._autoStoreController.ShowContentCapacityChoice(this._autoStoreDomain.CloseBin);
            }
            else
            {
                this.ExceptionHandler.HandleException(exception);
            }
        }

        private void AutoStore_OnIsRefreshingChanged(bool isRefreshing)
        {
            this.ProgressService.Update(isRefreshing, ProgressDialogId);
        }

        private void AutoStoreState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateValues();
        }

        /// <summary>
        /// Does nothing without a current process, so the previous values stay visible. A missing
        /// port or bin shows a localized placeholder, and a missing mode shows an empty string.
        /// Both close commands need the process to allow closing and a bin at the port.
        /// </summary>
        private void UpdateValues()
        {
            var autoStoreDomain = this._autoStoreDomain;
            var process = autoStoreDomain.CurrentProcess;
            if (process == null)
            {
                return;
            }

            var autoStoreState = autoStoreDomain.AutoStoreState;
            var portState = autoStoreState.PortState;

            this.PortValue = autoStoreState.Port?.PortId.ToString() ?? this.LocalizationProvider.Localize("AutoStore_State_PortEmpty");
            this.BinValue = portState?.Bin?.BinId.ToString() ?? this.LocalizationProvider.Localize("AutoStore_State_BinEmpty");
            this.PortModeValue = portState != null ? this._portModeFormatter.FormatEnum(portState.Mode) : string.Empty;
            this.BinModeValue = portState?.Bin != null ? this._binModeFormatter.FormatEnum(portState.Bin.Mode) : string.Empty;

            this.CloseBinCommand.Enabled = process.CloseBinEnabled() && portState?.Bin != null;
            this.EvaluateAndCloseBinCommand.Enabled = this.CloseBinCommand.Enabled;
            this.RequestBinCommand.Enabled = process.RequestBinEnabled();

            // The same button requests either an empty bin or a regular bin, depending on what the
            // current process allows.
            this.RequestBinButtonText = process.RequestEmptyBinEnabled()
                ? this.LocalizationProvider.Localize("AutoStore_State_RequestEmptyBinButton")
                : this.LocalizationProvider.Localize("AutoStore_State_RequestBinButton");

            // The print-for-bin command is re-evaluated after the location changes, because its
            // availability depends on it.
            this._currentLagerPlatz = portState?.Bin?.WarenLagerPlatz;
            this.UpdateDruckvorlagenForBinCommand();
        }

        private void RequestBin()
        {
            // Does nothing when there is no current process.
            this._autoStoreDomain.CurrentProcess?.RequestBin();
        }

        private void UpdateDruckvorlagenForBinCommand()
        {
            // Printing for the bin needs the general print command to be executable and a bin
            // location to be known. The CanExecuteChanged handler keeps this in step with the
            // general command.
            this.OpenDruckVorlagenForBinCommand.Enabled = this.OpenDruckVorlagenCommand.CanExecute(null) && this._currentLagerPlatz != null;
        }

        private void OpenDruckVorlagenCommand_CanExecuteChanged(object sender, EventArgs e)
        {
            this.UpdateDruckvorlagenForBinCommand();
        }

        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only switching RememberAutoStorePort on stores the current port id. The id is 0 when
            // no port is set. Switching it off leaves the stored id unchanged.
            if (e.PropertyName.Equals(nameof(this.SettingsData.RememberAutoStorePort)) && this.SettingsData.RememberAutoStorePort)
            {
                this.SettingsData.AutoStorePortId = this._autoStoreDomain.Port?.PortId ?? 0;
            }
        }

        /// <summary>
        /// Always asks for the fill level first. CloseBin below closes without any content
        /// information.
        /// </summary>
        private void EvaluateAndCloseBin()
        {
            this._autoStoreController.ShowContentCapacityChoice(this._autoStoreDomain.CloseBin);
        }

        private void CloseBin()
        {
            this.AutoStoreDomain.CloseBin(null);
        }

        private void OpenDruckVorlagenForBin()
        {
            this.OpenDruckVorlagenCommand.ExecuteIfCan(null, true);
        }
    }
}
