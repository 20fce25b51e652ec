
/*
 * No members; shares IDatetimeDataPreviewServiceListRequest's contract with
 * IGetAuftragListServiceRequest as a distinct type.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public interface IGetPaketeListServiceRequest : IDatetimeDataPreviewServiceListRequest
    {
    }
}
