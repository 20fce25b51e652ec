/*
 * Wraps one HttpClient behind IHttpClient: the constructor builds it from a message handler, base
 * address and timeout, SendAsync forwards each request to it, and Dispose releases it.
 */
namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    using System;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Adaptor to the <see cref="HttpClient"/>.
    /// </summary>
    public sealed class HttpClientAdaptor : IHttpClient
    {
        private readonly HttpClient _httpClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpClientAdaptor"/> class.
        /// </summary>
        public HttpClientAdaptor(HttpMessageHandler handler, Uri baseAddress, TimeSpan timeout)
        {
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }

            if (baseAddress == null)
            {
                throw new ArgumentNullException(nameof(baseAddress));
            }

            // The single-argument HttpClient constructor takes ownership of handler, so disposing
            // this adaptor also disposes the handler; HttpClient itself rejects a zero or negative
            // timeout other than InfiniteTimeSpan.
            this._httpClient = new HttpClient(handler)
            {
                BaseAddress = baseAddress,
                Timeout = timeout
            };
        }

        public void Dispose()
        {
            this._httpClient?.Dispose();
        }

        public async Task<HttpResponseMessage> SendAsync(
            HttpRequestMessage request,
            HttpCompletionOption completionOption,
            CancellationToken cancellationToken)
        {
            // Relative request URIs resolve against the base address given to the constructor.
            return await this._httpClient.SendAsync(
                request: request,
                completionOption: completionOption,
                cancellationToken: cancellationToken);
        }
    }
}
