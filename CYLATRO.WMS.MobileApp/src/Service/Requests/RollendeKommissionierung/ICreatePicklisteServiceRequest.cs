using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    /// <summary>
    /// Extends the shared create request with the cart; both interfaces return pick data.
    /// </summary>
    public interface ICreatePicklisteServiceRequest : Kommissionierung.ICreatePicklisteServiceRequest, IServiceObjectRequest<PickDaten>
    {
        /// <summary>
        ///     Kommissionierwagen, für welchen die Picklisten erstellt werden soll.
        ///     Dieser ist in den anderen Fällen direkte Bestandteil der create-Parameter.
        ///     Hier erfolgt die Einschränkung auf Vorlagen für den Kommissionierwagen.
        /// </summary>
        int KommissionierwagenId { get; set; }
    }
}
