/*
 * Creates a new HttpClientAdaptor on every call, passing handler, base address and timeout through
 * unchanged.
 */
namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    using System;
    using System.Net.Http;

    public class HttpClientFactory : IHttpClientFactory
    {
        public IHttpClient CreateHttpClient(HttpMessageHandler handler, Uri baseAddress, TimeSpan timeout)
        {
            return new HttpClientAdaptor(handler, baseAddress, timeout);
        }
    }
}
