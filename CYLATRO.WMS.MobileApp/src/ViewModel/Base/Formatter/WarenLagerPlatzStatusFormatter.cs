/*
 * Formats LagerPlatzStatus values as localized text; EnumFormatter supplies the key building and
 * lookup, and nothing is overridden.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class WarenLagerPlatzStatusFormatter : EnumFormatter<LagerPlatzStatus>, IWarenLagerPlatzStatusFormatter
{
	public WarenLagerPlatzStatusFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
	{
	}
}
