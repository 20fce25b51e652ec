/*
 * Builds an IHttpClient from a message handler, a base address and a timeout.
 */
using System;
using System.Net.Http;

namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    public interface IHttpClientFactory
    {
        IHttpClient CreateHttpClient(HttpMessageHandler handler, Uri baseAddress, TimeSpan timeout);
    }
}
