/*
 * Request contract combining InventurId, LagerPlatzId, a Done flag and an InventurBuchung,
 * answered with SaveArtikelInventurDaten.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

public interface ISaveArtikelServiceRequest : IServiceObjectRequest<SaveArtikelInventurDaten>
{
    int InventurId { get; set; }

    int LagerPlatzId { get; set; }

    bool Done { get; set; }

    InventurBuchung InventurBuchung { get; set; }
}
