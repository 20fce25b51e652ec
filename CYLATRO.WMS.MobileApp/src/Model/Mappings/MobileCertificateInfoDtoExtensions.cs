/*
 * Copies the four certificate fields of a MobileCertificateInfoDto into a new CertificateInfo one
 * to one, with no conversion or checks.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;

namespace CYLATRO.WMS.MobileApp.Model.Mappings
{
    public static class MobileCertificateInfoDtoExtensions
    {
        public static CertificateInfo Map(this MobileCertificateInfoDto source)
        {
            // A null source throws on the first property read.
            return new CertificateInfo()
            {
                FullAuthCode = source.FullAuthCode,
                Thumbprint = source.Thumbprint,
                SerialNumber = source.SerialNumber,
                Hash = source.Hash
            };
        }
    }
}
