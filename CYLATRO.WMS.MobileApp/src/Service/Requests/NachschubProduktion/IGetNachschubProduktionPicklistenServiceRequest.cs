/*
 * Binds the shared list-request contract to NachschubSearchResult and declares nothing further.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion
{
    public interface IGetNachschubProduktionPicklistenServiceRequest : IServiceListRequest<NachschubSearchResult>
    {
    }
}
