/*
 * Request contract holding only an InventurId, based on IServiceRequest.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

public interface IBucheInventurServiceRequest : IServiceRequest
{
    int InventurId { get; set; }
}
