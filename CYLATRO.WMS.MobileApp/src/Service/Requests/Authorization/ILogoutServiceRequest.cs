/*
 * Binds the shared object-request contract to bool; no members of its own.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    public interface ILogoutServiceRequest : IServiceObjectRequest<bool>
    {
    }
}
