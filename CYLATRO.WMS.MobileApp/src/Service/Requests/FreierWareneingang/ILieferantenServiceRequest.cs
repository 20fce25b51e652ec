/*
 * Binds the shared list-request contract to Lieferant and declares nothing further.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Lieferant;

namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang
{
    public interface ILieferantenServiceRequest : IServiceListRequest<Lieferant>
    {
    }
}
