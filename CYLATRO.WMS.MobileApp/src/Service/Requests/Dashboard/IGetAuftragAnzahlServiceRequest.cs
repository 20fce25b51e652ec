
/*
 * No members; a distinct type sharing IServiceDatetimeDataListRequest's contract, like
 * IGetPaketeAnzahlServiceRequest.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public interface IGetAuftragAnzahlServiceRequest : IServiceDatetimeDataListRequest
    {
    }
}
