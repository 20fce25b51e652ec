/*
 * Runs actions and async functions on the Android main thread: calls already on the main looper
 * run directly, and others are queued through Xamarin.Forms' Device. Exceptions are logged with
 * the dispatcher's name and then rethrown.
 */
using Android.OS;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Logging;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class MainThreadDispatcher : IMainThreadDispatcher
    {
        private readonly ILogger _logger;

        public MainThreadDispatcher(ILogger logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public void Invoke(Action action)
        {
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

            // Comparing the current thread's looper with the main looper detects the UI thread.
            // The direct call runs synchronously, while a queued call returns at once, and any
            // rethrown exception then surfaces on the main thread rather than with the caller.
            if (Looper.MyLooper() == Looper.MainLooper)
            {
                wrapper();
            }
            else
            {
                Device.BeginInvokeOnMainThread(wrapper);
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

            if (Looper.MyLooper() == Looper.MainLooper)
            {
                return CallFunctionAsync();
            }

            // The returned task completes when the function's own task does, so awaiting
            // InvokeAsync observes the logged and rethrown exception.
            return Device.InvokeOnMainThreadAsync(CallFunctionAsync);
        }
    }
}
