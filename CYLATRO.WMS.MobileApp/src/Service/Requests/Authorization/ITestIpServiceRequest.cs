using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization;

/// <summary>
/// Checks that a server address is reachable and returns the mobile server found there.
/// </summary>
public interface ITestIpServiceRequest : IServiceObjectRequest<MobileServer>
{
    /// <summary>
    /// URL of the Authentication Web Service
    /// </summary>
    public string Url { get; set; }
}
