/*
 * Receives an exception from an HTTP call, together with the call's cancellation token and request
 * identifier.
 */
using System;
using System.Threading;

namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    public interface IHttpClientExceptionHandler
    {
        void HandleException(Exception exception, CancellationToken cancellationToken, Guid requestIdentifier);
    }
}
