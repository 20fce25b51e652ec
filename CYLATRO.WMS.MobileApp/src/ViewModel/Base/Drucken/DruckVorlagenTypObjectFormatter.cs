/*
 * Formats VorlagensetTyp values as localized text through the inherited enum logic;
 * ObjectGroupViewModel receives it through its interface to build header titles.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Drucken;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Drucken;

public class DruckVorlagenTypObjectFormatter : EnumFormatter<VorlagensetTyp>, IDruckVorlagenTypObjectFormatter
{
	public DruckVorlagenTypObjectFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
	{
	}
}
