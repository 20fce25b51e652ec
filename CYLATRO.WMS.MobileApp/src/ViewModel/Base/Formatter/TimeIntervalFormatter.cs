/*
 * Localizes TimeInterval values for display by relying wholly on EnumFormatter and the injected
 * localization provider.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class TimeIntervalFormatter : EnumFormatter<TimeInterval>, ITimeIntervalFormatter
{
	public TimeIntervalFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
	{
	}
}
