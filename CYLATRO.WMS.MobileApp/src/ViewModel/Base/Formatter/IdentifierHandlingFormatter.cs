/*
 * Produces localized text for IdentifierHandling values; the inherited EnumFormatter handles keys
 * and lookup, and nothing is overridden.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class IdentifierHandlingFormatter : EnumFormatter<IdentifierHandling>, IIdentifierHandlingFormatter
{
	public IdentifierHandlingFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
	{
	}
}
