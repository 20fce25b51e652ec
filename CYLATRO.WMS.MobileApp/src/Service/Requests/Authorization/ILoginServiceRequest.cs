using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization;

/// <summary>
/// Logs a user in with name and password and expects session information back.
/// </summary>
public interface ILoginServiceRequest : IServiceObjectRequest<SessionInfo>
{
    /// <summary>
    /// Username to login with
    /// </summary>
    public string Username { get; set; }

    /// <summary>
    /// Passwort to login with
    /// </summary>
    public string Passwort { get; set; }
}
