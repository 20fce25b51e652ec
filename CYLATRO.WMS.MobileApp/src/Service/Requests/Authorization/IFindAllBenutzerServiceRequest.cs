/*
 * Binds the shared list-request contract to Benutzer and declares nothing further.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Benutzer;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    public interface IFindAllBenutzerServiceRequest : IServiceListRequest<Benutzer>
    {
    }
}
