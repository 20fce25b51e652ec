/*
 * Trust manager that accepts a server only when an external validator recognises the leaf
 * certificate's SHA-1 thumbprint together with its serial number. Both values are turned into
 * lowercase hex strings before they are passed on. Rejection is signalled by throwing
 * CertificateException.
 */
using System;
using Java.Lang;
using Java.Security;
using Java.Security.Cert;
using Javax.Net.Ssl;
using CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers;
using Exception = System.Exception;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public class AndroidCustomTrustManager : Java.Lang.Object, IX509TrustManager
    {
        public AndroidCustomTrustManager(IServerCertificateValidator certificateValidator)
        {
            CertificateValidator = certificateValidator ?? throw new ArgumentNullException(nameof(certificateValidator));
        }

        public IServerCertificateValidator CertificateValidator { get; set; }

        private string GetSerialNumber(X509Certificate certificate)
        {
            // Serial bytes come from the Java BigInteger, which can add a leading zero sign byte:
            // serial 0x80 gives bytes 00 80 and the string "0080".
            return GetHexString(certificate.SerialNumber?.ToByteArray());
        }

        private string GetThumbprint(X509Certificate certificate)
        {
            // The hash covers the full DER encoding of the certificate returned by GetEncoded, not
            // just its public key.
            var sha1 = MessageDigest.GetInstance("SHA-1");

            var publicKey = certificate.GetEncoded();
            if (publicKey is null)
            {
                throw new CertificateException("Certificate could not be encoded");
            }

            var bytes = sha1.Digest(publicKey);

            return GetHexString(bytes);
        }

        private string GetHexString(byte[] publicKey)
        {
            var hexString = new StringBuffer();
            foreach (var t in publicKey)
            {
                // Masking with 0xFF maps the signed byte to 0–255, and a one-digit result is
                // padded: byte 0x0A gives "a", written as "0a", so each byte yields two
                // characters.
                var h = Integer.ToHexString(0xFF & t);
                if (h.Length == 1)
                    hexString.Append("0");

                hexString.Append(h);
            }

            return hexString.ToString();
        }

        /// <summary>
        /// Client certificates are not checked.
        /// </summary>
        public void CheckClientTrusted(X509Certificate[]? chain, string? authType)
        {
        }

        public void CheckServerTrusted(X509Certificate[]? chain, string? authType)
        {
            if (chain == null || chain.Length < 1)
            {
                throw new CertificateException("Certificate chain is empty");
            }

            // Only the first certificate in the chain is checked; the remaining certificates are
            // not examined.
            var certificate = chain[0];

            var serialNumber = GetSerialNumber(certificate);
            var thumbprint = GetThumbprint(certificate);
            if (!CertificateValidator.IsCertificateValid(thumbprint, serialNumber))
            {
                throw new CertificateException("Certificate thumbprint and serial number unknown");
            }
        }

        public X509Certificate[] GetAcceptedIssuers()
        {
            // Reports an empty list of accepted issuers.
            return new X509Certificate[] { };
        }
    }
}
