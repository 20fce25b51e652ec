using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="BoxPlatzInfo" />
    /// </summary>
    public interface IBoxPlatzInfoFormatter : IEnumFormatter<BoxPlatzInfo>
    {
    }
}
