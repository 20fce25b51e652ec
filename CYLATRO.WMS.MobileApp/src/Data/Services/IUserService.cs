using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Benutzer;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    /// <summary>
    /// User Service Interface
    /// </summary>
    public interface IUserService
    {
        /// <summary>
        /// Make Login
        /// </summary>
        /// <param name="loginName"> Benutzername des Kunden</param>
        /// <param name="password"> Passwort des Kunden</param>
        Task<SessionInfo> LoginAsync(CancellationToken cancellationToken, string loginName, string password);
        /// <summary>
        /// Returns session info without a password, so it checks a session that already exists.
        /// </summary>
        Task<SessionInfo> AuthorizedAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Returns whether the logout succeeded.
        /// </summary>
        Task<bool> LogoutAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Loads all users, for example to pick one before login.
        /// </summary>
        Task<List<Benutzer>> FindAllBenutzerAsync(CancellationToken cancellationToken);

    }
}
