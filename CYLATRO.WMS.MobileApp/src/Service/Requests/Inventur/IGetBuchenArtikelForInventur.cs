/*
 * List request yielding BuchenArtikel entries for an InventurId, with a GetAllArtikel flag.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

public interface IGetBuchenArtikelForInventur : IServiceListRequest<BuchenArtikel>
{
    int InventurId { get; set; }

    bool GetAllArtikel { get; set; }
}
