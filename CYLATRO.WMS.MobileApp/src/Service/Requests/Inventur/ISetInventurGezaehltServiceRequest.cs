/*
 * Object request returning an Inventur and taking only its InventurId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

public interface ISetInventurGezaehltServiceRequest : IServiceObjectRequest<Model.Inventur.Inventur>
{
    int InventurId { get; set; }
}
