/*
 * Describes a request typed through IServiceListRequest with LieferantenBestellung. It shares the
 * ArtikelNummern array, LieferAvisIdentifier and BestellNr parameters of the Lieferanten request.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Bestellung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface IOffeneBestellungenServiceRequest : IServiceListRequest<LieferantenBestellung>
    {
        string[] ArtikelNummern { get; set; }
        string LieferAvisIdentifier { get; set; }
        string BestellNr { get; set; }
    }
}
