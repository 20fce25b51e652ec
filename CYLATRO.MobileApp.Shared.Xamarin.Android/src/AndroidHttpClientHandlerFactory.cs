/*
 * Builds the HTTP message handler with connect and read timeouts taken from settings. A null
 * validator gives a stock AndroidClientHandler. Any other validator gives an
 * AndroidCustomClientHandler that checks server certificates through that validator.
 */
using CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers;
using CYLATRO.MobileApp.Shared.Core.Service;
using System;
using System.Net.Http;
using Xamarin.Android.Net;
using Java.Lang;
using Javax.Net.Ssl;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public class AndroidHttpClientHandlerFactory : IHttpClientHandlerFactory
    {
        private readonly ISettingsData _settingsData;

        public AndroidHttpClientHandlerFactory(ISettingsData settingsData)
        {
            _settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
        }

        public HttpMessageHandler CreateHttpClientHandler(IServerCertificateValidator certificateValidator)
        {
            // ConnectionTimeout is read as milliseconds and used for both timeouts; for example,
            // 30000 gives 30 seconds each.
            var timeout = TimeSpan.FromMilliseconds(_settingsData.ConnectionTimeout);
            if (certificateValidator is null)
            {
                return new AndroidClientHandler
                {
                    ConnectTimeout = timeout,
                    ReadTimeout = timeout
                };
            }

            return new AndroidCustomClientHandler(certificateValidator)
            {
                ConnectTimeout = timeout,
                ReadTimeout = timeout
            };
        }
    }
}
