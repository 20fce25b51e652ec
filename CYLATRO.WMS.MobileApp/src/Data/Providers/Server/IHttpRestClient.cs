/*
 * Extends the shared IHttpRestClient of the same name with five asynchronous calls. Each call
 * takes a CancellationToken as its first parameter. LoginAsync and AuthorizedAsync return strings,
 * TestIpAsync returns a MobileServer for an address, and LogoutAsync returns a bool.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public interface IHttpRestClient : CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.IHttpRestClient
    {
        Task<string> GetCertificateInfoAsync(CancellationToken cancellationToken,string ipAddress, string authCodePrefix);
        Task<string> LoginAsync(CancellationToken cancellationToken, string loginName, string password);
        Task<MobileServer> TestIpAsync(CancellationToken cancellationToken, string ipAddress);
        Task<string> AuthorizedAsync(CancellationToken cancellationToken);
        Task<bool> LogoutAsync(CancellationToken cancellationToken);
    }
}
