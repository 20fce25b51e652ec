// Stand-in for Mono.Android's Javax.Net.Ssl: the SSL types that 005's client handler and trust manager name.
using Java.Security;
using Java.Security.Cert;

namespace Javax.Net.Ssl
{
	public interface ITrustManager : Android.Runtime.IJavaObject
	{
	}

	public interface IKeyManager : Android.Runtime.IJavaObject
	{
	}

	public interface IX509TrustManager : ITrustManager
	{
		void CheckClientTrusted(X509Certificate[] chain, string authType);

		void CheckServerTrusted(X509Certificate[] chain, string authType);

		X509Certificate[] GetAcceptedIssuers();
	}

	public interface ISSLSession : Android.Runtime.IJavaObject
	{
	}

	public interface IHostnameVerifier : Android.Runtime.IJavaObject
	{
		bool Verify(string hostname, ISSLSession session);
	}

	public class SSLSocketFactory : Java.Lang.Object
	{
		internal SSLSocketFactory(ITrustManager[] trustManagers)
		{
			TrustManagers = trustManagers;
		}

		internal ITrustManager[] TrustManagers { get; }
	}

	/// <summary>Holds the trust managers it was initialised with; its socket factory hands them on.</summary>
	public sealed class SSLContext : Java.Lang.Object
	{
		private SSLContext()
		{
		}

		/// <summary>
		/// The protocol name is ignored here, whereas Java throws NoSuchAlgorithmException for a
		/// protocol that no provider supports.
		/// </summary>
		public static SSLContext GetInstance(string protocol)
		{
			return new SSLContext();
		}

		/// <summary>
		/// Before Init, this stub gives a factory with no trust managers, whereas Java throws
		/// IllegalStateException.
		/// </summary>
		public SSLSocketFactory SocketFactory { get; private set; } = new SSLSocketFactory(null);

		public void Init(IKeyManager[] km, ITrustManager[] tm, SecureRandom random)
		{
			SocketFactory = new SSLSocketFactory(tm);
		}
	}

	public class HttpsURLConnection : Java.Lang.Object
	{
		public SSLSocketFactory SSLSocketFactory { get; set; }
	}

	public class SSLException : Java.IO.IOException
	{
		public SSLException(string message) : base(message)
		{
		}
	}

	public class SSLHandshakeException : SSLException
	{
		public SSLHandshakeException(string message) : base(message)
		{
		}
	}
}
