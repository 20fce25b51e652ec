using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Diagnostics
{
    /// <inheritdoc cref="ISendBugReportServiceRequest" />
    public class SendBugReportServiceRequest : ServiceObjectRequest<DiagnosticsResult>, ISendBugReportServiceRequest
    {
        /// <inheritdoc />
        public SendBugReportServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public BugReport BugReport { get; set; }

        /// <inheritdoc />
        protected override async Task<DiagnosticsResult> FetchObjectAsync()
            => await GetService<IDiagnosticsService>().SendBugReportAsync(CancellationTokenSource.Token, BugReport, RequestId);
    }
}
