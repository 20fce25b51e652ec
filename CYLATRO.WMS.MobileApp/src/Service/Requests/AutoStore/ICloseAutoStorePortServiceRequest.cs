/*
 * Request contract with the same inputs as the close-bin request, PortId and nullable
 * AutoStoreCloseBinOptions, answered with AutoStorePortState.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Service.Requests.AutoStore;

public interface ICloseAutoStorePortServiceRequest : IServiceObjectRequest<AutoStorePortState>
{
    int PortId { get; set; }
    AutoStoreCloseBinOptions? Options { get; set; }
}
