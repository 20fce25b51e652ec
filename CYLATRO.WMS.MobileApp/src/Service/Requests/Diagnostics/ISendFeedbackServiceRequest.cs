/*
 * Request contract sending a nullable Feedback and answered with a DiagnosticsResult, in parallel
 * with the bug report request.
 */
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Diagnostics;

public interface ISendFeedbackServiceRequest : IServiceObjectRequest<DiagnosticsResult>
{
    Feedback? Feedback { get; set; }
}
