/*
 * Request whose result object is a WarenBuchungSuccessfull. It carries the booking and integer
 * values for the target article state and the storage place.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;

public interface IChangeArtikelZustandServiceRequest : IServiceObjectRequest<WarenBuchungSuccessfull>
{
    WarenBuchungArtikelZustand WarenBuchung { get; set; }
    int ArtikelZustand { get; set; }
    int WarenLagerPlatz { get; set; }
}
