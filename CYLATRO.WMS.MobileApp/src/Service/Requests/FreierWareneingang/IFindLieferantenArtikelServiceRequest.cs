using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang;

/// <summary>
/// Article search limited to articles of one supplier, reusing the article-memory search contract.
/// </summary>
public interface IFindLieferantenArtikelServiceRequest : IFindArtikelByArtikelSpeicherServiceRequest<Artikel>
{
    /// <summary>
    /// Defines the Supplier to find Articles for
    /// </summary>
    int LieferantKey { get; set; }
}
