/*
 * Checks through the user service whether authorization still holds for the stored token, and
 * yields the SessionInfo the service returns, which may be null. The request carries no parameters
 * of its own; the token handed to AuthorizedAsync comes from the base class's cancellation source.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary> Prüft, ob Berechtigung mit dem gespeicherten Token noch vorhanden ist. </summary>
    public class AuthorizationByTokenServiceRequest : ServiceObjectRequest<SessionInfo>, IAuthorizationByTokenServiceRequest
    {
        public AuthorizationByTokenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider) { }

        protected override async Task<SessionInfo?> FetchObjectAsync()
        {
            return await GetService<IUserService>().AuthorizedAsync(CancellationTokenSource.Token);
        }
    }
}
