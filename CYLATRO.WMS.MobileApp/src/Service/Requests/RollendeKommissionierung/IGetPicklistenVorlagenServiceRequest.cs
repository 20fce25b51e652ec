/*
 * Extends the Kommissionierung IGetPicklistenVorlagenServiceRequest with one member, an integer
 * PickWagenKey, and keeps everything it inherits unchanged.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IGetPicklistenVorlagenServiceRequest : Kommissionierung.IGetPicklistenVorlagenServiceRequest
    {
        int PickWagenKey { get; set; }
    }
}
