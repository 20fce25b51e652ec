using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Formatter for <see cref="ArtikelSpeicherType" />
    /// </summary>
    public interface IArtikelSpeicherTypeFormatter : IEnumFormatter<ArtikelSpeicherType>
    {
    }
}
