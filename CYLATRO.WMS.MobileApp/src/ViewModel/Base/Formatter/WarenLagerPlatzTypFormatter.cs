/*
 * Provides localized labels for LagerPlatzTyp values, inheriting all formatting from EnumFormatter
 * with the provider passed through.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class WarenLagerPlatzTypFormatter : EnumFormatter<LagerPlatzTyp>, IWarenLagerPlatzTypFormatter
{
	public WarenLagerPlatzTypFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
	{
	}
}
