/*
 * Adds crash handling to the diagnostics handler. A bug report is built asynchronously from crash
 * information and an optional message, and that report is what SendBugReport takes. Crash
 * information can also be sent or logged on its own.
 */
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;

namespace CYLATRO.MobileApp.Shared.Core.Diagnostics
{
    public interface IBugReportHandler : IDiagnosticsHandler
    {
        System.Threading.Tasks.Task<BugReport> CreateBugReportAsync(CrashInformation crashInformation, string message = null);

        void SendBugReport(BugReport bugReport);

        void SendCrashInformation(CrashInformation crashInformation);

        void LogCrashInformation(CrashInformation crashInformation);
    }
}
