/*
 * Declares a data source that exposes record lists (users, articles, suppliers, orders, storage
 * places, pick lists, inventories, returns) next to the operations that change or query them. The
 * list element types are also the parameter and result types of the operations. For example, a
 * PicklisteForFake feeds GetOrderedPositions, PickDatenWithNextPick and
 * GetPicklistenPosUebersicht, and a WarenLagerPlatzForFake feeds GetGezaehlteArtikelAufPlatz.
 * Further groups cover stock bookings, box lookups by predicate, AutoStore port handling, MHD and
 * batch checks, and loading a named scenario. ResponseDelayInMs and ServerVersionStatus are the
 * only settable properties.
 */
using System;
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WmsByLight;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public interface IDataProvider
    {
        /// <summary>
        /// Settable integer delay; its unit is given by the property name.
        /// </summary>
        int ResponseDelayInMs { get; set; }
        /// <summary>
        /// Holds exactly one ServerVersionStatus value at a time, since that enum declares no flags
        /// attribute.
        /// </summary>
        ServerVersionStatus ServerVersionStatus { get; set; }
        ICurrentDateProvider CurrentDateProvider { get; }

        List<BenutzerForFake> Users { get; }
        List<ArtikelForFake> ArtikelList { get; }
        List<Model.Lieferant.Lieferant> Lieferanten { get; }
        List<LieferantenBestellungForFake> LieferantenBestellungen { get; }
        List<AuftragForFake> Auftraege { get; }
        List<Image> Images { get; }
        List<WarenLagerPlatzForFake> Lagerplaetze { get; }
        List<WorkbenchForFake> Workbenches { get; }
        List<EinlagerungForFake> Einlagerungen { get; }
        List<PicklisteForFake> Picklisten { get; }
        List<PicklistenVorlageForFake> PicklistenVorlagen { get; }
        List<KommissionierwagenForFake> Kommissionierwagen { get; }
        /// <summary>
        /// A single place, separate from the Lagerplaetze list; boxes are otherwise looked up
        /// through GetBox and GetBoxen.
        /// </summary>
        WarenLagerPlatzForFake BoxenPlatz { get; }
        List<WarenLagerBereichForFake> WarenLagerBereiche { get; }
        List<UmlagerungsWarenLager> WarenLager { get; }
        List<InventurForFake> Inventuren { get; }
        List<Zustand> ZustandList { get; }
        List<ReturnReason> ReturnReasonList { get; }
        List<ArtikelWarehoused> HeuteEingelagert { get; }
        List<RetoureForFake> RetoureList { get; }
        List<RetoureStatusForFake> RetoureStatusList { get; }
        List<GebindeForFake> GebindeList { get; }
        WmsByLightListForFake WmsByLightList { get; }

        /// <summary>
        /// Unlike PerformUmlagerung and PerformPlatzUmlagerung, this defaults ignoreWarnings to
        /// true and benutzer to null, so a two-argument call books while ignoring warnings.
        /// </summary>
        SammelBuchungActionResult PerformEinlagerung(EinlagerungForFake einlagerung,
            bool ignoreWarnings = true, string benutzer = null);
        SammelBuchungActionResult PerformUmlagerung(int quellplatzId, int zielplatzId, SammelWarenBuchung umlagerung, bool ignoreWarnings, string benutzer);
        PlatzWarenBuchungActionResult PerformPlatzUmlagerung(int quellplatzId, int zielplatzId, PlatzWarenBuchung platzWarenBuchung, bool ignoreWarnings, string benutzer);
        /// <summary>
        /// One overload addresses the place by key and returns a WarenBuchungSuccessfull. The other
        /// addresses place and article by name, returns nothing, and treats charge, mhd and
        /// subsetValues as optional nulls.
        /// </summary>
        WarenBuchungSuccessfull PerformPlusbuchung(int lagerPlatzKey, SingleWarenBuchung warenBuchung);
        void PerformPlusbuchung(string lagerPlatzName, string artikelName, decimal menge, string charge = null, DateTime? mhd = null, decimal[] subsetValues = null);
        WarenBuchungSuccessfull PerformMinusbuchung(int lagerPlatzKey, SingleWarenBuchung warenBuchung);
        void PickArtikel(int picklistenId, PickArtikelInfo artikelInfo);
        /// <summary>
        /// GetOrderedPositions, PickDatenWithNextPick and GetPicklistenPosUebersicht all take a
        /// PicklistenSortOptions argument. Passing the same options to each keeps their position
        /// orders comparable.
        /// </summary>
        IEnumerable<PicklistenPositionForFake> GetOrderedPositions(PicklisteForFake pickliste,
            PicklistenSortOptions picklistenSortOptions);
        /// <summary>
        /// benutzer defaults to null and autoStorePortId to 0 when a caller omits them.
        /// </summary>
        PickDaten PickDatenWithNextPick(PicklisteForFake pickliste, PicklistenSortOptions picklistenSortOptions, string benutzer = null, int autoStorePortId = 0);
        List<PicklistenPosInUebersicht> GetPicklistenPosUebersicht(PicklisteForFake pickliste,
            PicklistenSortOptions picklistenSortOptions);
        PicklistenVorlage GetPicklistenVorlagenAnzahl(int picklistenVorlageId);
        /// <summary>
        /// kommissionierwagenId and auftragId default to 0 when omitted, so a call with only the
        /// template id passes 0 for both.
        /// </summary>
        PicklisteForFake CreatePickliste(int picklistenVorlageId, int kommissionierwagenId = 0, int auftragId = 0);
        List<ArtikelInventur> GetGezaehlteArtikelAufPlatz(InventurForFake inventur, WarenLagerPlatzForFake warenLagerPlatz);
        void FuelleBox(PicklisteForFake pickliste, BoxenFuellenArtikelInfo artikelInfo);
        void NachschubProduktion(List<PicklistenPositionForFake> positionen, WarenLagerPlatzForFake newLagerPlatz, int boxId, NachschubProduktionArtikelInfo artikelInfo);
        BoxenFuellenDaten GetBoxenFuellenDaten(PicklisteForFake pickliste, string benutzer = null);
        List<NachschubProduktionArtikel>  GetNachschubProduktionDaten(List<PicklistenPositionForFake> positionen, int boxId);
        (string bereichName, string workbenchName, string lagerplatzName) GetNachschubProduktionZielplatz(PicklistenPositionForFake position);

        /// <summary>
        /// Both article searches default to InfoSearchMatch.Exact; other match modes must be
        /// requested explicitly.
        /// </summary>
        List<Artikel> FindArtikelByArtikelSpeicher(string artikelSpeicher,
            InfoSearchMatch searchMatch = InfoSearchMatch.Exact);
        List<ArtikelWithZustand> FindArtikelWithZustandByArtikelSpeicher(string artikelSpeicher,
            InfoSearchMatch searchMatch = InfoSearchMatch.Exact);
        
        /// <summary>
        /// includeGebinde defaults to false, so a plain call does not ask for packaging units to be
        /// considered.
        /// </summary>
        bool ArtikelMatchesKeyword(Artikel a, string keyword, InfoSearchMatch searchMatch = InfoSearchMatch.Exact, bool includeGebinde = false);
        BenutzerForFake GetUser(string loginName);
        BoxenTauschenActionResult BoxenTauschen(int firstBoxId, int secondBoxId);
        /// <summary>
        /// The result is reported twice, as the bool and through errorCode. C# requires an out
        /// parameter to be assigned on every return path, so the caller always receives a value.
        /// </summary>
        bool BoxenUmpacken(int sourceBoxId, int targetBoxId, out InputErrorCode errorCode);
        Vorgabe GetVorgabeByArtikel(int artikelId);
        List<BoxPlatzUmlagern> GetBoxUmpackenListe(KommissionierwagenForFake kommissionierwagen);
        /// <summary>
        /// GetBox is overloaded by id and by predicate; the predicate forms below take the same
        /// Func&lt;WarenLagerPlatzForFake, bool&gt; selector.
        /// </summary>
        WarenLagerPlatzForFake GetBox(int id);
        BoxPlatzAllInfo GetBoxPlatzAllInfo(
            Func<WarenLagerPlatzForFake, bool> selector);
        WarenLagerPlatzForFake GetBox(
            Func<WarenLagerPlatzForFake, bool> selector);
        List<WarenLagerPlatzForFake> GetBoxen(
            Func<WarenLagerPlatzForFake, bool> selector);
        List<BoxPlatzSearchResult> GetBoxenSearchResult(
            Func<WarenLagerPlatzForFake, bool> selector);
        List<ArtikelDetail> GetArtikelDetails(Artikel artikel);
        /// <summary>
        /// Because types is a params array, a call with no arguments passes an empty array rather
        /// than null.
        /// </summary>
        List<WarenLagerPlatzWithMenge> GetLagerplaetzeByTyp(params LagerPlatzTyp[] types);
        List<WarenLagerPlatzForFake> GetNormalLagerplaetze();
        WarenBuchungSuccessfull SetArtikelzustand(int lagerPlatzKey, int artikelZustand,  WarenBuchungArtikelZustand warenBuchung);
        /// <summary>
        /// seriennummern is optional and defaults to null.
        /// </summary>
        ArtikelForFake GetOrCreateArtikel(int artikelId, Zustand artikelZustand,
            System.Collections.ObjectModel.ObservableCollection<EnteredSeriennummer> seriennummern = null);
        RetourePosForFake CreateOrUpdateRetoure(int auftragId, WarenBuchungRetoure retoure);
        List<ArtikelAufNachschubliste> GetArtikelAufNachschubliste(int startplatz);
        void AddLieferantenBestellung(LieferantenBestellungForFake bestellung);

        List<Model.Berechtigung> GetBenutzerRechte(string currentUserName);
        List<PicklistenPositionForFake> PicklistenPositionNeuReservieren(PicklistenPositionForFake position, List<WarenLagerPlatzForFake> warenLagerPlatzes);
        /// <summary>
        /// erfolgreichGebuchtesPaket defaults to null for results that involve no delivery-notice
        /// package.
        /// </summary>
        EinlagerungResult CreateEinlagerungResult(WarenLagerPlatzForFake zielPlatz, List<EinlagerungSuccesfull> erfolgreichGebucht, Model.LieferAvis.LieferAvisPaketForFake erfolgreichGebuchtesPaket = null);
        SubsetSplitSuccessfull TeilmengeZuschneiden(int lagerPlatzId, SubsetSplit subsetSplit);
        decimal GetMaxStueckzahl(List<ArtikelSubsetValue> subsetValues, List<ArtikelSubsetValue> positionSubsetValues,
            List<ArtikelSubsetMeasurementUnit> measurementUnits);
        decimal GetMengeFromStueckzahl(ArtikelForFake artikel, decimal stueckzahl, List<ArtikelSubsetValue> subsetValues);

        #region AutoStore

        /// <summary>
        /// Every port operation takes a portId and returns an AutoStorePortState, so callers get
        /// the port state back from each call.
        /// </summary>
        void InitAutoStore();
        List<AutoStorePort> GetAllAutoStorePorts();
        WarenLagerPlatzForFake GetAutoStoreBinPlatz(int binId);

        AutoStorePortState GetPortState(int portId);
        AutoStorePortState RequestBin(int portId, AutoStoreRequestBinOptions options);
        AutoStorePortState OpenBin(int portId, int binId);
        AutoStorePortState CloseBin(int portId, AutoStoreCloseBinOptions options);
        /// <summary>
        /// Returns the exception object rather than throwing it; throwing is left to the caller.
        /// </summary>
        ForbiddenContentException CreateForbiddenContentException(InputErrorCode errorCode, object content = null);
        /// <summary>
        /// Takes the same AutoStoreCloseBinOptions as CloseBin.
        /// </summary>
        AutoStorePortState CloseBinAndPort(int portId, AutoStoreCloseBinOptions options);
        /// <summary>
        /// requiresContentCode defaults to true and skipBinIdValidation to false, so a call without
        /// them asks for both content-code and bin-id validation.
        /// </summary>
        InputErrorCode ValidateAutoStoreWarenBuchung(AutoStorePortState state, AutoStoreWarenBuchung autoStoreBuchung, int zielplatzId, bool requiresContentCode = true, bool skipBinIdValidation=false);

        #endregion

        #region FilterWarenlagerplatz
        List<WarenLagerPlatzWithMenge> GetWarenLagerPlatzWithSameMhdCharge(Artikel artikel, DateTime mhd, string charge);
        #endregion

        #region CorrectionManagement
        /// <summary>
        /// quellPlatzId defaults to 0 when no source place is given.
        /// </summary>
        InputErrorCode CheckMhdChargeHomogeneous(int zielPlatzId, WarenBuchungArtikelInfoWithArtikelKey artikelInfo, string benutzer, bool ignoreWarnings, int quellPlatzId = 0);
        #endregion

        #region Load Data Scenario

        /// <summary>
        /// The scenario is selected by a plain string.
        /// </summary>
        void SetupScenario(string scenario);

        #endregion
    }
}
