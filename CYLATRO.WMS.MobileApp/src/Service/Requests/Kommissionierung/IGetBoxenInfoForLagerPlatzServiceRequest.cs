/*
 * List request yielding BoxPlatzAllInfo entries for the place given by PlatzId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface IGetBoxenInfoForLagerPlatzServiceRequest : IServiceListRequest<BoxPlatzAllInfo>
{
    int PlatzId { get; set; }
}
