/*
 * Formats BugReportSendMode values for display by handing the localization provider to
 * EnumFormatter, which does all the work.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class BugReportSendModeFormatter : EnumFormatter<BugReportSendMode>, IBugReportSendModeFormatter
{
    public BugReportSendModeFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
    {
    }
}
