/*
 * Runs inventory counts (Inventur) against the collections held by the DataProvider: storage
 * places, inventories, articles and each inventory's Log of counted items. An inventory is created
 * by CreateInventurAsync or CreateSingleInventurAsync, which lock its places, and
 * StartInventurAsync preloads article identifiers and, when an AutoStore port is active, opens the
 * first bin. SelectLagerPlatzAsync and SaveArtikelForInventurAndLagerPlatzAsync go through
 * LagerPlatzCheck, which enforces the counting order. Each save replaces that place's entries in
 * the Log, and AbortInventurAsync or BucheInventurAsync frees the places again, the latter filling
 * them from the Log. Shared state lives in place Status and InventurGezaehlt, the inventory's Log
 * and VerbliebeneElemente, and the static AutoStoreState.PortId, where any value above zero
 * switches on AutoStore handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    /// <summary>
    ///   Manages <see cref="Inventur" />s.
    /// </summary>
    public class InventurService : Service, IInventurService
    {
        /// <inheritdoc />
        public InventurService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider,
                               ISettingsData settingsData,
                               CYLATRO.MobileApp.Shared.Core.Localization.ILocalizationProvider localizationProvider
        )
            : base(serviceProvider, settingsData, localizationProvider) { }

        /// <summary>
        /// Throws DataProviderException unless the requested place may be counted now. That is
        /// allowed when it is the next place in GetNextLagerPlatz order, when an AutoStore port is
        /// active, when the user holds the InventurOhneReihenfolge right, or when
        /// VerbliebeneElemente is zero. Otherwise nothing is changed and no value is returned.
        /// </summary>
        private void LagerPlatzCheck(InventurForFake inventur, WarenLagerPlatzForFake desiredPlatz)
        {
            WarenLagerPlatzForFake nextPlatzToBeScanned = this.GetNextLagerPlatz(inventur);
            WarenLagerPlatzForFake warenLagerPlatz      = null;
            // Places are compared by Key, not by reference.
            if (desiredPlatz.Key == nextPlatzToBeScanned.Key)
            {
                warenLagerPlatz = desiredPlatz;
            }
            else if (AutoStoreState.PortId > 0)
            {
                warenLagerPlatz = desiredPlatz;
            }
            else
            {
                // The right and the remaining count are read only when neither of the first two
                // cases applies.
                bool hasRecht         = this.HasRecht(MobileRechtKey.InventurOhneReihenfolge);
                bool allePlaetzeFertig= inventur.VerbliebeneElemente == 0;
                if (hasRecht || allePlaetzeFertig)
                {
                    warenLagerPlatz = desiredPlatz;
                }
            }

            // warenLagerPlatz stays null only when none of the allowed cases matched.
            if (warenLagerPlatz == null)
            {
                throw new DataProviderException(
                    "Die Auswahl des eingegebenen Lagerplatzes ist nicht erlaubt. Sie haben nicht die erforderlichen Rechte und es sind noch nicht alle Plätze gezählt."
                );
            }
        }

        /// <summary>
        /// Uncounted places come first because false sorts before true, and ties are broken by
        /// Name. For example, with A counted and B and C uncounted, B is returned. Once every place
        /// is counted, the first counted place by Name is returned, and with no places the result
        /// is null.
        /// </summary>
        private WarenLagerPlatzForFake GetNextLagerPlatz(InventurForFake inventur)
            => inventur.Plaetze.OrderBy(p => p.InventurGezaehlt).ThenBy(p => p.Name).FirstOrDefault();

        /// <summary>
        /// Builds the preload list of identifiers the scanner may resolve. Each article contributes
        /// its Nummer, Name and Barcode, filtered by AddArtikelSpeicherInfo. Each Gebinde is added
        /// unfiltered under its Barcode, with the single article's Key and flags and the Gebinde's
        /// Faktor.
        /// </summary>
        private List<ArtikelSpeicherMitMhdCharge> GetArtikelSpeicherMitMhdCharges()
        {
            var res = new List<ArtikelSpeicherMitMhdCharge>();
            foreach (var a in this.DataProvider.ArtikelList)
            {
                this.AddArtikelSpeicherInfo(a, a.Nummer, res);
                this.AddArtikelSpeicherInfo(a, a.Name, res);
                this.AddArtikelSpeicherInfo(a, a.Barcode, res);
            }

            foreach (var g in this.DataProvider.GebindeList)
            {
                // The Faktor carried here is what a count later multiplies by, so 3 scanned units
                // of a Gebinde with Faktor 6 are logged as 18.
                var a = new ArtikelSpeicherMitMhdCharge
                {
                    Key                   = g.EinzelArtikel.Key,
                    IsChargeArtikel       = g.EinzelArtikel.IsChargeArtikel,
                    IsMhdArtikel          = g.EinzelArtikel.IsMhdArtikel,
                    IsTeilmengenArtikel   = g.EinzelArtikel.IsTeilmengenArtikel,
                    Nummer                = g.Barcode,
                    Faktor                = g.Faktor
                };
                res.Add(a);
            }

            return res;
        }

        /// <summary>
        /// Adds one identifier entry for an article. With checkArtikel set, an article that is
        /// neither a charge nor an MHD article is added only when an exact search for this
        /// identifier finds two or more articles. So only identifiers needing extra data or a
        /// choice are preloaded. With checkArtikel false every identifier is added.
        /// </summary>
        private void AddArtikelSpeicherInfo(ArtikelForFake         artikel,
                                            string                 number,
                                            ICollection<ArtikelSpeicherMitMhdCharge> result,
                                            bool checkArtikel=true
        )
        {
            if (checkArtikel && artikel.IsChargeOrMhdArtikel() == false)
            {
                // A count of 0 or 1 means the identifier resolves to at most one article, so it is
                // skipped.
                if (this.DataProvider.FindArtikelByArtikelSpeicher(number, InfoSearchMatch.Exact).Count < 2)
                {
                    return;
                }
            }

            var a = new ArtikelSpeicherMitMhdCharge
            {
                Key                 = artikel.Key,
                IsChargeArtikel     = artikel.IsChargeArtikel,
                IsMhdArtikel        = artikel.IsMhdArtikel,
                IsTeilmengenArtikel = artikel.IsTeilmengenArtikel,
                Nummer              = number
            };
            result.Add(a);
        }

        /// <summary>
        /// Presents the next place to be counted at the AutoStore port. It does nothing when no
        /// port is active, when there is no next place, or when that place is not an
        /// Automatikplatz.
        /// </summary>
        private void OpenNextBin(InventurForFake inventur)
        {
            // auto store, open bin
            if (AutoStoreState.PortId > 0)
            {
                WarenLagerPlatzForFake platz = this.GetNextLagerPlatz(inventur);
                if (platz != null)
                {
                    if (platz.Typ == LagerPlatzTyp.Automatikplatz)
                    {
                        // Opens the bin whose AutoStoreBinId belongs to the next place, at the
                        // current port.
                        this.DataProvider.OpenBin(AutoStoreState.PortId, platz.AutoStoreBinId);
                    }
                }
            }
        }

        /// <inheritdoc />
        public Task<List<Inventur>> GetInventurenAsync(CancellationToken cancellationToken)
            => this.DelayedTaskAsync(
                cancellationToken,
                () =>
                {
                    var list = new List<Inventur>();

                    // The status cut-off depends on the InventurBuchen right: with it only
                    // inventories whose numeric status is below 70 are listed, without it those
                    // below 100.
                    var hasBuchenRecht = this.HasRecht(MobileRechtKey.InventurBuchen);
                    foreach (var inventur in this.DataProvider.Inventuren.Where(i => (int) i.Status < (hasBuchenRecht ? 70 : 100)))
                    {
                        list.Add(inventur);
                    }

                    this.CheckResult(list);
                    return list;
                });

        /// <inheritdoc />
        public Task<Inventur> GetInventurByIdAsync(CancellationToken cancellationToken, int inventurId)
            => this.DelayedTaskAsync(
                cancellationToken,
                () =>
                {
                    // Only inventories up to Gezaehlt are returned, so booked ones stay hidden.
                    // The later steps accept only inventories up to Bearbeitung.
                    var res = this.DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Gezaehlt);
                    this.CheckResult(res);
                    return (Inventur) res;
                });

        /// <inheritdoc />
        public Task<InventurDaten> StartInventurAsync(CancellationToken cancellationToken, int inventurId)
            => this.DelayedTaskAsync(
                cancellationToken,
                () =>
                {
                    // Starting accepts inventories up to Bearbeitung only, so a Gezaehlt inventory
                    // cannot be restarted.
                    var res = this.DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Bearbeitung);
                    this.CheckResult(res);

                    // When this option is set, no identifiers are preloaded and an empty list is
                    // returned in both branches.
                    bool istMobileInventurOhneVorladen = this.GetOptions().IstMobileInventurOhneVorladen;

                    // packtisch inventur, return artikel as well
                    if (res is InventurPacktischForFake packtischInventur)
                    {
                        var artikelSpeicherList = new List<ArtikelSpeicherMitMhdCharge>();
                        // Packtisch identifiers are added with checkArtikel false, so every
                        // Nummer, Name and Barcode of its articles is included, not only ambiguous
                        // ones.
                        if (istMobileInventurOhneVorladen == false)
                        {
                            foreach (var artikel in packtischInventur.Artikel)
                            {
                                this.AddArtikelSpeicherInfo(artikel, artikel.Nummer, artikelSpeicherList, false);
                                this.AddArtikelSpeicherInfo(artikel, artikel.Name, artikelSpeicherList, false);
                                this.AddArtikelSpeicherInfo(artikel, artikel.Barcode, artikelSpeicherList, false);
                            }
                        }

                        // A packtisch inventory is counted on its first place, which is returned
                        // straight away together with what was already counted there.
                        var platz = packtischInventur.Plaetze.First();
                        return new InventurDaten
                        {
                            MhdOrChargeArtikel    = artikelSpeicherList,
                            WarenLagerPlatzKey    = platz.Key,
                            WarenLagerPlatzName   = platz.Name,
                            GezaehlteArtikelAufPlatz = this.DataProvider.GetGezaehlteArtikelAufPlatz(res, platz),
                        };
                    }

                    // A normal inventory opens the next AutoStore bin before returning, so the
                    // first place is presented at the port.
                    this.OpenNextBin(res);

                    return new InventurDaten
                    {
                        MhdOrChargeArtikel = istMobileInventurOhneVorladen ? new List<ArtikelSpeicherMitMhdCharge>() : this.GetArtikelSpeicherMitMhdCharges(),
                    };
                });

        /// <inheritdoc />
        public Task<LagerPlatzInventurDaten> SelectLagerPlatzAsync(
            CancellationToken cancellationToken,
            int               inventurId,
            string            name
        )
            => this.DelayedTaskAsync(
                cancellationToken,
                () =>
                {
                    // Selecting works only for inventories up to Bearbeitung.
                    var inventur = this.DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Bearbeitung);
                    inventur = this.CheckResult(inventur);

                    // The name must match exactly, because Equals is an ordinal, case-sensitive
                    // comparison.
                    var lagerplatz = inventur.Plaetze.FirstOrDefault(p => p.Name.Equals(name));
                    // As a fallback on an active port, the typed text is compared with the id of
                    // the bin now at the port. If they match, the bin's WMS place is looked up and
                    // must also belong to this inventory.
                    if (lagerplatz == null && AutoStoreState.PortId > 0)
                    {
                        int? binId = this.DataProvider.GetPortState(AutoStoreState.PortId).Bin?.BinId;
                        if (binId != null)
                        {
                            // The bin id is formatted as a plain number, so scanning 1234 matches
                            // bin 1234.
                            if (string.Format("{0}", binId.Value).Equals(name))
                            {
                                // query bin in wms, identify wms platz
                                var binPlatz = this.DataProvider.GetAutoStoreBinPlatz(binId.Value);
                                lagerplatz = inventur.Plaetze.FirstOrDefault(p => p.Key == binPlatz.Key);
                            }
                        }
                    }

                    if (lagerplatz == null)
                    {
                        throw new ForbiddenContentException("Der eingegebene Lagerplatz wurde in der Inventur nicht gefunden!");
                    }

                    // An out-of-order place is rejected here before any data is returned.
                    this.LagerPlatzCheck(inventur, lagerplatz);

                    // SollMengeAufPlatz is the place's current stock, returned alongside what was
                    // already counted on it.
                    return new LagerPlatzInventurDaten
                    {
                        WarenLagerPlatzKey      = lagerplatz.Key,
                        WarenLagerPlatzName     = lagerplatz.Name,
                        SollMengeAufPlatz       = lagerplatz.MengeAktuell(),
                        GezaehlteArtikelAufPlatz = this.DataProvider.GetGezaehlteArtikelAufPlatz(inventur, lagerplatz),
                    };
                });

        /// <inheritdoc />
        public Task<SaveArtikelInventurDaten> SaveArtikelForInventurAndLagerPlatzAsync(
            CancellationToken            cancellationToken,
            int                          inventurId,
            int                          platzId,
            bool                         done,
            InventurBuchung              inventurBuchung,
            Guid                         identifier
        )
            => this.DelayedTaskAsync(
                cancellationToken,
                () =>
                {
                    // Stores the counted articles for one place. When done is set and no entry
                    // failed, it also closes an AutoStore bin, marks the place counted and moves
                    // on to the next place.
                    var inventur = this.DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Bearbeitung);
                    inventur = this.CheckResult(inventur);
                    var desiredPlatz            = inventur.Plaetze.FirstOrDefault(p => p.Key == platzId);
                    if (desiredPlatz == null)
                    {
                        throw new ForbiddenContentException("Der eingegebene Lagerplatz wurde in der Inventur nicht gefunden!");
                    }

                    this.LagerPlatzCheck(inventur, desiredPlatz);

                    // Captured before the place is marked counted below, so recounting a place
                    // already counted does not lower VerbliebeneElemente a second time.
                    bool bereitsGezaehlt = desiredPlatz.InventurGezaehlt;

                    // Every earlier entry for this place is dropped first, so each save replaces
                    // the place's count instead of adding to it.
                    inventur.Log.RemoveAll(a => a.WarenLagerPlatz.Key == desiredPlatz.Key);

                    var errorArtikel = new List<ArtikelInventur>();
                    // Every incoming entry ends up in errorArtikel. Entries with an ErrorText set
                    // become ErrorArtikel, and the rest become the counted list at the end.
                    foreach (var artikelInventur in inventurBuchung.ArtikelList)
                    {
                        CYLATRO.WMS.MobileApp.Model.Artikel.Artikel foundArtikel;

                        // A non-zero Key identifies the article directly. Without one, the entry's
                        // Name is searched as an exact identifier.
                        if (artikelInventur.Key != default) 
                        {
                            foundArtikel = this.DataProvider.ArtikelList.FirstOrDefault(a => a.Key == artikelInventur.Key);
                        }
                        else 
                        { 
                            var artikelSpeicherList = this.DataProvider.FindArtikelByArtikelSpeicher(artikelInventur.Name, InfoSearchMatch.Exact);
                            if (artikelSpeicherList.Count > 1)
                            {
                                artikelInventur.ErrorRessource  = "Artikel_ambiguous";
                                artikelInventur.ErrorText       = "Artikel nicht eindeutig. Bitte wählen.";
                                errorArtikel.Add(artikelInventur);
                                // The entry was already added to errorArtikel, and continue skips
                                // the add at the end of the loop so it is not listed twice.
                                continue;
                            }

                            foundArtikel = artikelSpeicherList.FirstOrDefault();
                        }

                        if (foundArtikel == null)
                        {
                            artikelInventur.ErrorRessource = "Artikel_invalid";
                            artikelInventur.ErrorText      = "Kein gültiger Artikel";
                        }
                        else if (!foundArtikel.IsTeilbar && artikelInventur.MengeAktuell % 1 > 0)
                        {
                            artikelInventur.AssignValuesFrom(foundArtikel);
                            artikelInventur.ErrorRessource = "Artikel_indivisibles";
                            artikelInventur.ErrorText      = "Menge des Artikels als Kommazahl nicht möglich.";
                        }
                        else
                        {
                            var artikelAufWarenLagerPlatzItemForFake = new ArtikelAufWarenLagerPlatzItemForFake();
                            artikelAufWarenLagerPlatzItemForFake.AssignValuesFrom(foundArtikel);
                            artikelAufWarenLagerPlatzItemForFake.ChargeNummer     = artikelInventur.ChargeNummer;
                            artikelAufWarenLagerPlatzItemForFake.Mhd              = artikelInventur.Mhd;
                            // The quantity is stored in base units and Faktor reset to 1. For
                            // example, 3 units with Faktor 6 are logged as MengeAktuell 18 with
                            // Faktor 1.
                            artikelAufWarenLagerPlatzItemForFake.MengeAktuell     = artikelInventur.MengeAktuell * artikelInventur.Faktor;
                            artikelAufWarenLagerPlatzItemForFake.Faktor           = 1;
                            artikelAufWarenLagerPlatzItemForFake.WarenLagerPlatz  = desiredPlatz;

                            inventur.Log.Add(artikelAufWarenLagerPlatzItemForFake);

                            artikelInventur.AssignValuesFrom(foundArtikel);
                        }

                        errorArtikel.Add(artikelInventur);
                    }

                    // packtisch inventur, count down scan items
                    if (inventur is InventurPacktischForFake packtischInventur)
                    {
                        // For a packtisch inventory the remaining figure is the number of its
                        // articles with no Log entry of the same Key. For example, with 4 articles
                        // and Log entries for 2 of them, it becomes 2.
                        inventur.VerbliebeneElemente = packtischInventur.Artikel.Count(a => packtischInventur.Log.All(l => l.Key != a.Key));
                    }

                    var saveData = new SaveArtikelInventurDaten
                    {
                        VerbliebenePlaetze = inventur.VerbliebeneElemente,
                        WarenLagerPlatzName = desiredPlatz.Name,
                        WarenLagerPlatzKey  = desiredPlatz.Key,
                        ErrorArtikel        = errorArtikel.Where(a => !string.IsNullOrEmpty(a.ErrorText)).ToList()
                    };

                    List<ArtikelInventur> gezaehlteArtikelListe = null;

                    // everything ok?
                    if (done && saveData.ErrorArtikel.Count == 0)
                    {
                        // apply server booking, if needed
                        if (inventurBuchung.AutoStoreWarenBuchung != null)
                        {
                            var  buchung   = inventurBuchung.AutoStoreWarenBuchung;
                            var  portState = this.DataProvider.GetPortState(buchung.PortId);
                            if (portState == null)
                            {
                                // Without a port state the method returns null before the place is
                                // marked counted, while the Log changes above remain.
                                return null;
                            }

                            // Close action might contain information about bin content.
                            // If no article is counted -> empty bin.
                            decimal count = inventur.Log.Where(a => a.WarenLagerPlatz.Key == desiredPlatz.Key).Sum(a => a.MengeAktuell);
                            // The sum covers only the entries just logged for this place, so a
                            // save with no items or only zero quantities reports an empty bin.
                            if (count == 0)
                            {
                                // empty bin
                                buchung.CloseBinOptions.Content = new AutoStoreBinContent(0m);
                            }

                            // A validation failure throws, so the bin stays open and the place is
                            // not marked counted.
                            var validateResult = this.DataProvider.ValidateAutoStoreWarenBuchung(portState, buchung, desiredPlatz.Key, true, true);
                            if (validateResult != InputErrorCode.None)
                            {
                                throw this.DataProvider.CreateForbiddenContentException(validateResult, null);
                            }

                            // close port
                            this.DataProvider.CloseBin(buchung.PortId, buchung.CloseBinOptions);
                        }

                        desiredPlatz.InventurGezaehlt = true;
                        // The count drops only on the first completion of a place. For example, a
                        // remaining figure of 1 becomes 0, and 0 stays 0.
                        if (bereitsGezaehlt == false)
                        {
                            // The stored remaining figure is lowered here, clamped at zero, and
                            // returned.
                            inventur.VerbliebeneElemente = Math.Max(0, inventur.VerbliebeneElemente - 1);
                            saveData.VerbliebenePlaetze  = inventur.VerbliebeneElemente;
                        }

                        // Komfortable ServerSeite?
                        if (this.DataProvider.ServerVersionStatus < ServerVersionStatus.InventurDatenOptimiert)
                        {
                            // Go to next lagerplatz
                            WarenLagerPlatzForFake nextPlatzToBeScanned = this.GetNextLagerPlatz(inventur);

                            saveData.WarenLagerPlatzName = nextPlatzToBeScanned.Name;
                            saveData.WarenLagerPlatzKey  = nextPlatzToBeScanned.Key;

                            // refresh articles on platz
                            if (inventur is InventurPacktischForFake)
                            {
                                // For a packtisch inventory the counted list is reloaded from the
                                // data provider for the saved place and replaces the list built
                                // from this request.
                                gezaehlteArtikelListe =
                                    this.DataProvider.GetGezaehlteArtikelAufPlatz(inventur, desiredPlatz);
                            }
                        }

                        // Presents the next uncounted place at the port, now that the saved place
                        // sorts among the counted ones.
                        this.OpenNextBin(inventur);
                    }

                    // Unless the packtisch refresh filled it, the counted list is made of this
                    // request's entries that carry no error text.
                    saveData.GezaehlteArtikelAufPlatz = gezaehlteArtikelListe
                                                     ?? errorArtikel.Where(a => string.IsNullOrEmpty(a.ErrorText))
                                                                    .ToList();
                    return saveData;
                });

        /// <inheritdoc />
        public Task<Inventur> SetInventurGezaehltAsync(CancellationToken cancellationToken, int inventurId, Guid identifier)
            => this.DelayedTaskAsync(
                cancellationToken,
                () =>
                {
                    // Marking as counted is accepted only for inventories up to Bearbeitung.
                    var res = this.DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Bearbeitung);
                    res = this.CheckResult(res);
                    res.Status = InventurStatus.Gezaehlt;

                    return (Inventur) res;
                });

        /// <inheritdoc />
        public Task BucheInventurAsync(CancellationToken cancellationToken, int inventurId, Guid identifier)
            => this.DelayedTaskAsync(
                cancellationToken,
                () =>
                {
                    // Booking accepts inventories up to Gezaehlt, and the inventory is taken out
                    // of the list, so it no longer shows up anywhere.
                    var res = this.DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Gezaehlt);
                    res = this.CheckResult(res);
                    res.Status = InventurStatus.Abgeschlossen;
                    this.DataProvider.Inventuren.Remove(res);

                    // Books the differences the booking page lists (ArtikelService
                    // GetAusbuchenArtikelAsync and GetEinbuchenArtikelAsync): each bin of the count
                    // then holds what was counted on it, and is free and uncounted again.
                    res.Plaetze.ForEach(
                        p =>
                        {
                            // Only Log entries with a positive quantity become stock, so a place
                            // counted as empty ends up with no articles.
                            p.Artikel          = res.Log.Where(a => a.WarenLagerPlatz.Key == p.Key && a.MengeAktuell > 0).ToList();
                            p.InventurGezaehlt = false;
                            // Active releases the InventurGespert lock that was set when the place
                            // was added to the inventory.
                            p.Status           = LagerPlatzStatus.Active;
                        });
                });

        /// <inheritdoc />
        public Task<Inventur> CreateInventurAsync(CancellationToken cancellationToken, int anzahlPlatz, Guid identifier)
            => this.DelayedTaskAsync(
                cancellationToken,
                () =>
                {
                    // Candidates are active, uncounted places whose names begin with the prefix
                    // 12.02. Because locked places are no longer Active, they are not picked again
                    // by a later call.
                    var availablePlaetze = this.DataProvider.Lagerplaetze
                                               .Where(
                                                   l => l.Name.StartsWith("12.02.")
                                                     && l.InventurGezaehlt == false
                                                     && l.Status == LagerPlatzStatus.Active
                                               )
                                               .ToList();

                    if (availablePlaetze.Count > 0)
                    {
                        // A count of zero or less falls back to 5. With only 3 candidates, Take
                        // returns 3 and VerbliebeneElemente becomes 3.
                        anzahlPlatz = anzahlPlatz > 0 ? anzahlPlatz : 5;

                        // create inventur
                        var inventur = new InventurForFake
                        {
                            Key              = this.DataProvider.Inventuren.Select(i => i.Key).DefaultIfEmpty().Max() + 1,
                            AngelegtAm       = this.DataProvider.CurrentDateProvider.Now,
                            IsCreatedMobile  = true,
                            Status           = InventurStatus.Angelegt,
                        };

                        var zuZaehelndePlaetze = availablePlaetze.Take(anzahlPlatz).ToList();

                        // Locking the chosen places keeps them out of later candidate lists until
                        // they are released by booking, aborting or SetInventurForPlatzAsync.
                        zuZaehelndePlaetze.ForEach(
                            l => { l.Status = LagerPlatzStatus.InventurGespert; }
                        );

                        inventur.Plaetze.AddRange(zuZaehelndePlaetze);
                        inventur.VerbliebeneElemente = zuZaehelndePlaetze.Count;

                        this.DataProvider.Inventuren.Add(inventur);

                        return (Inventur) inventur;
                    }

                    throw new ForbiddenContentException("Es konnte keine Inventur erstellt werden. Stellen Sie sicher, dass Plätze gezählt werden müssen");
                });

        /// <inheritdoc />
        public Task<Inventur> CreateSingleInventurAsync(CancellationToken cancellationToken, int lagerplatzKey, Guid identifier)
            => this.DelayedTaskAsync(
                cancellationToken,
                () =>
                {
                    // The place is used whatever its current status, and exactly one place is
                    // counted.
                    var platz = this.DataProvider.Lagerplaetze.FirstOrDefault(l => l.Key == lagerplatzKey);
                    if (platz != null)
                    {
                        // create inventur
                        var inventur = new InventurForFake
                        {
                            Key             = this.DataProvider.Inventuren.Select(i => i.Key).DefaultIfEmpty().Max() + 1,
                            AngelegtAm      = this.DataProvider.CurrentDateProvider.Now,
                            IsCreatedMobile = true,
                            Status          = InventurStatus.Angelegt,
                        };

                        platz.Status = LagerPlatzStatus.InventurGespert;

                        inventur.Plaetze.Add(platz);
                        inventur.VerbliebeneElemente = 1;

                        this.DataProvider.Inventuren.Add(inventur);

                        return (Inventur) inventur;
                    }

                    throw new NotFoundException();
                });

        /// <inheritdoc />
        public Task<Inventur> AbortInventurAsync(CancellationToken cancellationToken, int inventurId, AutoStoreWarenBuchung autoStoreWarenBuchung, Guid identifier)
            => this.DelayedTaskAsync(
                cancellationToken,
                () =>
                {
                    // Unlike the other lookups, aborting matches the key without any status
                    // filter.
                    var inventur = this.DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId);

                    inventur = this.CheckResult(inventur);

                    // alle nicht gezaehlten plaetze auf frei setzen
                    inventur.Plaetze.Where(p => p.InventurGezaehlt == false)
                            .ToList()
                            .ForEach(l => { l.Status = LagerPlatzStatus.Active; });

                    inventur.Plaetze.RemoveAll(p => p.InventurGezaehlt == false);

                    // If any counted place remains, the inventory is kept with nothing left to
                    // count, so it can be marked counted and booked.
                    if (inventur.Plaetze.Count > 0)
                    {
                        inventur.VerbliebeneElemente = 0;
                        return (Inventur) inventur;
                    }

                    // With no counted place left, the inventory is deleted and NotFoundException
                    // is thrown to report that it no longer exists.
                    this.DataProvider.Inventuren.Remove(inventur);

                    throw new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound"));
                });

        /// <inheritdoc />
        public Task<LagerPlatzInventurDaten> AddLagerPlatzAsync(
            CancellationToken            cancellationToken,
            int                          inventurId,
            string                       lagerPlatzName,
            Guid                         identifier
        )
            => this.DelayedTaskAsync(
                cancellationToken,
                () =>
                {
                    var inventur = this.DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Bearbeitung);
                    inventur = this.CheckResult(inventur);

                    // The place is taken from all storage places by exact name, so it need not
                    // have been a candidate of this inventory.
                    var lagerplatz = this.DataProvider.Lagerplaetze.FirstOrDefault(p => p.Name.Equals(lagerPlatzName));
                    if (lagerplatz == null)
                    {
                        throw new ForbiddenContentException("Der eingegebene Lagerplatz existiert nicht.");
                    }

                    lagerplatz.Status = LagerPlatzStatus.InventurGespert;

                    inventur.Plaetze.Add(lagerplatz);
                    // The new place adds one to the remaining figure, matching the lock and the
                    // Add just above.
                    inventur.VerbliebeneElemente += 1;

                    return new LagerPlatzInventurDaten
                    {
                        WarenLagerPlatzKey  = lagerplatz.Key,
                        WarenLagerPlatzName = lagerplatz.Name,
                        SollMengeAufPlatz   = lagerplatz.MengeAktuell(),
                        GezaehlteArtikelAufPlatz = this.DataProvider.GetGezaehlteArtikelAufPlatz(inventur, lagerplatz),
                    };
                });

        /// <inheritdoc />
        public Task SetInventurForPlatzAsync(
            CancellationToken cancellationToken,
            int               lagerplatzKey,
            AutoStoreWarenBuchung    autoStoreWarenBuchung,
            Guid              identifier
        )
            => this.DelayedTaskAsync(
                cancellationToken,
                () =>
                {
                    // The place's lock is released by setting it Active, and nothing else about
                    // the place changes.
                    var platz = this.DataProvider.Lagerplaetze.FirstOrDefault(l => l.Key == lagerplatzKey);
                    if (platz != null)
                    {
                        platz.Status = LagerPlatzStatus.Active;
                        return;
                    }

                    throw new NotFoundException();
                });
    }
}
