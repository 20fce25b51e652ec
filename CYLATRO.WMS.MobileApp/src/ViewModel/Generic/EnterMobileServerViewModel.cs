/*
 * Backs a page for entering a mobile server's name and URL, testing that URL, authorizing the
 * server certificate with a code, and saving. Name and URL edits are mirrored into the domain's
 * server in process. The same fields can be filled from a scanned JSON payload that arrives
 * through the scan page or Bluetooth input. Domain events and service requests are subscribed in
 * OnAppearing and removed in OnDisappearing. Their handlers drive the progress dialogs with cancel
 * buttons, the busy flag and the result alerts, and most success alerts offer Save as their
 * positive action. When the domain replaces its server in process, the fields reload through their
 * setters so that commands and certificate visibility stay consistent.
 */
using System;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using Newtonsoft.Json;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class EnterMobileServerViewModel : PageViewModel
    {
        /// <summary>
        /// Separate ids let the test dialog and the certificate dialog each be dismissed by the
        /// handler that showed it.
        /// </summary>
        private const string TestIpProgressDialogId = nameof(EnterMobileServerViewModel) + ".TestIp";
        private const string CertificateProgressDialogId = nameof(EnterMobileServerViewModel) + ".Certificate";
        private readonly IMobileServerDomain _domainModel;
        private string _serverName;
        private string _ipAddress;
        private string _serverNamePlaceholder;
        private string _ipAddressPlaceholder;
        private string _testIpButtonText;
        private string _saveButtonText;
        /// <summary>
        /// The authorization code is typed or taken from a scanned payload, and it is cleared after
        /// a successful authorization.
        /// </summary>
        private string _authCode;
        private bool _isAuthVisible;

        public EnterMobileServerViewModel(IPageViewModelParams parameters, IMobileServerDomain domainModel)
            : base(parameters)
        {
            this._domainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));

            // Writes the backing fields directly because the commands do not exist yet. The
            // ServerName and IpAddress setters call OnCanExecuteChanged on them, and the IpAddress
            // setter also writes back to the domain.
            this.SetValuesFromServerInProgress();

            this.Title = this.LocalizationProvider.Localize("EnterIpAdressItem_Title");
            this.ExplanationText = this.LocalizationProvider.Localize("EnterIpAdressItem_Explanation");
            this.ServerNamePlaceholder = this.LocalizationProvider.Localize("EnterIpAdressItem_Name");
            this.IpAddressPlaceholder = this.LocalizationProvider.Localize("EnterIpAdressItem_IpAddress");
            this.AuthCodePlaceholder = this.LocalizationProvider.Localize("EnterIpAdressItem_AuthCode");
            this.TestIpButtonText = this.LocalizationProvider.Localize("EnterIpAdressItem_TestIp");
            this.SaveButtonText = this.LocalizationProvider.Localize("EnterIpAdressItem_Save");
            this.AuthButtonText = this.LocalizationProvider.Localize("EnterIpAdressItem_Auth_Button_Text");
            this.AuthExplanationText = this.LocalizationProvider.Localize("EnterIpAdressItem_AuthCode_Explanation");

            // Completing the name entry moves focus to the address field.
            this.ServerNameCompletedCommand = this.CreateCommand(() => this.SetFocus(nameof(this.IpAddress)), nameof(this.ServerNameCompletedCommand));
            this.TestIpCommand = this.CreateCommand(this.TestUrl, this.IsTestIpButtonEnabled, nameof(this.TestIpCommand));
            this.SaveCommand = this.CreateCommand(this.SaveMobileServerInProcess, this.IsSaveButtonEnabled, nameof(this.SaveCommand));
            this.AuthCommand = this.CreateCommand(this.AuthUrl, this.IsAuthButtonEnabled, nameof(this.AuthCommand));
            this.ScanQrCodeCommand = this.CreateCommand(this.ScanQrCode, nameof(this.ScanQrCodeCommand));
        }

        public string ExplanationText { get; }

        public string AuthExplanationText { get; }

        public string AuthButtonText { get; set; }

        public string AuthCodePlaceholder { get; set; }

        public RelayCommand ServerNameCompletedCommand { get; }

        public RelayCommand TestIpCommand { get; }

        public RelayCommand SaveCommand { get; }

        public RelayCommand AuthCommand { get; }

        public RelayCommand ScanQrCodeCommand { get; }

        public string ServerName
        {
            get => this._serverName;
            set
            {
                this.Set(ref this._serverName, value);
                // The name is copied to the server in process only when one exists. The view value
                // is still updated either way.
                if (this._domainModel?.MobileServerInProcess != null)
                {
                    this._domainModel.MobileServerInProcess.Name = value;
                }
                this.TestIpCommand.OnCanExecuteChanged();
                this.SaveCommand.OnCanExecuteChanged();
                this.AuthCommand.OnCanExecuteChanged();
            }
        }

        public string IpAddress
        {
            get => this._ipAddress;
            set
            {
                this.Set(ref this._ipAddress, value);

                // Version is reset only when the URL actually changes, because a version stored by
                // a successful test belongs to the old URL. Setting the same URL again keeps the
                // version.
                if (this._domainModel.MobileServerInProcess.Url != value)
                {
                    this._domainModel.MobileServerInProcess.Url = value;
                    this._domainModel.MobileServerInProcess.Version = null;
                }

                this.IsAuthVisible = !string.IsNullOrEmpty(value) && (value.StartsWith("https") || MobileServerService.IsUrlFake(value));

                this.TestIpCommand.OnCanExecuteChanged();
                this.SaveCommand.OnCanExecuteChanged();
                this.AuthCommand.OnCanExecuteChanged();
            }
        }

        public string ServerNamePlaceholder
        {
            get => this._serverNamePlaceholder;
            set => this.Set(ref this._serverNamePlaceholder, value);
        }

        public string IpAddressPlaceholder
        {
            get => this._ipAddressPlaceholder;
            set => this.Set(ref this._ipAddressPlaceholder, value);
        }

        public string TestIpButtonText
        {
            get => this._testIpButtonText;
            set => this.Set(ref this._testIpButtonText, value);
        }

        public string SaveButtonText
        {
            get => this._saveButtonText;
            set => this.Set(ref this._saveButtonText, value);
        }

        public string AuthCode
        {
            get => this._authCode;
            set
            {
                this.Set(ref this._authCode, value);
                this.AuthCommand.OnCanExecuteChanged();
            }
        }

        public bool IsAuthVisible
        {
            get => this._isAuthVisible;
            private set => this.Set(ref this._isAuthVisible, value);
        }

        public bool IsInputComplete()
        {
            if (string.IsNullOrWhiteSpace(this.ServerName)) return false;
            if (string.IsNullOrWhiteSpace(this.IpAddress)) return false;

            return true;
        }

        /// <summary>
        /// Also requires that no test is running, because IsBusy mirrors the test request's
        /// refreshing state.
        /// </summary>
        public bool IsTestIpButtonEnabled()
        {
            return this.IsInputComplete() && !this.IsBusy;
        }

        public bool IsSaveButtonEnabled() => this.IsInputComplete();

        /// <summary>
        /// Authorization needs a non-whitespace code in addition to a name and an address.
        /// </summary>
        public bool IsAuthButtonEnabled()
        {
            if (string.IsNullOrWhiteSpace(AuthCode)) return false;

            return this.IsInputComplete();
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            this._domainModel.PropertyChanged += this.DomainModel_OnPropertyChanged;
            this._domainModel.TestIpServiceRequest.OnIsRefreshingChanged += this.TestIpServiceRequestOnIsRefreshingChanged;
            this._domainModel.TestIpServiceRequest.OnSucceeded += this.DomainModel_OnTestIpSucceeded;
            this._domainModel.TestIpServiceRequest.OnThrewException += this.DomainModel_OnTestIpFailed;
            this._domainModel.CertificateInfoServiceRequest.OnIsRefreshingChanged += this.CertificateInfoServiceRequest_OnIsRefreshingChanged;
            this._domainModel.OnServerCertificateAuthorizationThrewException += this.OnServerCertificateAuthorizationThrewException;
            this._domainModel.OnServerCertificateAuthorized += this.OnServerCertificateAuthorized;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            this._domainModel.PropertyChanged -= this.DomainModel_OnPropertyChanged;
            this._domainModel.TestIpServiceRequest.OnIsRefreshingChanged -= this.TestIpServiceRequestOnIsRefreshingChanged;
            this._domainModel.TestIpServiceRequest.OnSucceeded -= this.DomainModel_OnTestIpSucceeded;
            this._domainModel.TestIpServiceRequest.OnThrewException -= this.DomainModel_OnTestIpFailed;
            this._domainModel.CertificateInfoServiceRequest.OnIsRefreshingChanged -= this.CertificateInfoServiceRequest_OnIsRefreshingChanged;
            this._domainModel.OnServerCertificateAuthorizationThrewException -= this.OnServerCertificateAuthorizationThrewException;
            this._domainModel.OnServerCertificateAuthorized -= this.OnServerCertificateAuthorized;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // Input from a Bluetooth scanner is treated like a scanned code and parsed as JSON
            // connection info.
            HandleScannedQrCode(input);
        }

        private void DomainModel_OnTestIpFailed(Exception exception)
        {
            this.DisplayTestIpFailureAlert(exception);
        }

        private void DisplayTestIpFailureAlert(Exception exception)
        {
            // Trailing periods are trimmed so the reason fits into the localized sentence. A null
            // exception or a null message selects the text without a reason.
            var reason = exception?.Message?.TrimEnd('.');
            var message = reason is not null ? this.LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Failure_Alert_Message_With_Reason", reason) : this.LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Failure_Alert_Message");
            this.AlertService.DisplayAlert(
                this.LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Failure_Alert_Title"),
                message,
                this.LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Failure_Alert_Positive_Button"),
                () => this.SaveCommand.Execute(null),
                this.LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Failure_Alert_Negative_Button"));
        }

        private void DomainModel_OnTestIpSucceeded()
        {
            var mobileServerVersion = this._domainModel.TestIpServiceRequest.Result;

            // A null result counts as failure and shows the alert without a reason. A non-null
            // result stores the reported version on the server in process before offering Save.
            if (mobileServerVersion is not null)
            {
                this._domainModel.MobileServerInProcess.Version = mobileServerVersion.Version;
                this.AlertService.DisplayAlert(
                    this.LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Success_Alert_Title"),
                    this.LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Success_Alert_Message"),
                    this.LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Success_Alert_Positive_Button"),
                    () => this.SaveCommand.Execute(null),
                    this.LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Success_Alert_Negative_Button"));
            }
            else
            {
                this.DisplayTestIpFailureAlert(null);
            }
        }

        private void OnServerCertificateAuthorized()
        {
            // Clearing the code through its setter also disables AuthCommand until a new code is
            // entered.
            this.AuthCode = string.Empty;
            this.AlertService.DisplayAlert(
                this.LocalizationProvider.Localize("EnterIpAdressItem_Auth_Success_Alert_Title"),
                this.LocalizationProvider.Localize("EnterIpAdressItem_Auth_Success_Alert_Message"),
                this.LocalizationProvider.Localize("EnterIpAdressItem_Auth_Success_Alert_Positive_Button"),
                () => this.SaveCommand.Execute(null),
                this.LocalizationProvider.Localize("EnterIpAdressItem_Auth_Success_Alert_Negative_Button"));
        }

        private void DomainModel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the domain replaces the server in process, reload name and address through the
            // properties, so bindings, commands and certificate visibility are updated.
            if (e.PropertyName == nameof(this._domainModel.MobileServerInProcess))
            {
                var server = this._domainModel.MobileServerInProcess;
                if (server != null)
                {
                    this.ServerName = server.Name;
                    this.IpAddress = server.Url;
                }
                else
                {
                    // Going through the ServerName setter refreshes the commands. The address is
                    // cleared through its backing field because the IpAddress setter writes to the
                    // server in process, which is null here. IsAuthVisible is therefore reset by
                    // hand, since the setter that computes it is bypassed.
                    this.ServerName = null;
                    this.SetValuesFromServerInProgress();
                    this.IsAuthVisible = false;
                }
            }
        }

        private void TestIpServiceRequestOnIsRefreshingChanged(bool isRefreshing)
        {
            // Setting IsBusy and re-evaluating TestIpCommand disables the test button while a test
            // runs, which prevents a second concurrent test. The dialog's cancel button cancels
            // the running request.
            this.IsBusy = isRefreshing;
            this.TestIpCommand.OnCanExecuteChanged();

            if (isRefreshing)
            {
                string cancelText = this.LocalizationProvider.Localize("EnterIpAdressItem_TestIp_Cancel");
                this.ProgressService.Show(TestIpProgressDialogId, null, cancelText, () => this._domainModel.TestIpServiceRequest.Cancel());
            }
            else
            {
                this.ProgressService.Dismiss(TestIpProgressDialogId);
            }
        }

        private void AuthUrl()
        {
            // The outcome arrives through the domain's authorized and authorization-failed events,
            // which are handled below.
            _domainModel.AuthorizeServerCertificate(this.AuthCode);
        }

        private void OnServerCertificateAuthorizationThrewException(Exception exception)
        {
            this.DisplayAuthFailureAlert(exception);
        }

        private void DisplayAuthFailureAlert(Exception exception)
        {
            var reason = exception?.Message?.TrimEnd('.');
            // Unlike the test failure alert, this one has only a close button and offers no save.
            var message = reason is not null ? this.LocalizationProvider.Localize("EnterIpAdressItem_Auth_Failure_Alert_Message_With_Reason", reason) : this.LocalizationProvider.Localize("EnterIpAdressItem_Auth_Failure_Alert_Message");
            this.AlertService.DisplayAlert(
                this.LocalizationProvider.Localize("EnterIpAdressItem_Auth_Failure_Alert_Title"),
                message,
                this.LocalizationProvider.Localize("EnterIpAdressItem_Auth_Failure_Alert_Close_Button"));
        }

        private void CertificateInfoServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            // Mirrors the test dialog handling but leaves IsBusy untouched, so TestIpCommand is
            // not disabled while certificate info is loading.
            if (isRefreshing)
            {
                string cancelText = this.LocalizationProvider.Localize("EnterIpAdressItem_Auth_Cancel");
                this.ProgressService.Show(CertificateProgressDialogId, null, cancelText, () => this._domainModel.CertificateInfoServiceRequest.Cancel());
            }
            else
            {
                this.ProgressService.Dismiss(CertificateProgressDialogId);
            }
        }

        private void ScanQrCode()
        {
            this.OpenScanPage();
        }

        /// <summary>
        /// Invalid JSON and a payload that deserializes to null both produce the same error
        /// broadcast and leave the fields unchanged.
        /// </summary>
        private void HandleScannedQrCode(string input)
        {
            MobileServerConnectionInfoDto connectionInfo;

            try
            {
                connectionInfo = JsonConvert.DeserializeObject<MobileServerConnectionInfoDto>(input);
            }
            catch (Exception)
            {
                this.TextBroadcastService.Broadcast(TextBroadcastType.Error, this.LocalizationProvider.Localize("EnterIpAdressItem_ScanQrCode_Error"));
                return;
            }

            if (connectionInfo == null)
            {
                this.TextBroadcastService.Broadcast(TextBroadcastType.Error, this.LocalizationProvider.Localize("EnterIpAdressItem_ScanQrCode_Error"));
                return;
            }

            // A name the user already entered is kept. Only an empty name is taken from the
            // payload.
            if (string.IsNullOrEmpty(this.ServerName))
            {
                this.ServerName = connectionInfo.Name;
            }

            // The URL is always replaced. Through its setter this recomputes IsAuthVisible before
            // the auth check below reads it.
            this.IpAddress = connectionInfo.Url;

            // A scanned code is used only for https or fake URLs. For example an https URL with a
            // code runs authorization and skips the test, while an http URL with a code ignores
            // the code and tests the URL.
            if (this.IsAuthVisible && !string.IsNullOrEmpty(connectionInfo.AuthCode))
            {
                this.AuthCode = connectionInfo.AuthCode;

                if (this.AuthCommand.CanExecute(null))
                {
                    this.AuthCommand.Execute(null);
                    return;
                }
            }

            // Reached when there is no usable code or authorization cannot run. The test then runs
            // only if TestIpCommand can execute, that is with a complete input and no test already
            // running.
            this.TestIpCommand.ExecuteIfCan(null, true);
        }

        private void SetValuesFromServerInProgress()
        {
            // Null-conditional reads leave both fields null when the domain has no server in
            // process.
            this._serverName = this._domainModel.MobileServerInProcess?.Name;
            this._ipAddress = this._domainModel.MobileServerInProcess?.Url;
        }

        private void TestUrl()
        {
            // The result comes back through TestIpServiceRequest, whose refreshing, success and
            // failure events are handled above.
            this._domainModel.TestUrl();
        }

        private void SaveMobileServerInProcess()
        {
            this._domainModel.SaveMobileServerInProcess();
        }
    }
}
