/*
 * Declares the shared state for recording an article's condition on a storage location: the
 * location, the current article and its booking with serial-number info, a comment and the chosen
 * condition, all settable and observable through property-change notification.
 */
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Domain.Artikelzustand
{
    public interface IArtikelzustandDomain : IDomainModel, INotifyPropertyChanged
    {
        WarenLagerPlatz LagerPlatz { get; set; }
        WarenBuchungArtikel<ArtikelWithZustandAufWarenLagerPlatzItem, WarenBuchungArtikelInfoWithSeriennummer> CurrentWarenBuchung { get; set; }
        ArtikelWithZustandAufWarenLagerPlatzItem CurrentArtikel { get; set; }
        string Comment { get; set; }
        Zustand ArtikelZustand { get; set; }
    }
}
