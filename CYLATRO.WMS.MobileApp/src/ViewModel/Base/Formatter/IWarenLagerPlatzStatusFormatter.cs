using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="LagerPlatzStatus" />
    /// </summary>
    public interface IWarenLagerPlatzStatusFormatter : IEnumFormatter<LagerPlatzStatus>
    {
    }
}
