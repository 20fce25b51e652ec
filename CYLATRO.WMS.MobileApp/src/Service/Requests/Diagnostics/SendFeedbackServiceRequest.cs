/*
 * Sends the Feedback set on the request to the diagnostics service together with the base
 * request's RequestId, and returns the DiagnosticsResult it reports.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.Diagnostics
{
    public class SendFeedbackServiceRequest : ServiceObjectRequest<DiagnosticsResult>, ISendFeedbackServiceRequest
    {
        public SendFeedbackServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Feedback? Feedback { get; set; }

        protected override async Task<DiagnosticsResult?> FetchObjectAsync()
        {
            // Feedback is nullable yet passed with the null-forgiving operator, so it must be
            // assigned before the request runs.
            return await GetService<IDiagnosticsService>().SendFeedbackAsync(CancellationTokenSource.Token, Feedback!, RequestId);
        }
    }
}
