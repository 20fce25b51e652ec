/*
 * Turns BuchungSuccessBroadcastOption values into localized text; all key lookup and formatting
 * come from EnumFormatter, with the provider passed straight through.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class BuchungSuccessBroadcastOptionFormatter
	: EnumFormatter<BuchungSuccessBroadcastOption>, IBuchungSuccessBroadcastOptionFormatter
{
	public BuchungSuccessBroadcastOptionFormatter(ILocalizationProvider localizationProvider) : base(
		localizationProvider)
	{
	}
}
