/*
 * Describes a request typed through IServiceObjectRequest with PickDaten, giving an integer
 * KommissionierwagenId together with PicklistenSortOptions.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IStartPicklisteServiceRequest : IServiceObjectRequest<PickDaten>
    {
        int KommissionierwagenId { get; set; }
        PicklistenSortOptions PicklistenSortOptions { get; set; }
    }
}
