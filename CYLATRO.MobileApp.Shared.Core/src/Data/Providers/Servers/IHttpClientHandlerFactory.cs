/*
 * Builds the message handler for an HTTP client, given a validator for server certificates.
 */
using System.Net.Http;

namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    public interface IHttpClientHandlerFactory
    {
        HttpMessageHandler CreateHttpClientHandler(IServerCertificateValidator certificateValidator);
    }
}
