/*
 * Shared group-list base for ArtikelMitEinlagerungen groups with ArtikelEinlagerungInfo children.
 * It declares no fetch, and the derived Bestellung and Lieferant requests supply FetchListAsync.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class EingelagerteArtikelServiceRequest : ServiceGroupListRequest<ArtikelMitEinlagerungen, ArtikelEinlagerungInfo>, 
        IEingelagerteArtikelServiceRequest
    {
        public EingelagerteArtikelServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
