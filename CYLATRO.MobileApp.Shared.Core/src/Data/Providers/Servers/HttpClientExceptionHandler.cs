/*
 * Handles failed HTTP requests by logging the exception with the request's Guid and exception
 * type; it never rethrows and ignores the cancellation token, and subclasses can override
 * HandleException.
 */
namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    using System;
    using System.Threading;
    using CYLATRO.MobileApp.Shared.Core.Logging;

    /// <summary>
    /// Default implementation for handling exceptions.
    /// </summary>
    public class HttpClientExceptionHandler : IHttpClientExceptionHandler
    {
        private readonly ILogger _logger;

        /// <summary>
        /// Initializes a new <see cref="HttpClientExceptionHandler"/> instance.
        /// </summary>
        /// <param name="logger">Logger.</param>
        public HttpClientExceptionHandler(ILogger logger)
        {
            this._logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <inheritdoc />
        public virtual void HandleException(Exception exception, CancellationToken cancellationToken, Guid requestIdentifier)
        {
            // The null-conditional keeps a null exception from throwing here; the type name then
            // drops out of the message.
            this._logger.Log(
                exception: exception,
                message: $"Request {requestIdentifier} threw unexpected exception {exception?.GetType().FullName}");
        }
    }
}
