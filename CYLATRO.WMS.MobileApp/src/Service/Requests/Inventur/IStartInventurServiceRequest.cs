/*
 * Object request answered with InventurDaten for the Inventur given by InventurId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

public interface IStartInventurServiceRequest : IServiceObjectRequest<InventurDaten>
{
    public int InventurId { get; set; }
}
