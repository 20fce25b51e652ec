/*
 * Binds the list-request contract to WarenLagerPlatzWithMenge; the Umlagerung place-list requests
 * build on it.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public interface ILagerPlatzListWithMengeServiceRequest : IServiceListRequest<WarenLagerPlatzWithMenge>
    {
    }
}
