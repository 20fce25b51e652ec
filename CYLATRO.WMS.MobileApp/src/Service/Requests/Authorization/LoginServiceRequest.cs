/*
 * Logs in through the user service with the username and password set on the request, and yields
 * the SessionInfo the service returns.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary> Prüft, ob Berechtigung mit den Logindaten vorhanden ist. </summary>
    public class LoginServiceRequest : ServiceObjectRequest<SessionInfo>, ILoginServiceRequest
    {
        public LoginServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider) { }

        public string? Username { get; set; }

        public string? Passwort { get; set; }

        protected override async Task<SessionInfo?> FetchObjectAsync()
        {
            // Both credentials are nullable and are passed on as they are; nothing here checks
            // them before LoginAsync runs.
            return await GetService<IUserService>().LoginAsync(CancellationTokenSource.Token, Username, Passwort);
        }
    }
}
