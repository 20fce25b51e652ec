/*
 * Fetches certificate information from the mobile server for a server URL and the first characters
 * of an authorization code. Setting Url or AuthCode calls ParameterChanged, and FetchObjectAsync
 * then sends Url and the derived prefix, never the full code.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    public class GetCertificateInfoServiceRequest : ServiceObjectRequest<CertificateInfo>, IGetCertificateInfoServiceRequest
    {
        private string? _authCode;
        private string? _url;

        public GetCertificateInfoServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Derived only in the AuthCode setter, which is the one place in this class that assigns
        /// it.
        /// </summary>
        public string? AuthCodePrefix { get; private set; }

        public string? Url
        {
            get => _url;
            set
            {
                _url = value;
                ParameterChanged();
            }
        }

        public string? AuthCode
        {
            get => _authCode;
            set
            {
                _authCode = value;
                // Keeps at most the first four characters: "AB12XY" gives "AB12", "AB" stays "AB",
                // and null gives null without Substring being called.
                AuthCodePrefix = value?.Substring(0, System.Math.Min(4, value.Length));
                ParameterChanged();
            }
        }

        protected override async Task<CertificateInfo?> FetchObjectAsync()
        {
            var mobileServerService = GetService<IMobileServerService>();
            return await mobileServerService.GetCertificateInfoAsync(CancellationTokenSource.Token, Url, AuthCodePrefix);
        }
    }
}
