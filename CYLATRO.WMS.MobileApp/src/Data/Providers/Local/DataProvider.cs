using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WmsByLight;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        #region Internal Fields

        private const string PortLocationPrefix = "P_";
        private const string BinLocationPrefix = "";
        private readonly ILogger _logger;
        private readonly IFormulaService _formulaService;
        private bool _isDataInitialized;

        private int _latestArtikelId;
        private int _latestLieferantId;
        private int _latestLieferantenBestellungId;
        private int _latestBestellungId;
        private int _latestPicklisteId;
        private int _latestPicklistenVorlageId;
        private int _latestPicklistenPositionId;
        private int _latestBestellPositionId;
        private int _latestLagerBereichId;
        private int _latestLagerplatzId;
        private int _latestKommissionierwagenId;
        private int _latestInventurId;
        private WarenLagerPlatzForFake _defaultPickwagen;
        private int _latestWarenLagerId;

        private List<ArtikelSubsetMeasurementUnit> _meterMeasurementUnits;
        private List<ArtikelSubsetGroundValue> _subsetDimensions;
        private List<ArtikelSubsetPositionDefinition> _subsetPositionDefinitions;
        private int _latestsubsetPositionDefinitionId;
        private int _latestRetoureId;

        #endregion

        #region Properties

        public List<RetoureForFake> RetoureList { get; private set; } = new List<RetoureForFake>();

        public WmsByLightListForFake WmsByLightList { get; } = new WmsByLightListForFake();

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public DataProvider(ILogger logger, IFormulaService formulaService, ICurrentDateProvider currentDateProvider)
        {
            // All three dependencies are checked here, so a missing one fails at construction
            // rather than on first use.
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _formulaService = formulaService ?? throw new ArgumentNullException(nameof(formulaService));
            CurrentDateProvider = currentDateProvider ?? throw new ArgumentNullException(nameof(currentDateProvider));
            // Takes the highest ServerVersionStatus value, so every version-gated check runs as on
            // the newest server by default. For example, the article-number check in PickArtikel
            // is skipped unless this is lowered below ArtikelnummerUebernehmen.
            ServerVersionStatus = Enum.GetValues(typeof(ServerVersionStatus)).Cast<ServerVersionStatus>().Max();
            ResponseDelayInMs = 200;
            // HeuteEingelagert is assigned only after this call, so it is still null while
            // InitializeData runs.
            InitializeData();
            HeuteEingelagert = new List<ArtikelWarehoused>();
        }

        #region IDataProvider implementation

        public int ResponseDelayInMs { get; set; }

        public ServerVersionStatus ServerVersionStatus { get; set; }

        #endregion

        public ICurrentDateProvider CurrentDateProvider { get; }

        public List<BenutzerForFake> Users { get; protected set; }

        public List<ArtikelForFake> ArtikelList { get; private set; }

        public List<Lieferant> Lieferanten { get; private set; }

        public List<LieferantenBestellungForFake> LieferantenBestellungen { get; private set; }

        public List<AuftragForFake> Auftraege { get; protected set; }

        public List<Image> Images { get; private set; }

        public List<WarenLagerPlatzForFake> Lagerplaetze { get; protected set; }

        public List<WorkbenchForFake> Workbenches { get; private set; }

        public List<EinlagerungForFake> Einlagerungen { get; protected set; }

        public List<PicklisteForFake> Picklisten { get; protected set; }

        public List<PicklistenVorlageForFake> PicklistenVorlagen { get; protected set; }

        public List<KommissionierwagenForFake> Kommissionierwagen { get; private set; }

        public WarenLagerPlatzForFake BoxenPlatz { get; private set; }

        public List<WarenLagerBereichForFake> WarenLagerBereiche { get; protected set; }

        public List<UmlagerungsWarenLager> WarenLager { get; protected set; }

        public List<InventurForFake> Inventuren { get; protected set; }

        public List<Zustand> ZustandList { get; private set; }

        public List<ReturnReason> ReturnReasonList { get; private set; }

        public List<RetoureStatusForFake> RetoureStatusList { get; private set; }

        public List<ArtikelWarehoused> HeuteEingelagert { get; }

        public List<GebindeForFake> GebindeList { get; private set; }

        /// <summary>
        /// Computed from CurrentDateProvider.Today on every read, so changing the injected date
        /// provider shifts this value and NextYearAndOneDay with it.
        /// </summary>
        protected DateTime NextYear => CurrentDateProvider.Today.AddYears(1);

        protected DateTime NextYearAndOneDay => NextYear.AddDays(1);

        public WarenBuchungSuccessfull PerformMinusbuchung(int lagerPlatzKey, SingleWarenBuchung warenBuchung)
        {
            // First throws InvalidOperationException for an unknown place key, unlike the
            // ForbiddenContentException raised below for an article that is missing from a known
            // place.
            var lagerplatz = Lagerplaetze.First(l => l.Key.Equals(lagerPlatzKey));
            var artikelInfo = warenBuchung.ArtikelInfo;

            //find and calculate the article on the warehouse place
            var artikel = lagerplatz.Artikel.FirstOrDefault(a => a.Key.Equals(artikelInfo.Key));
            // The article is matched by key alone, without charge or MHD, so the first entry with
            // that key on the place is the one booked.
            if (artikel == null)
            {
                throw new ForbiddenContentException("Artikel liegt nicht auf Lagerplatz");
            }

            // The returned MengeAktuell is read after RemoveArtikel, so it shows whatever quantity
            // that call left on the item.
            lagerplatz.RemoveArtikel(artikel, artikelInfo.Stueckzahl);
            return new WarenBuchungSuccessfull()
            {
                WarenLagerPlatzKey = lagerplatz.Key,
                WarenLagerPlatzName = lagerplatz.Name,
                ArtikelKey = artikel.Key,
                ArtikelNummer = artikel.Nummer,
                MengeAktuell = artikel.MengeAktuell
            };
        }

        public void PickArtikel(int picklistenId, PickArtikelInfo artikelInfo)
        {
            var pickliste = Picklisten.FirstOrDefault(p => p.Key == picklistenId);
            if (pickliste is null)
            {
                throw new DataProviderException("Pickliste nicht gefunden!");
            }

            // Read the position by its key.
            var fistPositionWithArtikel = pickliste.Positionen
                .FirstOrDefault(pos => pos.Key == artikelInfo.PicklistePosKey);

            if (fistPositionWithArtikel is null)
            {
                throw new DataProviderException("Keine offene Position gefunden!");
            }

            // Runs only when ServerVersionStatus is below ArtikelnummerUebernehmen. With the
            // constructor default (the highest value), the scanned article number is not compared
            // with the position's article.
            if (ServerVersionStatus < ServerVersionStatus.ArtikelnummerUebernehmen && !ArtikelMatchesKeyword(fistPositionWithArtikel.Artikel, artikelInfo.ArtikelNummer, InfoSearchMatch.Exact))
            {
                throw new DataProviderException("Falscher Artikel!");
            }

            var lagerPlatz = Lagerplaetze.FirstOrDefault(l => l.Key == fistPositionWithArtikel.WarenLagerPlatzKey);
            if (lagerPlatz is null)
            {
                throw new DataProviderException("Lagerplatz nicht gefunden!");
            }

            // The article comes from artikelInfo.Key, not from the position's article. First
            // throws if the key is not in ArtikelList.
            var artikel = ArtikelList.First(a => a.Key == artikelInfo.Key);

            // Finde den platzierten Artikel
            var matchingPlatzierterArtikel = GetArtikelAufWarenLagerPlatz(lagerPlatz, artikel, artikelInfo.Charge, artikelInfo.Mhd, artikelInfo.SubsetNumber);
            if (matchingPlatzierterArtikel is null)
            {
                throw new DataProviderException("Artikel auf Lagerplatz nicht gefunden!");
            }

            //AutoStore
            if (artikelInfo.AutoStoreWarenBuchung != null)
            {
                var buchung = artikelInfo.AutoStoreWarenBuchung;

                // The AutoStore booking is validated before any stock is removed, so a rejected
                // port state leaves the warehouse place unchanged.
                var portState = GetPortState(buchung.PortId);

                var status = ValidateAutoStoreWarenBuchung(portState, buchung, lagerPlatz.Key, true, false);
                if (status != InputErrorCode.None)
                {
                    throw CreateForbiddenContentException(status);
                }
            }

            // Beachte Artikel mit Bestandsfaktor.
            decimal stueckzahlToRemove = artikelInfo.Stueckzahl;
            // A positive factor scales the input. For example, Stueckzahl 3 with BestandsFaktor 10
            // removes 30 from the place. A factor of zero or less leaves the count as entered.
            if (matchingPlatzierterArtikel.BestandsFaktor > 0)
            {
                // Stueckzahl auf dem LP kann immer der ganzen Faktor ist
                stueckzahlToRemove *= matchingPlatzierterArtikel.BestandsFaktor;
            }

            // Abbuchen vom Lagerplatz.
            decimal erfolgreichRemovedFromLagerPlatz = lagerPlatz.RemoveArtikel(matchingPlatzierterArtikel, stueckzahlToRemove);

            // Hole die zutreffenden Positionen mit dem entsprechenden Artikel und Lagerplatz.
            List<PicklistenPositionForFake> validPositions = pickliste.Positionen
                .Where(pos => pos.Status == PicklistenPositionStatus.Angelegt
                           && pos.Artikel.Key == artikel.Key
                           && pos.WarenLagerPlatzKey == lagerPlatz.Key
                           && ((pos.BoxPlatz?.Key ?? 0) == 0 || pos.BoxPlatz.Key == artikelInfo.BoxPlatzKey))
                .ToList();

            // Subset articles are handled per input group. Other articles share the removed
            // quantity across validPositions in the else branch.
            if (artikel.IsTeilmengenArtikel && artikelInfo.SubsetValues?.Count > 0)
            {
                // Entries are grouped by picklist position key. A null key marks a quantity taken
                // without a planned position.
                foreach (var groupedSubsetValue in artikelInfo.SubsetValues.GroupBy(s => s.PicklistePosKey))
                {
                    //Entnahme von nicht geplanter Position
                    if (!groupedSubsetValue.Key.HasValue)
                    {
                        foreach (var noPlanningPosition in groupedSubsetValue)
                        {
                            // For each unplanned entry, the item on the place matching its charge,
                            // MHD, subset values and factor is fetched or created. Its current
                            // quantity is then raised by the entry's Menge.
                            var articleAufWarenLagerPlatz = lagerPlatz.GetOrCreateArtikel(artikel, artikelInfo.Charge, artikelInfo.Mhd, noPlanningPosition.SubsetValues, noPlanningPosition.BestandFactor);
                            articleAufWarenLagerPlatz.MengeAktuell += noPlanningPosition.Menge;
                        }

                        continue;
                    }

                    // Entnahme von geplanter Position
                    var firstSubsetInput = groupedSubsetValue.First();
                    // First throws if the group's position key is not among the open, matching
                    // positions gathered above.
                    var picklistenPositionForFake = validPositions.First(p => p.Key == groupedSubsetValue.Key);

                    // A fresh item is built for each planned group, using the subset values and
                    // factor of the group's first entry, and is passed to PickPosition.
                    matchingPlatzierterArtikel = new ArtikelAufWarenLagerPlatzItemForFake();
                    matchingPlatzierterArtikel.AssignValuesFrom(artikel);
                    matchingPlatzierterArtikel.ChargeNummer = artikelInfo.Charge;
                    matchingPlatzierterArtikel.Mhd = artikelInfo.Mhd;
                    matchingPlatzierterArtikel.WarenLagerPlatz = lagerPlatz;
                    matchingPlatzierterArtikel.SetSubsetValues(groupedSubsetValue.First().SubsetValues, firstSubsetInput.BestandFactor);

                    //Set quantity picked 
                    var stueckzahl = groupedSubsetValue.Sum(v => v.Stueckzahl);
                    // The group's summed Stueckzahl is what the position is picked with. For
                    // example, entries of 2 and 3 pick the position with 5.
                    PickPosition(stueckzahl, picklistenPositionForFake, artikel, pickliste, matchingPlatzierterArtikel, artikelInfo.BoxPlatzKey);
                }
            }
            else
            {
                if (validPositions.Count > 0)
                {
                    // Only checked when matching positions exist. For example, removing 12 against
                    // positions with PickAnzahl 5 and 5 throws, while removing 10 passes.
                    if (erfolgreichRemovedFromLagerPlatz > validPositions.Sum(p => p.PickAnzahl))
                    {
                        throw new DataProviderException("Menge größer als erwartet");
                    }
                }

                // Running remainder to distribute over the positions in list order.
                decimal stueckzahlForPickingPositions = erfolgreichRemovedFromLagerPlatz;

                foreach (var y in validPositions)
                {
                    // Each position gets the whole remaining quantity, not a capped share. The
                    // PickAnzahl of that position, read after PickPosition, is then subtracted.
                    // For example, 8 removed against positions of 5 and 5: the first gets 8, the
                    // second gets 3, and the loop stops at -2.
                    PickPosition(stueckzahlForPickingPositions, y, artikel, pickliste, matchingPlatzierterArtikel, artikelInfo.BoxPlatzKey);
                    stueckzahlForPickingPositions -= y.PickAnzahl;
                    // All stueckzahl removed from the Warehouse.
                    if (stueckzahlForPickingPositions <= 0)
                    {
                        break;
                    }
                }
            }

            if (artikelInfo.AutoStoreWarenBuchung != null)
            {
                var buchung = artikelInfo.AutoStoreWarenBuchung;

                // The bin is closed only after the stock and positions have been booked, so a
                // failure above leaves the bin open.
                CloseBin(buchung.PortId, buchung.CloseBinOptions);
            }
        }

        public IEnumerable<PicklistenPositionForFake> GetOrderedPositions(PicklisteForFake pickliste,
            PicklistenSortOptions picklistenSortOptions)
        {
            // Positions are sorted by Prio, then Status, then place key, ascending or descending
            // depending on the backwards-pick option. Key breaks remaining ties so the order is
            // fixed.
            var orderedEnumerable = pickliste.Positionen.OrderBy(p => p.Prio).ThenBy(p => p.Status);

            orderedEnumerable = picklistenSortOptions.IsBackwardsPickActive
                ? orderedEnumerable.ThenByDescending(p => p.WarenLagerPlatzKey)
                : orderedEnumerable.ThenBy(p => p.WarenLagerPlatzKey);

            var allPositions = orderedEnumerable.ThenBy(p => p.Key).ToList();

            // The sequence starts at the first position on the start place. Positions sorted
            // before it are dropped, not moved to the end. For example, places [1, 2, 3, 3] with
            // start 3 yields the last two. An unknown start place returns the whole list.
            var indexAfterStart = allPositions.FindIndex(p => p.WarenLagerPlatzKey == picklistenSortOptions.StartWarenLagerPlatzKey);
            if (indexAfterStart < 0)
            {
                indexAfterStart = 0;
            }

            return allPositions.Skip(indexAfterStart);
        }
    }
}
