/*
 * Binds the list-request contract to CategoryData over KommissionierwagenStatus; it declares no
 * members of its own.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public interface IGetPickwagenAnzahlServiceRequest : IServiceListRequest<CategoryData<KommissionierwagenStatus>>
    {
    }
}
