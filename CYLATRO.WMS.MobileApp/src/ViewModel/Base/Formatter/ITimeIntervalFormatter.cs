using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="TimeInterval" />
    /// </summary>
    public interface ITimeIntervalFormatter : IEnumFormatter<TimeInterval>
    {
    }
}
