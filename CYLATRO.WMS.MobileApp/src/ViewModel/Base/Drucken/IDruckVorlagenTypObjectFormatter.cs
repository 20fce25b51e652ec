using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Drucken;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Drucken
{
    /// <summary>
    /// Formatter for <see cref="VorlagensetTyp" />
    /// </summary>
    public interface IDruckVorlagenTypObjectFormatter : IEnumFormatter<VorlagensetTyp>
    {
    }
}
