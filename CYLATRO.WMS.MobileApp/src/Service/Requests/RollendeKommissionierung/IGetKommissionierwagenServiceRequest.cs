/*
 * Describes a request typed through IServiceObjectRequest with Kommissionierwagen. Unlike the
 * other wagon requests here, its KommissionierwagenId is a string and not an int.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IGetKommissionierwagenServiceRequest : IServiceObjectRequest<Kommissionierwagen>
    {
        string KommissionierwagenId { get; set; }
    }
}
