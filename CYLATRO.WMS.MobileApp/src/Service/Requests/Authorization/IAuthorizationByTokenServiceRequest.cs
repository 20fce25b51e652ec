/*
 * Binds the shared object-request contract to SessionInfo and declares nothing further.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    public interface IAuthorizationByTokenServiceRequest : IServiceObjectRequest<SessionInfo>
    {
    }
}
