/*
 * Request contract carrying an ArtikelId together with an ArtikelDetail value, based on the plain
 * IServiceRequest.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

public interface IChangeArtikelDetails : IServiceRequest
{
    int ArtikelId { get; set; }

    ArtikelDetail ArtikelDetail { get; set; }
}
