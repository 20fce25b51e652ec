/*
 * Translates Android and Java network exceptions from an HTTP request into
 * OperationCanceledException or ConnectionFailedException with a localized message, and logs each
 * one with the request identifier. The checks run in order and the first match throws. Anything
 * that matches none of them goes to the base handler.
 */
using CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using Java.IO;
using Java.Net;
using Javax.Net.Ssl;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public class AndroidHttpClientExceptionHandler : HttpClientExceptionHandler
    {
        private readonly ILogger _logger;
        private readonly ILocalizationProvider _localizationProvider;

        public AndroidHttpClientExceptionHandler(ILogger logger, ILocalizationProvider localizationProvider) : base(logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
        }

        public override void HandleException(Exception exception, CancellationToken cancellationToken, Guid requestIdentifier)
        {
            // A Java IOException with the message "Canceled" becomes an OperationCanceledException
            // tied to the caller's token.
            if (exception is IOException ioException && ioException.Message == "Canceled")
            {
                _logger.Log(exception, $"Request {requestIdentifier}");
                throw new OperationCanceledException(ioException.Message, ioException, cancellationToken);
            }

            // A timeout counts as a connection failure only when the caller has not cancelled; a
            // timeout after cancellation falls through to the base handler.
            if (exception is SocketTimeoutException && !cancellationToken.IsCancellationRequested)
            {
                _logger.Log(exception, $"Request {requestIdentifier} Timeout");
                throw new ConnectionFailedException(_localizationProvider.Localize("no_connection_timeout"));
            }

            // A SocketException, or a WebException wrapping a ConnectException, gives the plain
            // no-connection message.
            if (exception is SocketException || exception is WebException webException && webException.InnerException is ConnectException)
            {
                _logger.Log(exception, $"Request {requestIdentifier}");
                throw new ConnectionFailedException(_localizationProvider.Localize("no_connection"));
            }

            if (exception is SSLHandshakeException)
            {
                _logger.Log(exception, $"Request {requestIdentifier}");
                // TLS handshake failures get their own message key.
                throw new ConnectionFailedException(_localizationProvider.Localize("no_connection_cert"));
            }

            base.HandleException(exception, cancellationToken, requestIdentifier);
        }
    }
}
