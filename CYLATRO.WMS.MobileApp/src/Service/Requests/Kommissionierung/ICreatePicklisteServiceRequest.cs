/*
 * Object request answered with PickDaten and taking only a PicklistenVorlageId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface ICreatePicklisteServiceRequest : IServiceObjectRequest<PickDaten>
{
    int PicklistenVorlageId { get; set; }
}
