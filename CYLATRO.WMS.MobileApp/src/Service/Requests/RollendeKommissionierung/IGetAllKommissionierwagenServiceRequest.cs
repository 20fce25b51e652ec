/*
 * Binds the shared list-request contract to Kommissionierwagen and declares nothing further.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IGetAllKommissionierwagenServiceRequest : IServiceListRequest<Kommissionierwagen>
    {
    }
}
