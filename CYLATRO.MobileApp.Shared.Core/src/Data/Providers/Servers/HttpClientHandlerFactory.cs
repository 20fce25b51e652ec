/*
 * Builds the message handler for HTTP clients, routing server certificate checks to the given
 * validator when one is supplied.
 */
namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    using System.Net.Http;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;

    public class HttpClientHandlerFactory : IHttpClientHandlerFactory
    {
        /// <inheritdoc />
        public HttpMessageHandler CreateHttpClientHandler(IServerCertificateValidator certificateValidator)
        {
            // Null or AllServerCertificateValidator yields a plain handler, leaving the platform's
            // default certificate validation in place.
            if (certificateValidator == null || certificateValidator is AllServerCertificateValidator)
            {
                return new HttpClientHandler();
            }

            // The callback ignores chain and policyErrors, so the validator alone decides from the
            // thumbprint and serial number.
            return new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback = (HttpRequestMessage message,
                    X509Certificate2 certificate2,
                    X509Chain chain,
                    SslPolicyErrors policyErrors) =>
                    certificateValidator.IsCertificateValid(
                        thumbprint: certificate2.Thumbprint,
                        serialNumber: certificate2.SerialNumber)
            };
        }
    }
}
