/*
 * Describes a request typed through IServiceObjectRequest with PickDaten, giving a
 * KommissionierwagenId and a pair of box ids, SourceBoxId and TargetBoxId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IBoxenUmpackenServiceRequest : IServiceObjectRequest<PickDaten>
    {
        int KommissionierwagenId { get; set; }
        int SourceBoxId { get; set; }
        int TargetBoxId { get; set; }
    }
}
