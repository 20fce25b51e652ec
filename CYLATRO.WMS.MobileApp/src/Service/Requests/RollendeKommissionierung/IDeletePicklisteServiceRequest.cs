/*
 * Plain IServiceRequest with no typed result, holding only an integer KommissionierwagenId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IDeletePicklisteServiceRequest : IServiceRequest
    {
        int KommissionierwagenId { get; set; }
    }
}
