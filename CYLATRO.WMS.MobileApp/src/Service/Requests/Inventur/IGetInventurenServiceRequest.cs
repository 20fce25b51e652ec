/*
 * Lists Inventur models; the qualified name keeps them apart from this Inventur namespace.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public interface IGetInventurenServiceRequest : IServiceListRequest<Model.Inventur.Inventur>
    {
    }
}
