using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    /// <summary>
    /// Create request for batch picking, narrowed to one order; the file name speaks of adding, but
    /// the type creates.
    /// </summary>
    public interface ICreatePicklisteServiceRequest : Kommissionierung.ICreatePicklisteServiceRequest, IServiceObjectRequest<PickDaten>
    {
        /// <summary>
        ///     Auftrag, für welchen die Picklisten erstellt werden soll.
        ///     Dieser ist in den anderen Fällen direkte Bestandteil der create-Parameter.
        ///     Hier erfolgt die Einschränkung auf Vorlagen für Aufträge.
        /// </summary>
        int AuftragId { get; set; }
    }
}
