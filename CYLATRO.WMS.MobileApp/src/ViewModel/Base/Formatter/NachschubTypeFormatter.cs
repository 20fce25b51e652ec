/*
 * Localizes NachschublisteType values; all formatting is inherited from EnumFormatter and the
 * constructor just forwards the provider.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class NachschubTypeFormatter : EnumFormatter<NachschublisteType>, INachschubTypeFormatter
{
	public NachschubTypeFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
	{
	}
}
