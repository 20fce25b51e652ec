/*
 * Request contract pairing a PicklisteId with a PicklistenStatus value, based on IServiceRequest.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface IResetPicklisteStatusServiceRequest : IServiceRequest
{
    int PicklisteId { get; set; }

    PicklistenStatus PicklisteStatus { get; set; }
}
