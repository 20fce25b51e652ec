using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="AutoStorePortMode" />
    /// </summary>
    public interface IAutoStorePortModeFormatter : IEnumFormatter<AutoStorePortMode>
    {
    }
}
