/*
 * Request contract naming a port by PortId with nullable AutoStoreRequestBinOptions, answered with
 * the resulting AutoStorePortState.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Service.Requests.AutoStore;

public interface IRequestAutoStoreBinServiceRequest : IServiceObjectRequest<AutoStorePortState>
{
    int PortId { get; set; }

    AutoStoreRequestBinOptions? Options { get; set; }
}
