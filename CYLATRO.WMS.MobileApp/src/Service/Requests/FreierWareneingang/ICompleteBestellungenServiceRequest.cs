using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang;

/// <summary>
/// Completes one supplier order in free goods receipt and returns no typed result.
/// </summary>
public interface ICompleteBestellungenServiceRequest : IServiceRequest
{
    /// <summary>
    /// Defines the Order thats going to be completed
    /// </summary>
    int LieferantenBestellungKey { get; set; }
}
