/*
 * Binds the shared list-request contract to AutoStorePort and declares nothing further.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Service.Requests.AutoStore
{
    public interface IGetAllAutoStorePortServiceRequest : IServiceListRequest<AutoStorePort>
    {
    }
}
