using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests;

/// <summary>
/// Sucht sich mit der ArtikelId und dem PlatzName einen Artikel raus
/// </summary>
public interface IGetArtikelByIdAndLagerplatzAsync : IServiceObjectRequest<PlatzAndArtikelMitMhdChargen>
{
    /// <summary>
    /// ArtikelId and PlatzName together identify the article on that place.
    /// </summary>
    int ArtikelId { get; set; }
    string PlatzName { get; set; }
}
