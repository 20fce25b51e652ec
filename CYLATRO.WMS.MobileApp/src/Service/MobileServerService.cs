/*
 * Wraps the REST client for testing a mobile server URL and fetching its certificate info. The
 * URLs "Fake" and "FakePacktisch" never reach the network: both calls instead return a built
 * object after a cancellable 200 ms delay. For real URLs the certificate info arrives as JSON, is
 * deserialized into a transfer object and mapped to the model on the thread pool.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Service
{
    public class MobileServerService : RestClientService, IMobileServerService
    {
        public MobileServerService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public static bool IsUrlFake(string url) => url == "Fake" || url == "FakePacktisch";

        private async Task<T> DelayedTaskAsync<T>(CancellationToken cancellationToken, Func<T> function)
        {
            // The delay observes the token, so cancelling during it throws instead of producing
            // the fake result.
            await Task.Delay(200, cancellationToken);
            // With no function the caller receives default, which is null for the reference types
            // used here.
            return function != null ? function() : default;
        }

        public async Task<MobileServer?> TestUrlAsync(CancellationToken cancellationToken, string url)
        {
            if (IsUrlFake(url))
            {
                return await DelayedTaskAsync(cancellationToken, () => new MobileServer
                {
                    Url              = url,
                    Version          = ServiceProvider.GetInstanceOrNull<IApplicationInfo>()?.GetTechnicalVersion()
                }).ConfigureAwait(false);
            }

            return await RestClient.TestIpAsync(cancellationToken, url);
        }

        public async Task<CertificateInfo?> GetCertificateInfoAsync(CancellationToken cancellationToken, string url, string? authCodePrefix)
        {
            if (IsUrlFake(url))
            {
                return await DelayedTaskAsync(cancellationToken, () =>
                {
                    // The fake hash is built from the same thumbprint and serial number placed in
                    // the returned object, so both stay consistent.
                    string hash = MobileServerDomain.BuildCertHash("FakeThumbprint", "FakeSerNo");

                    return new CertificateInfo
                    {
                        FullAuthCode = authCodePrefix + "56",
                        SerialNumber = "FakeSerNo",
                        Thumbprint   = "FakeThumbprint",
                        Hash         = hash
                    };
                }).ConfigureAwait(false);
            }

            string? json = await RestClient.GetCertificateInfoAsync(cancellationToken, url, authCodePrefix);
            if (json == null)
            {
                // A null response from the REST client is passed on as null rather than being
                // deserialized.
                return null;
            }

            var dto = JsonConvert.DeserializeObject<MobileCertificateInfoDto>(json);
            // Mapping runs on the thread pool; if the token is already cancelled the task is
            // cancelled before mapping starts.
            return await Task.Run(() => DataMapper.Map<CertificateInfo>(dto), cancellationToken).ConfigureAwait(false);
        }
    }
}
