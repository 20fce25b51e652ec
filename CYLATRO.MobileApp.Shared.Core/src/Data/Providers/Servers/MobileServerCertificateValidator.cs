/*
 * Accepts a server certificate only if both its thumbprint and its serial number equal the pair
 * given at construction, compared case-insensitively.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    public class MobileServerCertificateValidator : IServerCertificateValidator
    {
        private readonly string _validThumbprint;
        private readonly string _validSerialNumber;
        public MobileServerCertificateValidator(string thumbprint, string serialNumber)
        {
            _validThumbprint = thumbprint ?? throw new ArgumentNullException(nameof(thumbprint));
            _validSerialNumber = serialNumber ?? throw new ArgumentNullException(nameof(serialNumber));

        }
        /// <summary>
        /// For example, thumbprint "ab12" matches a stored "AB12". A null argument never equals the
        /// stored non-null value, so it gives false.
        /// </summary>
        public bool IsCertificateValid(string thumbprint, string serialNumber)
        {
            return string.Compare(thumbprint, _validThumbprint, StringComparison.InvariantCultureIgnoreCase) == 0
                   && string.Compare(serialNumber, _validSerialNumber, StringComparison.InvariantCultureIgnoreCase) == 0;
        }
    }
}
