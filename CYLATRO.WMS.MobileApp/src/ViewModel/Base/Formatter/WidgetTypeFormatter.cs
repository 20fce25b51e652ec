/*
 * Turns WidgetType values into localized text through EnumFormatter alone, with the constructor
 * only forwarding the provider.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class WidgetTypeFormatter : EnumFormatter<WidgetType>, IWidgetTypeFormatter
{
	public WidgetTypeFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
	{
	}
}
