/*
 * Adds a readable and writable AutoStoreWarenBuchung to a plain service request.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Service.Requests;

public interface IServiceRequestWithAutoStore : IServiceRequest
{
    AutoStoreWarenBuchung AutoStoreWarenBuchung
    {
        get; set;
    }
}
