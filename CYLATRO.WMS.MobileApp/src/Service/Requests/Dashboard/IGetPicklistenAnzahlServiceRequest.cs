/*
 * Binds the list-request contract to CategoryData over PicklistenStatus, the same shape as the
 * Pickwagen and Versandboxen count requests.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public interface IGetPicklistenAnzahlServiceRequest : IServiceListRequest<CategoryData<PicklistenStatus>>
    {
    }
}
