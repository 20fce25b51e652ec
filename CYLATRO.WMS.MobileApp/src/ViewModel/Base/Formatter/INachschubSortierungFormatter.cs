using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="NachschubSortierung" />
    /// </summary>
    public interface INachschubSortierungFormatter : IEnumFormatter<NachschubSortierung>
    {
    }
}
