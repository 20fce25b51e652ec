/*
 * Hostname verifier whose Verify returns true for every hostname and session.
 */
using Javax.Net.Ssl;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public class AndroidCustomHostnameVerifier : Java.Lang.Object, IHostnameVerifier
    {
        public bool Verify(string? hostname, ISSLSession? session)
        {
            return true;
        }
    }
}
