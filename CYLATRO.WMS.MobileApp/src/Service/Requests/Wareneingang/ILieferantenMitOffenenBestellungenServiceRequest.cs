/*
 * Describes a request typed through IServiceListRequest with Lieferant, filtered by an array of
 * ArtikelNummern, a LieferAvisIdentifier and a BestellNr, the same three parameters as
 * IOffeneBestellungenServiceRequest.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Lieferant;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public interface ILieferantenMitOffenenBestellungenServiceRequest : IServiceListRequest<Lieferant>
    {
        string[] ArtikelNummern { get; set; }
        string LieferAvisIdentifier { get; set; }
        string BestellNr { get; set; }
    }
}
