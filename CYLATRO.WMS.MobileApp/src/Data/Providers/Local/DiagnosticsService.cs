/*
 * Local diagnostics service that sends nothing to a server. Each call runs inside the base
 * Service's DelayedTaskAsync, writes a log line and returns a fixed DiagnosticsResult.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Logging;
using System.Threading;
using System.Threading.Tasks;
using System;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class DiagnosticsService : Service, IDiagnosticsService
    {
        private readonly ILogger _logger;

        public DiagnosticsService(ISettingsData settingsData, ILocalizationProvider localizationProvider,
            CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider, ILogger logger) : base(serviceProvider, settingsData,
            localizationProvider)
        {
            // A logger is required, and a null one fails at construction.
            this._logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public async Task<DiagnosticsResult> SendFeedbackAsync(CancellationToken cancellationToken, Feedback feedback, Guid identifier)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // Only the message and the context's length are logged, so both feedback and
                // feedback.Context must be non-null.
                this._logger.Log($"{nameof(DiagnosticsService)}.{nameof(this.SendFeedbackAsync)} {feedback.Message} Context length: {feedback.Context.Length}");
                return new DiagnosticsResult();
            });
        }

        public async Task<DiagnosticsResult> SendBugReportAsync(CancellationToken cancellationToken, BugReport report, Guid identifier)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                this._logger.Log($"{nameof(DiagnosticsService)}.{nameof(this.SendBugReportAsync)} {report.UserMessage} {report.ExceptionMessage}");
                // Every bug report gets the same canned answer, which claims a solution and an
                // available server update whatever the report says.
                return new DiagnosticsResult() {
                    HasSolution = true,
                    ServerUpdateWithBugFixAvailable = true,
                    Message = "Der Fehler ist ab App-Version 1.6.0.0 (1234) behoben.",
                    Support = "Ticket 98765",
                    Url = "https://docs.example/wms/wms-mobile/"
                };
            });
        }

    }
}
