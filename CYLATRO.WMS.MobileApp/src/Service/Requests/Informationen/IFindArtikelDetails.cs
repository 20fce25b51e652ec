/*
 * List request yielding ArtikelDetail entries for the article given by a single ArtikelId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
public interface IFindArtikelDetails : IServiceListRequest<ArtikelDetail>
{
    int ArtikelId { get; set; }
}
