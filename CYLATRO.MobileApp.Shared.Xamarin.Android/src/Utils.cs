/*
 * Logs a snapshot of the Java heap and never lets a failure reach the caller.
 */
using CYLATRO.MobileApp.Shared.Core.Logging;
using System;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public static class Utils
    {
        public static void LogMemoryUsage(ILogger logger)
        {
            try
            {
                var runtime = Java.Lang.Runtime.GetRuntime();
                
                if (runtime == null)
                {
                    return;
                }
                
                var total = runtime.TotalMemory();
                var max = runtime.MaxMemory();
                var free = runtime.FreeMemory();

                // Share of the allocated heap in use; with 64 MB total and 16 MB free this gives
                // 0.75, logged as 75.00 %.
                var usedPct = (double)(total - free) / total;

                if (logger != null)
                {
                    logger.Log($"Memory: {max:N} max, {total:N} total, {free:N} free ({usedPct:P} used)");
                }
            }
            catch
            {
                // Do not fail if there's an error on getting memory in use
            }
        }
    }
}
