/*
 * No members; the group-list request contract fixed to ArtikelMitEinlagerungen.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IEingelagerteArtikelServiceRequest : IServiceGroupListRequest<ArtikelMitEinlagerungen>
    {
    }
}
