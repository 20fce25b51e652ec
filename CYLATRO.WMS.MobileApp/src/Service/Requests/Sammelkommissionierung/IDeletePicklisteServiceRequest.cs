/*
 * Plain IServiceRequest with no typed result, holding only an integer PicklistenId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public interface IDeletePicklisteServiceRequest : IServiceRequest
    {
        int PicklistenId { get; set; }
    }
}
