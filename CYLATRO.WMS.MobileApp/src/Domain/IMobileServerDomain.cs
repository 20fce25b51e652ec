/*
 * Edits one mobile server entry. It tests its URL, saves it, and authorizes the server certificate
 * with a code. Success and failure of the authorization are reported through two events.
 */
using System;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface IMobileServerDomain 
        : CYLATRO.MobileApp.Shared.Core.IDomainModel
        , INotifyPropertyChanged
        , IDisposable
    {
        event Action OnServerCertificateAuthorized;
        event Action<Exception> OnServerCertificateAuthorizationThrewException;

        MobileServer MobileServerInProcess { get; set; }

        ITestIpServiceRequest TestIpServiceRequest { get; set; }
        IGetCertificateInfoServiceRequest CertificateInfoServiceRequest { get; set; }

        void SaveMobileServerInProcess();
        void TestUrl();

        /// <summary>
        /// The outcome is reported through OnServerCertificateAuthorized or
        /// OnServerCertificateAuthorizationThrewException, not through a return value.
        /// </summary>
        void AuthorizeServerCertificate(string authCode);
    }
}
