/*
 * Declares string-based REST calls for GET, POST, PUT and DELETE, each taking a cancellation token
 * first and then the URL. POST and PUT also take a body object, a required request identifier and
 * an optional compress flag. GET and PUT can take RequestParams.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    public interface IHttpRestClient
    {
        Task<string> GetAsync(CancellationToken cancellationToken, string url, Guid? requestId = null, RequestParams reqParams = null);

        Task<string> PostAsync(CancellationToken cancellationToken, string url, object body, Guid requestId, bool compress = false);

        Task<string> PutAsync(CancellationToken cancellationToken, string url, object body, Guid requestId, bool compress = false, RequestParams reqParams = null);

        /// <summary>
        /// Yields only a bool, where DeleteRetournsResponseContentAsync returns a string.
        /// </summary>
        Task<bool> DeleteAsync(CancellationToken cancellationToken, string url, Guid? requestId = null);

        Task<string> DeleteRetournsResponseContentAsync(CancellationToken cancellationToken, string url, Guid? requestId = null);

        void ClearCache();
    }
}
