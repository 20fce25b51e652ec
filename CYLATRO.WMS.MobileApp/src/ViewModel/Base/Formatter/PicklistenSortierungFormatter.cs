/*
 * Produces localized text for PicklisteSortierung values, relying on EnumFormatter alone with the
 * injected localization provider.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class PicklistenSortierungFormatter : EnumFormatter<PicklisteSortierung>, IPicklistenSortierungFormatter
{
    public PicklistenSortierungFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
    {
    }
}
