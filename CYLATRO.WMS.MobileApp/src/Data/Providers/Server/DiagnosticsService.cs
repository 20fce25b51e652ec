/*
 * Sends user feedback and bug reports to the server. Both methods post to a fixed diagnostics path
 * through the inherited PostObjectAsync, naming the input model and its DTO, then the result model
 * and its DTO. Each returns the server's DiagnosticsResult.
 */
namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    using CYLATRO.MobileApp.Shared.Core;
    using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
    using CYLATRO.WMS.MobileApp.Data.Services;
    using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Diagnostics;
    using System.Threading;
    using System.Threading.Tasks;

    public class DiagnosticsService : RestClientService, IDiagnosticsService
    {
        public DiagnosticsService(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public async Task<DiagnosticsResult> SendFeedbackAsync(CancellationToken cancellationToken, Feedback feedback, System.Guid identifier)
        {
            // The caller's identifier and the constant true are passed through unchanged; the bug
            // report call uses the same arguments.
            var result = await this.PostObjectAsync<Feedback, MobileFeedbackDto, DiagnosticsResult, MobileDiagnosticsResultDto>(cancellationToken, "diagnostics/feedback", feedback, identifier, true);
            return result;
        }

        public async Task<DiagnosticsResult> SendBugReportAsync(CancellationToken cancellationToken, BugReport report, System.Guid identifier)
        {
            var result = await this.PostObjectAsync<BugReport, MobileBugReportDto, DiagnosticsResult, MobileDiagnosticsResultDto>(cancellationToken, "diagnostics/bugreport", report, identifier, true);
            return result;
        }
    }
}
