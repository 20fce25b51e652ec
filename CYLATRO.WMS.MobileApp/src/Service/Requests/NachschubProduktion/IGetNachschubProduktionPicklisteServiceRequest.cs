/*
 * Describes a request typed through IServiceObjectRequest with NachschubSearchResult, identified
 * only by a PicklistenNr given as a string.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;

namespace CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion
{
    public interface IGetNachschubProduktionPicklisteServiceRequest : IServiceObjectRequest<NachschubSearchResult>
    {
        string PicklistenNr { get; set; }
    }
}
