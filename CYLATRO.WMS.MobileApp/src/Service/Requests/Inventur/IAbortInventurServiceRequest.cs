/*
 * Object request for the Inventur given by InventurId that also carries the
 * IServiceRequestWithAutoStore contract.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

public interface IAbortInventurServiceRequest : IServiceObjectRequest<Model.Inventur.Inventur>, IServiceRequestWithAutoStore
{
    int InventurId { get; set; }
}
