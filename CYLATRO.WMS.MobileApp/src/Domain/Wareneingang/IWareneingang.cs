/*
 * Declares the goods receipt contracts: selecting an order or supplier, booking articles against
 * an order, the base data shared with free goods receipt, and loading article lists. Mode is
 * settable on the selection contract but read-only on IWareneingang.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;

namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    /// <summary>
    /// Tells whether goods receipt runs against an order or against a supplier.
    /// </summary>
    public enum BestellungOrLieferantDomainMode
    {
        Bestellung,
        Lieferant
    }

    /// <summary>
    /// Selection step; because it is IDisposable, its owner must dispose it when done.
    /// </summary>
    public interface ISelectBestellungOrLieferant : IDomainModel, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// These events report a duplicate article number being added and an exception thrown by a
        /// lookup.
        /// </summary>
        event Action OnDuplicateArtikelNummerAdded;
        event Action<Exception> OnFindThrewException;
        BestellungOrLieferantDomainMode Mode { get; set; }
        IFindArtikelByArtikelSpeicherServiceRequest<Artikel> FindArtikelByArtikelSpeicher { get; }
        IFindLieferAvisPaketeServiceRequest FindLieferAvisPaketeServiceRequest { get; }
        IOffeneBestellungenServiceRequest OffeneBestellungen { get; }
        ILieferantenMitOffenenBestellungenServiceRequest LieferantenMitOffenenBestellungen { get; }
        ObservableCollection<string> ArtikelNummern { get; }
        /// <summary>
        /// Getter-only; callers read whether the search runs by order number but cannot set it.
        /// </summary>
        bool IsBestellNrSuche { get; }

        void AddArtikelNummer(string artikelNummer);
        void Reset();
    }

    /// <summary>
    /// Stellt die Informationen rund um den Wareneingang zur Verfügung.
    /// </summary>
    public interface IWareneingang : IArtikelListDomain<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung>, IBaseWareneingang
    {
        /// <summary>
        /// Read-only here, unlike the settable Mode of the selection contract.
        /// </summary>
        BestellungOrLieferantDomainMode Mode { get; }
        /// <summary>
        /// Ziegt die Bestellung an
        /// </summary>
        LieferantenBestellung Bestellung { get; set; }
        IEinlagerungServiceRequest EinlagerungServiceRequest { get; }
        LieferAvisPaket LieferAvisPaket { get; set; }

        void BestellungOrLieferantAbgeschlossen();
    }

    /// <summary>
    /// Base for both IWareneingang and IFreierWareneingang, so supplier, location, delivery note,
    /// comment and purchase value entry are shared by both receipts.
    /// </summary>
    public interface IBaseWareneingang : IDomainModel, INotifyPropertyChanged
    {
        Lieferant Lieferant { get; set; }
        WarenLagerPlatz LagerPlatz { get; set; }
        string Lieferschein { get; set; }
        string Comment { get; set; }

        /// <summary>
        /// Takes the purchase value as decimal, which avoids binary rounding of money amounts.
        /// </summary>
        void EnterEinkaufswert(decimal einkaufswert);
    }

    /// <summary>
    /// Eight read-only requests: open positions, open positions filtered by keyword, stored
    /// articles and delivery notice packages, each once per order and once per supplier.
    /// </summary>
    public interface ISelectArtikel : IDomainModel, INotifyPropertyChanged, ILoadedArtikelContainer<ArtikelFromBestellung>
    {
        IOffenePositionenDerBestellungServiceRequest OffenePositionenDerBestellung { get; }
        IOffenePositionenDesLieferantenServiceRequest OffenePositionenDesLieferanten { get; }
        IOffenePositionenDerBestellungServiceRequestMitKeyword OffenePositionenDerBestellungMitKeyword { get; }
        IOffenePositionenDesLieferantenServiceRequestMitKeyword OffenePositionenDesLieferantenMitKeyword { get; }
        IEingelagerteArtikelDerBestellungServiceRequest EingelagerteArtikelDerBestellung { get; }
        IEingelagerteArtikelDesLieferantenServiceRequest EingelagerteArtikelDesLieferanten { get; }
        ILieferAvisPaketeDerBestellungServiceRequest LieferAvisPaketeDerBestellung { get; }
        ILieferAvisPaketeDesLieferantenServiceRequest LieferAvisPaketeDesLieferanten { get; }
    }
}
