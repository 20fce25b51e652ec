/*
 * Checks a server URL and fetches its certificate information, both asynchronously; a leading
 * token parameter allows cancellation.
 */
using CYLATRO.WMS.MobileApp.Model;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service;

public interface IMobileServerService
{
    Task<MobileServer> TestUrlAsync(CancellationToken cancellationToken, string url);

    Task<CertificateInfo> GetCertificateInfoAsync(CancellationToken cancellationToken, string url, string authCodePrefix);
}
