/*
 * Moves work onto the UI thread through Xamarin.Forms Device. Invoke runs a synchronous action,
 * and InvokeAsync returns a task for asynchronous work. Both wrap the call so that an exception is
 * logged with the class name and then rethrown.
 */
using System;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Logging;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Runs actions on the Xamarin.Forms main thread: at once when already on it, otherwise
    /// queued. Failures are logged and passed on.
    /// </summary>
    public class MainThreadDispatcher : IMainThreadDispatcher
    {
        private readonly ILogger _logger;

        public MainThreadDispatcher(ILogger logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public void Invoke(Action action)
        {
            // A null action is ignored without an error.
            if (action == null)
            {
                return;
            }

            void wrapper()
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    _logger.Log($"{nameof(MainThreadDispatcher)} {e}");
                    throw;
                }
            }

            if (Device.IsInvokeRequired)
            {
                // Queued with BeginInvokeOnMainThread, so Invoke returns before the action runs.
                // An exception rethrown there does not reach this caller.
                Device.BeginInvokeOnMainThread(wrapper);
            }
            else
            {
                // Already on the main thread, so the action runs inline and its exception reaches
                // the caller after logging.
                wrapper();
            }
        }

        public Task InvokeAsync(Func<Task> funcTask)
        {
            async Task CallFunctionAsync()
            {
                try
                {
                    await funcTask();
                }
                catch (Exception e)
                {
                    _logger.Log($"{nameof(MainThreadDispatcher)} {e}");
                    throw;
                }
            }

            if (Device.IsInvokeRequired)
            {
                // The returned task completes when the function's own task does, and faults with
                // the logged exception.
                return Device.InvokeOnMainThreadAsync(CallFunctionAsync);
            }

            return CallFunctionAsync();
        }
    }
}
