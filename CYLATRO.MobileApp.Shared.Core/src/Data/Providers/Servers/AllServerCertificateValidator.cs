/*
 * Accepts any server certificate: IsCertificateValid returns true whatever thumbprint and serial
 * number it gets.
 */
namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    public class AllServerCertificateValidator : IServerCertificateValidator
    {
        public bool IsCertificateValid(string thumbprint, string serialNumber)
        {
            return true;
        }
    }
}
