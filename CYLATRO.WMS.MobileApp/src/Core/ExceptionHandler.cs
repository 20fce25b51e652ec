/*
 * Logs each non-null exception, unwraps AggregateException layers, then picks a reaction by the
 * exact runtime type. Cancellations are silent, and data, connection, forbidden and not-found
 * errors broadcast their own message. Unauthorized errors log the user out, return to startup and
 * broadcast an error, while any other type broadcasts a generic localized text.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using CYLATRO.MobileApp.Shared.Core;
    using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
    using CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers;
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using CYLATRO.MobileApp.Shared.Core.Logging;

    /// <inheritdoc />
    public class ExceptionHandler : IExceptionHandler
    {
        private readonly ILogger _logger;

        /// <summary>
        /// Index values of a ForbiddenContentException that are broadcast as information instead of
        /// as an error.
        /// </summary>
        private static readonly string[] ForbiddenSuccessIndizes = ["Pickliste_Contains_Digital_Vouchers_Only"];

        /// <summary>
        /// Creates an new instance from <see cref="ExceptionHandler"/>.
        /// </summary>
        /// <param name="applicationController">The instance of the application controller.</param>
        /// <param name="broadcastService">Instance of a text broadcast service.</param>
        /// <param name="localizationProvider">The instance of the localization provider.</param>
        /// <param name="logger">Instance of an ILogger, used to log exceptions.</param>
        /// <exception cref="ArgumentNullException">Thrown when any parameter is null.</exception>
        public ExceptionHandler(
            IApplicationController applicationController,
            ITextBroadcastService broadcastService,
            ILocalizationProvider localizationProvider,
            ILogger logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.ApplicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            this.BroadcastService = broadcastService ?? throw new ArgumentNullException(nameof(broadcastService));
            this.LocalizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
        }

        private IApplicationController ApplicationController { get; }

        private ITextBroadcastService BroadcastService { get; }

        private ILocalizationProvider LocalizationProvider { get; }

        /// <summary>
        /// Shows an prompt.
        /// </summary>
        /// <param name="exception">The exception being handled.</param>
        public void HandleException(Exception exception)
        {
            if (exception == null)
            {
                return;
            }

            // Logging happens before unwrapping, so the logger receives the original outer
            // exception.
            _logger.Log(exception, nameof(ExceptionHandler));

            // Follows InnerException until it is no longer an AggregateException with inner
            // exceptions, e.g. Aggregate(Aggregate(NotFoundException)) ends at the
            // NotFoundException.
            while (exception is AggregateException aggregateException
                   && aggregateException.InnerExceptions.Count > 0
                   && aggregateException.InnerException != null)
            {
                exception = aggregateException.InnerException;
            }

            // Types are compared with ==, so subclasses of the listed exception types do not match
            // any branch here and fall through to the generic message.
            Type exceptionType = exception.GetType();

            if (exceptionType == typeof(TaskCanceledException))
            {
                return;
            }
            else if (exceptionType == typeof(DataProviderException)
                     || exceptionType == typeof(ConnectionFailedException)
                     || exceptionType == typeof(ForbiddenContentException)
                     || exceptionType == typeof(NotFoundException))
            {
                TextBroadcastType textBroadcastType = TextBroadcastType.Error;
                ForbiddenContentException? forbiddenContentException = exception as ForbiddenContentException;
                // Only a ForbiddenContentException whose Index is listed in
                // ForbiddenSuccessIndizes is downgraded; every other match keeps Error.
                if (forbiddenContentException != null && ForbiddenSuccessIndizes.Contains(forbiddenContentException.Index))
                {
                    textBroadcastType = TextBroadcastType.Information;
                }

                this.BroadcastService.Broadcast(textBroadcastType, exception.Message);
            }
            else if (exceptionType == typeof(UnauthorizedException))
            {
                // Logout is skipped if any link in the chain is null, but navigation to startup
                // still happens.
                this.ApplicationController.MenuViewModel?.UserStateViewModel?.UserState?.Logout();
                this.ApplicationController.NavigateToStartup();
                // An empty or null message is replaced by the localized "login_invalid_token"
                // text.
                var message = string.IsNullOrEmpty(exception.Message) ? this.LocalizationProvider.Localize("login_invalid_token") : exception.Message;
                this.BroadcastService.Broadcast(TextBroadcastType.Error, message);
            }
            else
            {
                // The exception's own message is not shown for unmatched types; it only reaches
                // the log written above.
                var message = this.LocalizationProvider.Localize("unknown_exception");
                this.BroadcastService.Broadcast(TextBroadcastType.Error, message);
            }
        }
    }
}
