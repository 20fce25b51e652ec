/*
 * Binds the shared list-request contract to UmlagerungsWarenLager and declares nothing further.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenLager;

namespace CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung
{
    public interface IGetAllWarenLagerServiceRequest : IServiceListRequest<UmlagerungsWarenLager>
    {
    }
}
