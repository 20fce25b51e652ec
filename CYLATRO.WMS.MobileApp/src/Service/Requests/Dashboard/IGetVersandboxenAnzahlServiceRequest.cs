/*
 * Binds the list-request contract to CategoryData over BoxPlatzStatus; it declares no members of
 * its own.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public interface IGetVersandboxenAnzahlServiceRequest : IServiceListRequest<CategoryData<BoxPlatzStatus>>
    {
    }
}
