/*
 * Decides whether a server certificate is accepted, judged by its thumbprint and serial number.
 */
namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    public interface IServerCertificateValidator
    {
        bool IsCertificateValid(string thumbprint, string serialNumber);
    }
}
