/*
 * Declares a negative stock booking: comment, storage location, the booked article with batch and
 * best-before data and serial-number info, and a read-only service request. PerformMinusbuchung
 * receives the article info and location as parameters.
 */
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Minusbuchung;

namespace CYLATRO.WMS.MobileApp.Domain.Minusbuchung
{
    public interface IMinusbuchung : IDomainModel, INotifyPropertyChanged
    {
        string Comment { get; set; }
        WarenLagerPlatz LagerPlatz { get; set; }
        WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithSeriennummer> BuchungArtikel { get; set; }
        IMinusbuchungServiceRequest MinusbuchungServiceRequest { get; }

        void PerformMinusbuchung(WarenBuchungArtikelInfoWithSeriennummer artikel, WarenLagerPlatz lagerPlatz);
    }
}
