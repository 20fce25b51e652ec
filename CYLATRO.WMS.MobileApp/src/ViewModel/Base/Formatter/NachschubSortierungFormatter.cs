/*
 * Formats NachschubSortierung values for display via EnumFormatter, passing the localization
 * provider through and overriding nothing.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class NachschubSortierungFormatter : EnumFormatter<NachschubSortierung>, INachschubSortierungFormatter
{
	public NachschubSortierungFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
	{
	}
}
