/*
 * Android HTTP handler whose TLS connections rely on a certificate check supplied by the caller.
 * The constructor builds one TLS context whose only trust manager is AndroidCustomTrustManager.
 * Each HTTPS connection then gets that context's socket factory and an
 * AndroidCustomHostnameVerifier.
 */
using System;
using Android.Runtime;
using CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers;
using Java.Lang;
using Javax.Net.Ssl;
using Xamarin.Android.Net;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public class AndroidCustomClientHandler : AndroidClientHandler
    {
        private readonly SSLContext _sslContext;

        public AndroidCustomClientHandler(IServerCertificateValidator certificateValidator)
        {
            var sslContext = SSLContext.GetInstance("TLS");
            if (sslContext is null)
            {
                throw new Java.Lang.Exception("TLS SSL Context is null");
            }

            // Server certificates are accepted or rejected by certificateValidator through the
            // trust manager.
            sslContext.Init(null, new ITrustManager[] { new AndroidCustomTrustManager(certificateValidator) }, null);
            _sslContext = sslContext;
        }


        protected override SSLSocketFactory? ConfigureCustomSSLSocketFactory(HttpsURLConnection? connection)
        {
            // The same factory is set on the connection when one is given, and it is also
            // returned.
            var socketFactory = _sslContext.SocketFactory;
            if (connection != null)
            {
                connection.SSLSocketFactory = socketFactory;
            }

            return socketFactory;
        }

        protected override IHostnameVerifier GetSSLHostnameVerifier(HttpsURLConnection? connection)
        {
            return new AndroidCustomHostnameVerifier();
        }
    }
}
