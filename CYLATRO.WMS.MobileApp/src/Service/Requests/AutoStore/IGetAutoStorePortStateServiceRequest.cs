/*
 * Object request that asks for the AutoStorePortState of the port given by PortId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Service.Requests.AutoStore;

public interface IGetAutoStorePortStateServiceRequest : IServiceObjectRequest<AutoStorePortState>
{
    int PortId { get; set; }
}
