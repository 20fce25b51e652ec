/*
 * Group-list request of LagerPlatzForKommissionierung entries for one PicklistenPosId; the by-name
 * variant builds on it.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface IGetLagerPlatzForKommissionierungServiceRequest : IServiceGroupListRequest<LagerPlatzForKommissionierung>
{
    int PicklistenPosId { get; set; }
}
