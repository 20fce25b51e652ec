using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization;

/// <summary>
/// Fetches certificate information for a server before login, so it needs only a URL and an auth
/// code.
/// </summary>
public interface IGetCertificateInfoServiceRequest : IServiceObjectRequest<CertificateInfo>
{
    /// <summary>
    /// URL of the Authentication Web Service
    /// </summary>
    public string? Url { get; set; }

    /// <summary>
    /// AuthCode, the prefix is described in <see cref="AuthCodePrefix"/>
    /// </summary>
    public string AuthCode { get; set; }

    /// <summary>
    /// Has to be put before AuthCode
    /// </summary>
    public string AuthCodePrefix { get; }
}
