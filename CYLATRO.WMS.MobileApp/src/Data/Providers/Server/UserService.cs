/*
 * Handles the session by passing login, authorization check and logout through to RestClient. It
 * also lists all users from the "benutzer" endpoint. Login and the authorization check both return
 * JSON strings, and both go through DeserializeSessionInfo to become a SessionInfo model. A
 * missing or null session payload therefore comes back as null, not as an exception.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Benutzer;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class UserService : RestClientService, IUserService
    {
        public UserService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Returns null when result is null or when the JSON is the literal null; otherwise the DTO
        /// is mapped through DataMapper. Malformed JSON makes JsonConvert throw, so that error
        /// reaches the caller of LoginAsync or AuthorizedAsync.
        /// </summary>
        private SessionInfo DeserializeSessionInfo(string result)
        {
            MobileSessionInfoDto sessionInfoDto = null;
            if (result != null)
            {
                sessionInfoDto =
                    JsonConvert.DeserializeObject<MobileSessionInfoDto>(result);
            }
            if (sessionInfoDto != null)
            {
                return DataMapper.Map<SessionInfo>(sessionInfoDto);
            }
            return null;
        }

        public async Task<SessionInfo> LoginAsync(CancellationToken cancellationToken, string loginName, string password)
        {
            string responseResult = await RestClient.LoginAsync(cancellationToken, loginName, password);
            return DeserializeSessionInfo(responseResult);
        }

        public async Task<SessionInfo> AuthorizedAsync(CancellationToken cancellationToken)
        {
            string responseResult = await RestClient.AuthorizedAsync(cancellationToken);
            return DeserializeSessionInfo(responseResult);
        }

        /// <summary>
        /// The client's boolean is returned unchanged, with no session data to deserialize.
        /// </summary>
        public async Task<bool> LogoutAsync(CancellationToken cancellationToken)
        {
            return await RestClient.LogoutAsync(cancellationToken);
        }

        public async Task<List<Benutzer>> FindAllBenutzerAsync(CancellationToken cancellationToken)
        {
            // No filter or paging, so every user the endpoint returns ends up in the list.
            string restUri = "benutzer";
            return await GetListAsync<Benutzer, MobileBenutzerDto>(cancellationToken, restUri);
        }
    }
}
