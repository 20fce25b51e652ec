/*
 * Formats AutoStoreBinMode values as display text. It adds nothing to the inherited enum
 * formatting over the given localization provider.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public class AutoStoreBinModeFormatter : EnumFormatter<AutoStoreBinMode>, IAutoStoreBinModeFormatter
    {
        public AutoStoreBinModeFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
        }
    }
}
