/*
 * Request contract holding only a PicklisteId, based on IServiceRequest.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface IDeleteWms2LightServiceRequest : IServiceRequest
{
    int PicklisteId { get; set; }
}
