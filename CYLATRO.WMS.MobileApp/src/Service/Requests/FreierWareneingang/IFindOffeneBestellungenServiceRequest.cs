using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Bestellung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang;

/// <summary>
/// Lists the open purchase orders of one supplier so goods can be received against them.
/// </summary>
public interface IFindOffeneBestellungenServiceRequest : IServiceListRequest<LieferantenBestellung>
{
    /// <summary>
    /// Defines the Supplier to find open purchase orders for.
    /// </summary>
    int LieferanktKey { get; set; }
}
