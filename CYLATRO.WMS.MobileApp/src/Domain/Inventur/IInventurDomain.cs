using System;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

namespace CYLATRO.WMS.MobileApp.Domain.Inventur
{
    /// <summary>
    ///  Domain für das artikelweise Zählen von Lagerplätzen, nach naechstem Lagerplatz fragen nach dem Zählen 
    /// </summary>
    public interface IInventurDomain : IDomainModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised when the number of remaining places to count changes. It has no payload, so
        /// listeners must read the state again.
        /// </summary>
        event Action OnVerbliebenePlaetzeChanged;
        /// <summary>
        /// The bool argument carries the outcome of counting an article. Its exact meaning is
        /// defined by the implementation.
        /// </summary>
        event Action<bool> OnCountArtikelDone;
        /// <summary>
        /// Get-only action taking the count and a flag. Consumers invoke it but cannot replace it.
        /// </summary>
        Action<Model.Inventur.Inventur, bool> OnInventurBuchen { get; }
        ISaveArtikelServiceRequest SaveArtikelServiceRequest { get; }
        Model.Inventur.Inventur Inventur { get; set; }
        LagerPlatzInventurDaten LagerPlatz { get; }
        ILoadedArtikelContainer<Artikel> LoadedArtikelContainer { get; }
        ObservableRangeCollection<ArtikelInventur> ArtikelList { get; }
        ArtikelInventur SelectedArtikel { get; set; }
        /// <summary>
        /// Tracks whether the counted articles were stored. SaveArtikel(true) saves and
        /// SaveArtikel(false) loads.
        /// </summary>
        bool AllChangesSaved { get; set; }

        /// <summary>
        /// Selects the place by its name string, not by a WarenLagerPlatz object.
        /// </summary>
        void SelectLagerPlatz(string lagerPlatzName);
        /// <summary>
        /// Artikel zählen
        /// </summary>
        void AddArtikel(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel);
        /// <summary>
        /// Alle gezählten Artikel löschen
        /// </summary>
        void DeleteArtikel(ArtikelInventur buchungArtikel);
        /// <summary>
        /// Lagerplatzbestand speichern oder laden
        /// </summary>
        /// <param name="done">true: Speichern, false: laden</param>
        void SaveArtikel(bool done);
        /// <summary>
        /// Mitteilung an den Server "Lagerplatz leer"
        /// </summary>
        void LagerPlatzEmpty(WarenLagerPlatz lagerPlatz);
        /// <summary>
        /// Beenden der Inventur nach Zählung aller Artikel
        /// </summary>
        void SetInventurGezaehlt();
        /// <summary>
        /// Inventur buchen
        /// </summary>
        void BucheInventur(int inventurId);
        /// <summary>
        /// Inventur abbrechen
        /// </summary>
        void AbortInventur();
    }
}
