// Stand-in for Mono.Android's Xamarin.Android.Net.AndroidClientHandler: an HttpClientHandler whose server-certificate check
// goes through the trust managers of the socket factory that ConfigureCustomSSLSocketFactory returns, as on a device.
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Javax.Net.Ssl;

namespace Xamarin.Android.Net
{
	public class AndroidClientHandler : HttpClientHandler
	{
		public AndroidClientHandler()
		{
			ServerCertificateCustomValidationCallback = ValidateServerCertificate;
		}

		public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(120);

		public TimeSpan ReadTimeout { get; set; } = TimeSpan.FromHours(24);

		protected virtual SSLSocketFactory ConfigureCustomSSLSocketFactory(HttpsURLConnection connection)
		{
			return null;
		}

		protected virtual IHostnameVerifier GetSSLHostnameVerifier(HttpsURLConnection connection)
		{
			return null;
		}

		private bool ValidateServerCertificate(HttpRequestMessage request, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors errors)
		{
			var connection = new HttpsURLConnection();
			var socketFactory = ConfigureCustomSSLSocketFactory(connection) ?? connection.SSLSocketFactory;
			var trustManager = socketFactory?.TrustManagers?.OfType<IX509TrustManager>().FirstOrDefault();
			var hostnameVerifier = GetSSLHostnameVerifier(connection);

			if (trustManager == null)
			{
				var hostnameOnly = errors == SslPolicyErrors.RemoteCertificateNameMismatch && hostnameVerifier != null;
				// The verifier gets a null session here, not the SSL session of the connection as
				// on a device.
				return errors == SslPolicyErrors.None || hostnameOnly && hostnameVerifier.Verify(request.RequestUri?.Host, null);
			}

			try
			{
				var certificates = chain?.ChainElements.Count > 0
					? chain.ChainElements.Select(e => new Java.Security.Cert.X509Certificate(e.Certificate)).ToArray()
					: new[] { new Java.Security.Cert.X509Certificate(certificate) };
				// The auth type is always "RSA" in this stub, whereas on a device the TLS stack
				// passes the one the handshake used.
				trustManager.CheckServerTrusted(certificates, "RSA");
			}
			catch (Java.Security.Cert.CertificateException)
			{
				return false;
			}

			return (errors & SslPolicyErrors.RemoteCertificateNameMismatch) == 0 || hostnameVerifier?.Verify(request.RequestUri?.Host, null) == true;
		}
	}
}
