using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="PicklistenStatus" />
    /// </summary>
    public interface IPicklistenStatusFormatter : IEnumFormatter<PicklistenStatus>
    {
    }
}
