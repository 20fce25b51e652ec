/*
 * Object request answered with a PicklistenVorlage and taking only its PicklistenVorlageId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

public interface IGetPicklistenVorlagenAnzahlServiceRequest : IServiceObjectRequest<PicklistenVorlage>
{
    int PicklistenVorlageId { get; set; }
}
