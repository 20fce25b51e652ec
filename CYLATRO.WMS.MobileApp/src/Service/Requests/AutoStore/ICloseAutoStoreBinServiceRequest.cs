/*
 * Request contract naming a port by PortId plus nullable AutoStoreCloseBinOptions, answered with
 * an AutoStorePortState.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Service.Requests.AutoStore;

public interface ICloseAutoStoreBinServiceRequest : IServiceObjectRequest<AutoStorePortState>
{
    int PortId { get; set; }
    AutoStoreCloseBinOptions? Options { get; set; }
}
