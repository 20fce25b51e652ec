/*
 * Declares a positive stock booking: comment, location, the booked article with serial-number
 * info, the last scanned article number and a read-only service request. PerformPlusbuchung
 * receives the article info and location as parameters.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Plusbuchung;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Domain.Plusbuchung
{
    public interface IPlusbuchung
    {
        string Comment { get; set; }
        WarenLagerPlatz LagerPlatz { get; set; }
        WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithSeriennummer> BuchungArtikel { get; set; }
        IPlusbuchungServiceRequest PlusbuchungServiceRequest { get; }
        string LastScannedArtikelNummer { get; set; }

        void PerformPlusbuchung(WarenBuchungArtikelInfoWithSeriennummer artikelInfo, WarenLagerPlatz warenLagerPlatz);
    }
}
