/*
 * Turns SortDirection values into localized labels, with EnumFormatter doing all the formatting
 * and the constructor only forwarding the provider.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

public class SortDirectionFormatter : EnumFormatter<SortDirection>, ISortDirectionFormatter
{
    public SortDirectionFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
    {
    }
}
