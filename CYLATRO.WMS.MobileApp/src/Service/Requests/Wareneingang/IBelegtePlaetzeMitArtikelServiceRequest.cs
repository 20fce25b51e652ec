/*
 * Describes a request typed through IServiceGroupListRequest with
 * AssignedWarenLagerPlatzVorschlag, whose only parameter is an integer ArtikelId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IBelegtePlaetzeMitArtikelServiceRequest : IServiceGroupListRequest<AssignedWarenLagerPlatzVorschlag>
    {
        int ArtikelId { get; set; }
    }
}
