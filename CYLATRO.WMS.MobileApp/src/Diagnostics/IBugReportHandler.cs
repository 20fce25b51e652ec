/*
 * Extends the shared bug report handler interface of the same name with the request used to send a
 * report.
 */
using System.Runtime.CompilerServices;
using CYLATRO.MobileApp.Shared.Core.Diagnostics;
using CYLATRO.WMS.MobileApp.Service.Requests.Diagnostics;

namespace CYLATRO.WMS.MobileApp.Diagnostics
{
    public interface IBugReportHandler : CYLATRO.MobileApp.Shared.Core.Diagnostics.IBugReportHandler
    {
        ISendBugReportServiceRequest SendBugReportServiceRequest { get; }
    }
}
