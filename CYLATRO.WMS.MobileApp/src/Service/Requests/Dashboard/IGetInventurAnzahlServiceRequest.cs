/*
 * Binds the object-request contract to DatetimeDataList directly, unlike the Auftrag and Pakete
 * count requests.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public interface IGetInventurAnzahlServiceRequest : IServiceObjectRequest<DatetimeDataList>
    {
    }
}
