/*
 * Object request returning the Inventur model for the id held in InventurId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

public interface IGetInventurServiceRequest : IServiceObjectRequest<Model.Inventur.Inventur>
{
    int InventurId { get; set; }
}
