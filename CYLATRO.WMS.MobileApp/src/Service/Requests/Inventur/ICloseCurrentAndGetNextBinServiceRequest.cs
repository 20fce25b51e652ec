/*
 * Adds a settable AutoStoreWarenBuchung to the IServiceRequestWithAutoStore contract and nothing
 * else.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public interface ICloseCurrentAndGetNextBinServiceRequest : IServiceRequestWithAutoStore
    {
        AutoStoreWarenBuchung AutoStoreWarenBuchung { get; set; }
    }
}
