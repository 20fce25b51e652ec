/*
 * Plain IServiceRequest with no typed result, addressed by an integer PicklisteId and an integer
 * PicklistePosId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public interface IRequestPicklisteBinServiceRequest : IServiceRequest
    {
        int PicklisteId { get; set; }
        int PicklistePosId { get; set; }
    }
}
