using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="NachschubBereichType" />
    /// </summary>
    public interface INachschubBereichTypeFormatter : IEnumFormatter<NachschubBereichType>
    {
    }
}
