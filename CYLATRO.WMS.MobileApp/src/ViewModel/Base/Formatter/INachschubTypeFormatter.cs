using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="NachschublisteType" />
    /// </summary>
    public interface INachschubTypeFormatter : IEnumFormatter<NachschublisteType>
    {
    }
}
