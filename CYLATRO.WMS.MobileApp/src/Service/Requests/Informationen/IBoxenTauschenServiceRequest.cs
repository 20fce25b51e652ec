/*
 * Request contract naming two boxes, FirstBoxId and SecondBoxId, answered with a
 * BoxenTauschenResult.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Result;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

public interface IBoxenTauschenServiceRequest : IServiceObjectRequest<BoxenTauschenResult>
{
    int FirstBoxId { get; set; }
    int SecondBoxId { get; set; }
}
