using System;
using System.Security.Cryptography;
using System.Text;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /// <summary>
    /// Sets up the server being edited: tests its URL and pins its certificate after the auth code
    /// shown by the server was entered. Saving the server is left to the derived domain.
    /// </summary>
    public abstract class MobileServerDomain : DomainModel, IMobileServerDomain
    {
        private readonly ILogger _logger;
        private MobileServer _mobileServerInProcess;

        protected MobileServerDomain(ITestIpServiceRequest testIpServiceRequest, ISettingsData settingsData, ILogger logger,
            IGetCertificateInfoServiceRequest certificateInfoServiceRequest, ILocalizationProvider localizationProvider)
        {
            TestIpServiceRequest = testIpServiceRequest ?? throw new ArgumentNullException(nameof(testIpServiceRequest));
            SettingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            CertificateInfoServiceRequest = certificateInfoServiceRequest ?? throw new ArgumentNullException(nameof(certificateInfoServiceRequest));

            CertificateInfoServiceRequest.OnSucceeded += CertificateInfoServiceRequest_OnSucceeded;
            CertificateInfoServiceRequest.OnThrewException += CertificateInfoServiceRequest_OnThrewException;
        }

        public event Action OnServerCertificateAuthorized;

        public event Action<Exception> OnServerCertificateAuthorizationThrewException;

        public ISettingsData SettingsData { get; }

        public MobileServer MobileServerInProcess
        {
            get => _mobileServerInProcess;
            set => Set(ref _mobileServerInProcess, value);
        }

        public ITestIpServiceRequest TestIpServiceRequest { get; set; }

        public IGetCertificateInfoServiceRequest CertificateInfoServiceRequest { get; set; }

        /// <summary>
        /// Upper-case hex SHA-256 of thumbprint and serial number, the check value the server sends
        /// with its certificate info.
        /// </summary>
        public static string BuildCertHash(string thumbprint, string serialNumber)
        {
            using (var sha256 = SHA256.Create())
            {
                var hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(thumbprint + serialNumber));
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }

        public abstract void SaveMobileServerInProcess();

        public void TestUrl()
        {
            TestIpServiceRequest.Url = MobileServerInProcess.Url;
            TestIpServiceRequest.Refresh();
        }

        /// <summary>
        /// Only the prefix of the code goes to the server; the full code it answers with must equal
        /// the entered one.
        /// </summary>
        public void AuthorizeServerCertificate(string authCode)
        {
            CertificateInfoServiceRequest.Url = MobileServerInProcess.Url;
            CertificateInfoServiceRequest.AuthCode = authCode;
            CertificateInfoServiceRequest.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            CertificateInfoServiceRequest.OnSucceeded -= CertificateInfoServiceRequest_OnSucceeded;
            CertificateInfoServiceRequest.OnThrewException -= CertificateInfoServiceRequest_OnThrewException;

            base.Dispose(disposing);
        }

        /// <summary>
        /// A wrong code or a hash that does not fit the certificate is reported without a reason;
        /// otherwise thumbprint and serial number are pinned on the server in process.
        /// </summary>
        private void CertificateInfoServiceRequest_OnSucceeded()
        {
            var certificateInfo = CertificateInfoServiceRequest.Result;
            if (certificateInfo == null
                || certificateInfo.FullAuthCode != CertificateInfoServiceRequest.AuthCode
                || !string.Equals(certificateInfo.Hash, BuildCertHash(certificateInfo.Thumbprint, certificateInfo.SerialNumber), StringComparison.OrdinalIgnoreCase))
            {
                _logger.Log("Server certificate of {0} not authorized", MobileServerInProcess?.Url);
                OnServerCertificateAuthorizationThrewException?.Invoke(null);
                return;
            }

            MobileServerInProcess.CertificateThumbprint = certificateInfo.Thumbprint;
            MobileServerInProcess.CertificateSerialNumber = certificateInfo.SerialNumber;
            OnServerCertificateAuthorized?.Invoke();
        }

        private void CertificateInfoServiceRequest_OnThrewException(Exception exception)
        {
            _logger.Log(exception, "Server certificate of {0} not authorized", MobileServerInProcess?.Url);
            OnServerCertificateAuthorizationThrewException?.Invoke(exception);
        }
    }
}
