/*
 * Request contract holding only an ArtikelId, based on IServiceRequest.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

public interface IDeleteVorgabeplatzServiceRequest : IServiceRequest
{
    int ArtikelId { get; set; }
}
