/*
 * Gives display text for PicklistenStatus values through the inherited EnumFormatter, forwarding
 * the provider and adding no logic.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class PicklistenStatusFormatter : EnumFormatter<PicklistenStatus>, IPicklistenStatusFormatter
{
    public PicklistenStatusFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
    {
    }
}
