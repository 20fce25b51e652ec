/*
 * Binds the shared list-request contract to WarenLagerBereich and declares nothing further.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public interface IGetWarenLagerBereichServiceRequest : IServiceListRequest<WarenLagerBereich>
    {
    }
}
