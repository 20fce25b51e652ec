/*
 * Object request answered with PickDaten, naming a PicklistePosId and a LagerPlatzId, plus the
 * PicklistenSortOptions to apply to the result.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface IKommissionierungLagerplatzTauschenServiceRequest : IServiceObjectRequest<PickDaten>
{
    int PicklistePosId { get; set; }

    int LagerPlatzId { get; set; }

    PicklistenSortOptions PicklistenSortOptions { get; set; }
}
