using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    /// <summary>
    /// Template query for batch picking that carries the order number as a narrowing value.
    /// </summary>
    public interface IGetPicklistenVorlagenServiceRequest : Kommissionierung.IGetPicklistenVorlagenServiceRequest
    {
        /// <summary>
        /// Kann der Request eine Abfrage des Backends nach allen Nummern mit gleichen ersten 3 Zeichen sein.
        /// Mit diesem Attribut von LocalDataModell anstatt der direkten Übergabe in das IServiceListRequest kann der gecachte
        /// Wert für die einschränkende Prüfung verwendet werden
        /// </summary>
        string BestellNummer { get; set; }
    }
}
