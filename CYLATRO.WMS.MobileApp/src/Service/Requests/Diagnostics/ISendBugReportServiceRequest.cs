/*
 * Request contract sending a nullable BugReport and answered with a DiagnosticsResult.
 */
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Diagnostics;

public interface ISendBugReportServiceRequest : IServiceObjectRequest<DiagnosticsResult>
{
    BugReport? BugReport { get; set; }
}
