/*
 * Describes a request typed through IServiceObjectRequest with PickDaten, naming a PicklistenId,
 * its PicklistenSortOptions, and two box ids, FirstBoxId and SecondBoxId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IBoxenTauschenServiceRequest : IServiceObjectRequest<PickDaten>
    {
        int PicklistenId { get; set; }
        PicklistenSortOptions PicklistenSortOptions { get; set; }
        int FirstBoxId { get; set; }
        int SecondBoxId { get; set; }
    }
}
