using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="KommissionierwagenStatus" />
    /// </summary>
    public interface IKommissionierwagenStatusFormatter : IEnumFormatter<KommissionierwagenStatus>
    {
    }
}
