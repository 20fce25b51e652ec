/*
 * Reduces an HTTP client to one asynchronous send method plus disposal, taking the request, a
 * completion option and a cancellation token.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    public interface IHttpClient : System.IDisposable
    {
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption, CancellationToken cancellationToken);
    }
}
