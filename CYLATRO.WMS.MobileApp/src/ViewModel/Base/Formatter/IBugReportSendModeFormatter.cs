using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="BugReportSendMode" />
    /// </summary>
    public interface IBugReportSendModeFormatter : IEnumFormatter<BugReportSendMode>
    {
    }
}
