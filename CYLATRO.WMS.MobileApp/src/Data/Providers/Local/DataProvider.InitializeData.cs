/*
 * Builds the in-memory demo data that the local data provider serves. InitializeData runs a fixed
 * sequence of Initialize steps once, guarded by a lock and a flag. The helpers below append
 * records to the provider's shared lists and give each record a key from a running counter. Many
 * helpers find records they depend on by name, Firma or Kuerzel with First, so whatever they
 * reference must already have been added. GetOptionenForUser derives a warehouse option set from a
 * user's login name, so each demo login shows a different feature combination.
 */
using System;
using System.Linq.Expressions;
using CYLATRO.WMS.MobileApp.Data;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Adds one return position and returns it. When retoureId is greater than zero, the
        /// position goes into that existing return; zero or the default -1 creates a new return for
        /// auftragId first.
        /// </summary>
        protected RetourePosForFake CreateRetourePosition(int auftragId, int artikelId, decimal menge, ReturnReason grund, Zustand zustand = null, string grundKommentar = "", string zustandKommentar = "", int retoureId = -1)
        {
            RetoureForFake aktRetoure;
            if (retoureId > 0)
            {
                // First throws InvalidOperationException when no return has this key, so callers
                // may only pass keys of returns already created.
                aktRetoure = RetoureList.First(r => r.Key == retoureId);
            }
            else
            {
                // The counter is incremented before use, so the new return gets the next key and a
                // matching number. For example, a counter at 3 yields key 4 and "RET-4".
                _latestRetoureId++;
                aktRetoure = new RetoureForFake()
                {
                    Key = _latestRetoureId,
                    RetourenNr = $"RET-{_latestRetoureId}",
                    AuftragId = auftragId,
                    StatusTyp = RetourenStatusTyp.Angelegt,
                    Positionen = new List<RetourePosForFake>()
                };
                RetoureList.Add(aktRetoure);
            }

            // The position key is the total number of positions in all returns plus one, counted
            // before the new position is added. For example, returns holding 2 and 3 positions
            // give key 6. Keys stay distinct only while positions are appended and never removed.
            var maxRetoureKey = RetoureList.Sum(r => r.Positionen.Count) + 1;
            // The status is looked up in RetoureStatusList, so InitializeRetoureStatus must
            // already have run. FirstOrDefault yields null when no entry has the requested type.
            var retourePos = new RetourePosForFake()
            {
                Key = maxRetoureKey, 
                ArtikelId = artikelId, 
                Grund = grund, 
                GrundKommentar = grundKommentar,
                ZustandKommentar = zustandKommentar,
                Zustand = zustand,
                Menge = menge,
                Status = RetoureStatusList.FirstOrDefault(s => s.StatusTyp == RetourenStatusTyp.Angelegt),
            };
            aktRetoure.Positionen.Add(retourePos);

            // Passing a Zustand marks the goods as arrived. This sets both the position and the
            // whole return to Eingetroffen, overwriting whatever status an existing return had.
            if (zustand != null)
            {
                aktRetoure.StatusTyp = RetourenStatusTyp.Eingetroffen;
                retourePos.Status = RetoureStatusList.FirstOrDefault(s => s.StatusTyp == RetourenStatusTyp.Eingetroffen);
            }

            return retourePos;
        }

        /// <summary>
        /// lock(this) stops concurrent callers from seeding twice. The flag is checked inside the
        /// lock and set only after every step succeeds, so a throwing step leaves it false and the
        /// next call starts the sequence again.
        /// </summary>
        private void InitializeData()
        {
            lock (this)
            {
                if (_isDataInitialized)
                    return;

                // Order matters: helpers here resolve areas, places, articles, suppliers and
                // orders with First, which throws if the step adding the referenced records has
                // not run yet.
                InitializeUsers();
                InitializeZustand();
                InitializeReturnReason();
                InitializeTeilmengen();
                InitializeArtikel();
                InitializeLieferanten();
                InitializeLieferantenBestellungen();
                InitializeImages();
                InitializeLagerBereiche();
                InitializeLagerplaetze();
                InitializeEinlagerungen();
                InitializeRetoureStatus();
                InitializeBestellungen();
                InitializeKommissionierwagen();
                InitializePicklistenVorlagen();
                InitializePicklisten();
                InitializeInventuren();
                InitializeBestand();
                InitializeWarenLager();

                _isDataInitialized = true;
            }
        }

        /// <summary>
        /// Three entries share StatusTyp Eingetroffen (keys 2, 4, 5) and two share Abgeschlossen
        /// (keys 3, 6). Lookups by StatusTyp with FirstOrDefault therefore return the entry listed
        /// first, e.g. key 2 for Eingetroffen.
        /// </summary>
        private void InitializeRetoureStatus()
        {
            RetoureStatusList = new List<RetoureStatusForFake>
            {
               new RetoureStatusForFake() { Key = 1, Name = "Angelegt", StatusTyp = RetourenStatusTyp.Angelegt },
               new RetoureStatusForFake() { Key = 2, Name = "Eingetroffen", StatusTyp = RetourenStatusTyp.Eingetroffen },
               new RetoureStatusForFake() { Key = 3, Name = "Abgeschlossen", StatusTyp = RetourenStatusTyp.Abgeschlossen },
               new RetoureStatusForFake() { Key = 4, Name = "Zur Prüfung", StatusTyp = RetourenStatusTyp.Eingetroffen },
               new RetoureStatusForFake() { Key = 5, Name = "Freigegeben zur Gutschrift", StatusTyp = RetourenStatusTyp.Eingetroffen },
               new RetoureStatusForFake() { Key = 6, Name = "Freigegeben zum Umtausch", StatusTyp = RetourenStatusTyp.Abgeschlossen },
            };
        }

        /// <summary>
        /// No images are seeded; the list starts empty and is filled by AddImageToArtikelAsync.
        /// </summary>
        private void InitializeImages()
        {
            Images = new List<Model.Image.Image>();
        }


        /// <summary>
        /// Every call returns a fresh options object built from LoginName. Defaults apply first,
        /// then a base block for every login except "ohneRechte", then at most one login-specific
        /// branch. Matching uses case-sensitive Equals, and any other login keeps defaults plus the
        /// base block.
        /// </summary>
        private ClientWarenLagerOptions GetOptionenForUser(BenutzerForFake user)
        {
            var result = new ClientWarenLagerOptions();

            var userName = user.LoginName;

            // Defaults
            result.CreateInventurMobilePeriod = TimeInterval.Month;
            result.CreateInventurMobileInterval = 6;
            result.IsWmsLager = true;

            // "ohneRechte" has no branch in the chain below, so it ends up with the defaults
            // alone.
            if (!userName.Equals("ohneRechte"))
            {
                result.IstProzessMhdAktiv = true;
                result.IstVersandprozessEazyShippingAktiv = true;
                result.IstVersandprozessRoKoAktiv = true;
                result.IstVersandboxenProzessAktiv = true;
                result.IstUeberlieferungAllowed = true;
            }

            // Only one of these branches runs, and the flags set by the base block stay set. For
            // example, "admin" gets the five base flags plus direct box exchange and inventory
            // creation.
            if (userName.Equals("admin"))
            {
                result.IstPickenMobileBoxenDirektTauschen = true;

                result.IsCreateInventurActive = true;
            }
            else if (userName.Equals("kommentarPflicht"))
            {
                result.IstKommentarPflichtMinusbuchung = true;
                result.IstKommentarPflichtPlusbuchung = true;
                result.IstKommentarPflichtUmlagerung = true;
                result.IstKommentarPflichtInventur = true;
                result.IstKommentarPflichtArtikelZustandAendern = true;
            }
            else if (userName.Equals("bestaetigen"))
            {
                result.IstPickenMobileBoxenFuellenBestaetigen = true;
                result.IstPickenMobileMengeBestaetigen = true;
                // IstUeberlieferungAllowed is already true from the base block for this login; the
                // branch adds the follow-up question via IstUeberlieferungNachfragen.
                result.IstUeberlieferungAllowed = true;
                result.IstUeberlieferungNachfragen = true;
                result.IsCreateInventurActive = true;
                result.IstCreateInventurNumberOfPlatzManuel = true;
                result.IstLagerplatzBestaetigenActive = true;
                result.VersandHinweisBestaetigen = true;
            }
            else if (userName.Equals("pickenOhneScan"))
            {
                result.IstPickenMobileBoxenDirektTauschen = true;
                result.IstPickenMobileOhneScan = true;
                result.IstPickenMobileMengeBestaetigen = true;
                result.IstSelectPlatzByTouch = true;
                result.IstWareingangOhneScan = true;
                result.IstNachschubOhneScan = true;
            }
            else if (userName.Equals("versandBoxenMitRoKo"))
            {
                result.IstVersandboxenProzessmitRoKoAktiv = true;
            }
            else if (userName.Equals("weEkEingabe"))
            {
                result.IstWeEkEingabe = true;
            }
            else if (userName.Equals("autostore"))
            {
                result.IsAutoStoreAvailable = true;
                result.AutoStoreContentCapacitySteps = 4;
            }
            else if (userName.Equals("laufendeInventur"))
            {
                result.IstPermanentInventurProcedureDirekt = true;
                result.IstPermanentInventurProcedureSkip = true;
                result.IstPermanentInventurCheckList = true;
            }
            else if (userName.Equals("sortenreinEinlagern"))
            {
                result.IsMixMhdChargenHinweisEnabled = true;
            }

            return result;
        }

        /// <summary>
        /// The key is pre-incremented from _latestWarenLagerId. The warehouse is registered in
        /// WarenLager before being returned, so the caller can set further properties on the
        /// registered instance.
        /// </summary>
        private UmlagerungsWarenLager CreateWarenLager(string name, string kuerzel, UmlagerungsWarenLager.WarenLagerTyp lagerTyp)
        {
            var lager = new UmlagerungsWarenLager { WarenLagerKey = ++_latestWarenLagerId, Name = name, Kuerzel = kuerzel, LagerTyp = lagerTyp };
            WarenLager.Add(lager);

            return lager;
        }

        /// <summary>
        /// Resolves the order, place and article by BestellNr and name with First, which throws on
        /// any unknown name. The delivery date is taken from CurrentDateProvider.Now at creation
        /// time.
        /// </summary>
        private EinlagerungForFake CreateEinlagerung(string bestellNr, string lagerPlatzName, string artikelName, decimal menge, decimal ekNetto)
        {
            var einlagerung = new EinlagerungForFake
            {
                LieferantenBestellungKey = LieferantenBestellungen.First(b => b.BestellNr == bestellNr).Key,
                WarenLagerPlatzKey = Lagerplaetze.First(l => l.Name == lagerPlatzName).Key,
                Lieferdatum = CurrentDateProvider.Now
            };

            var link = new WarenBuchungArtikelInfoEinlagerung();
            var artikel = ArtikelList.First(a => a.Name == artikelName);
            link.Key = artikel.Key;
            link.Stueckzahl = menge;
            // The count passed to CreateSeriennummern is the quantity truncated to int for stock
            // articles and 0 otherwise. For example, menge 2.7 passes 2.
            link.Seriennummern = CreateSeriennummern(artikel.Key, artikel.IsSeriennummerverfolgung, artikel.IsLagerArtikel ? (int)menge : 0);
            link.EkNetto = ekNetto;
            einlagerung.Artikel = new List<WarenBuchungArtikelInfoEinlagerung> { link };

            return einlagerung;
        }

        /// <summary>
        /// Any Key already set on the area is overwritten with the next counter value.
        /// </summary>
        private void AddLagerBereich(WarenLagerBereichForFake bereich)
        {
            _latestLagerBereichId++;
            bereich.Key = _latestLagerBereichId;
            WarenLagerBereiche.Add(bereich);
        }

        /// <summary>
        /// The place receives the next key and is then linked into each area named by Kuerzel. An
        /// unknown Kuerzel makes First throw after the place was already added to Lagerplaetze.
        /// Passing no Kuerzel leaves the place in no area.
        /// </summary>
        private void AddLagerplatz(WarenLagerPlatzForFake lagerPlatz, params string[] bereichsKuerzel)
        {
            _latestLagerplatzId++;
            lagerPlatz.Key = _latestLagerplatzId;
            Lagerplaetze.Add(lagerPlatz);

            foreach (var kuerzel in bereichsKuerzel)
                WarenLagerBereiche.First(b => b.Kuerzel == kuerzel).LagerPlaetze.Add(lagerPlatz);
        }

        /// <summary>
        /// Marks the article as a default article of the place, with both found by exact name.
        /// </summary>
        private void SetVorgabePlatz(string lagerPlatzName, string artikelName)
        {
            var lagerPlatz = Lagerplaetze.First(l => l.Name == lagerPlatzName);
            var artikel = ArtikelList.First(a => a.Name == artikelName);
            lagerPlatz.VorgabeArtikel.Add(artikel);
        }

        /// <summary>
        /// The supplier is matched on Firma, and its key and Firma are copied onto the order.
        /// </summary>
        private void SetLieferantToBestellung(LieferantenBestellungForFake bestellung, string lieferantName)
        {
            var lieferant = Lieferanten.First(l => l.Firma == lieferantName);
            bestellung.LieferantenKey = lieferant.Key;
            bestellung.Lieferant = lieferant.Firma;
        }

        /// <summary>
        /// The quantity is set in the initializer, then the article's values are copied in with
        /// AssignValuesFrom. When a package is given, the entry is also listed in that package.
        /// </summary>
        private void AddArtikelToLieferantenBestellung(LieferantenBestellungForFake bestellung, decimal menge, string artikelName, LieferAvisPaketForFake lieferAvisPaket = null)
        {
            var artikelFromBestellung = new ArtikelFromBestellung { Menge = menge };
            artikelFromBestellung.AssignValuesFrom(ArtikelList.First(a => a.Name == artikelName));
            bestellung.Artikel.Add(artikelFromBestellung);
            if (lieferAvisPaket != null)
            {
                lieferAvisPaket.Artikel.Add(artikelFromBestellung);
            }
        }

        /// <summary>
        /// Each call adds a new advice holding exactly one package. The package is returned so that
        /// articles can be attached to it with AddArtikelToLieferantenBestellung.
        /// </summary>
        private LieferAvisPaketForFake AddLieferavisPaketToLieferantenBestellung(LieferantenBestellungForFake bestellung, string trackingId)
        {
            var paket = new LieferAvisPaketForFake { TrackingId = trackingId };
            bestellung.Avise.Add(new LieferAvisForFake { Pakete = new List<LieferAvisPaketForFake> { paket } });
            return paket;
        }

        private IEnumerable<ArtikelSubsetValue> CreateSubsetValuesFromGroundValues(ArtikelForFake artikel)
        {
            // No explicit values are passed, so every subset value falls back to its ground value.
            return CreateSubsetValuesFromValues(artikel);
        }

        /// <summary>
        /// Yields one value per ground value of the article's subset definition, using explicit
        /// values by position. With ground values 10, 20, 30 and values (5), the result is 5, 20,
        /// 30. Surplus values are ignored, and a null array falls back entirely, because the lifted
        /// comparison is false. The iterator is lazy and reads the definition only when enumerated.
        /// </summary>
        private IEnumerable<ArtikelSubsetValue> CreateSubsetValuesFromValues(ArtikelForFake artikel, params decimal[] values)
        {
            for (var i = 0; i < artikel.ArtikelSubsetPositionDefinition.GroundValues.Count; i++)
            {
                var groundValue = artikel.ArtikelSubsetPositionDefinition.GroundValues[i];
                yield return new ArtikelSubsetValue
                {
                    DimensionKey = groundValue.DimensionKey,
                    MeasurementUnitKey = artikel.ArtikelSubsetPositionDefinition.MeasurementUnitKey,
                    Value = i < values?.Length ? values[i] : groundValue.GroundValue
                };
            }
        }

        /// <summary>
        /// Resolves the place name to its key with First, then delegates and discards the booking
        /// result.
        /// </summary>
        private void PerformPlusbuchung(string lagerPlatzName, Model.Artikel.Artikel artikel, decimal menge, string charge = null, DateTime? mhd = null, List<ArtikelSubsetValue> subsetValues = null)
        {
            var lagerPlatzKey = Lagerplaetze.First(l => l.Name == lagerPlatzName).Key;
            PerformPlusbuchung(lagerPlatzKey, artikel, menge, charge, mhd, subsetValues);
        }

        /// <summary>
        /// Wraps the article data in a single booking and returns the result of the overload taking
        /// a SingleWarenBuchung. Mhd is assigned only when given, otherwise artikelInfo keeps its
        /// default.
        /// </summary>
        private WarenBuchungSuccessfull PerformPlusbuchung(int lagerPlatzKey, Model.Artikel.Artikel artikel, decimal menge, string charge = null, DateTime? mhd = null, List<ArtikelSubsetValue> subsetValues = null)
        {
            var artikelInfo = new WarenBuchungArtikelInfoWithSeriennummer { Key = artikel.Key, Stueckzahl = menge, Charge = charge, SubsetValues = subsetValues};
            if (mhd != null)
            {
                artikelInfo.Mhd = mhd.Value;
            }
            var wb = new SingleWarenBuchung { ArtikelInfo = artikelInfo };
            return PerformPlusbuchung(lagerPlatzKey, wb);
        }

        /// <summary>
        /// The supplier's key is replaced by the next counter value before it is stored.
        /// </summary>
        private void AddLieferant(Lieferant lieferant)
        {
            _latestLieferantId++;
            lieferant.Key = _latestLieferantId;
            Lieferanten.Add(lieferant);
        }

        /// <summary>
        /// Assigns the next article key. A Faktor of zero is replaced by 1 before the article is
        /// stored.
        /// </summary>
        private void AddArtikel(ArtikelForFake artikel)
        {
            _latestArtikelId++;
            artikel.Key = _latestArtikelId;

            if (artikel.Faktor.IsZero())
            {
                artikel.Faktor = 1;
            }

            ArtikelList.Add(artikel);
        }

        /// <summary>
        /// The area is found by Kuerzel with First, which throws when no area has that Kuerzel.
        /// </summary>
        private void AddLagerBereichToVorlage(PicklistenVorlageForFake vorlage, string bereichsKuerzel)
        {
            vorlage.LagerBereiche.Add(WarenLagerBereiche.First(b => b.Kuerzel == bereichsKuerzel));
        }

        /// <summary>
        /// The cart's key is replaced by the next counter value.
        /// </summary>
        private void AddKommissionierwagen(KommissionierwagenForFake kommissionierwagen)
        {
            _latestKommissionierwagenId++;
            kommissionierwagen.Key = _latestKommissionierwagenId;
            Kommissionierwagen.Add(kommissionierwagen);
        }

        /// <summary>
        /// Sets the place to InventurGespert and counts it in VerbliebeneElemente. Adding the same
        /// place twice increments the count twice.
        /// </summary>
        private void AddPlatzToInventur(InventurForFake inventur, string platzName)
        {
            var platz = Lagerplaetze.First(l => l.Name.Equals(platzName));
            platz.Status = LagerPlatzStatus.InventurGespert;
            inventur.Plaetze.Add(platz);
            inventur.VerbliebeneElemente++;
        }

        /// <summary>
        /// The inventory's key is replaced by the next counter value.
        /// </summary>
        private void AddInventur(InventurForFake inventur)
        {
            _latestInventurId++;
            inventur.Key = _latestInventurId;
            Inventuren.Add(inventur);
        }

        /// <summary>
        /// A null type matches a template of any type, and the first template with the name is
        /// used. The new pick list copies the display fields from it, but it gets no key and is not
        /// stored here.
        /// </summary>
        private PicklisteForFake PicklisteFromVorlage(String name, PicklistenVorlageTyp? type = null)
        {
            var vorlage = PicklistenVorlagen.First(v => v.Name == name && (type == null || v.PicklistenVorlagenTyp == type));
            return new PicklisteForFake
            {
                Vorlage = vorlage,
                Status = PicklistenStatus.Angelegt,
                Name = vorlage.Name,
                PicklistenVorlagenTyp = vorlage.PicklistenVorlagenTyp,
                PicklistenTyp = PicklistenTyp.PicklisteAusVorlage,
                Color = vorlage.Color,
                Kommentar = vorlage.Kommentar
            };
        }

        /// <summary>
        /// Repeatedly asks PickDatenWithNextPick for the next position with default sort options
        /// and books it through PickArtikel. The loop ends only when no position is returned, and
        /// then the list is set to Gepickt.
        /// </summary>
        private void PickPickliste(PicklisteForFake pickliste)
        {
            var picklistenSortOptions = new PicklistenSortOptions();
            var position = PickDatenWithNextPick(pickliste, picklistenSortOptions, null, 0).PicklistenPos.FirstOrDefault();
            while (position != null)
            {
                // Charge and Mhd come from the stock entry on the position's place. A position
                // without an article matches no entry, so First throws.
                var pArtikel = Lagerplaetze.First(p => p.Key == position.WarenLagerPlatzKey).Artikel.First(a => a.Key == position.Artikel?.Key);
                var pickArtikelInfo = new PickArtikelInfo(position.Key);
                pickArtikelInfo.Key = pArtikel.Key;
                pickArtikelInfo.Stueckzahl = position.PickAnzahl;
                pickArtikelInfo.Charge = pArtikel.ChargeNummer;
                pickArtikelInfo.Mhd = pArtikel.Mhd;

                PickArtikel(pickliste.Key, pickArtikelInfo);

                position = PickDatenWithNextPick(pickliste, picklistenSortOptions, null, 0).PicklistenPos.FirstOrDefault();
            }
            pickliste.Status = PicklistenStatus.Gepickt;
        }

        /// <summary>
        /// Builds the position from the order line's article, quantity, key and subset values, with
        /// the given box as target. The list grows only when CreatePicklistenPosition returns a
        /// position.
        /// </summary>
        private void AddBestellPositionToPickliste(PicklisteForFake pickliste, AuftragForFake bestellung, AuftragPositionForFake auftragPositionForFake, WarenLagerPlatzForFake box)
        {

            var artikel = auftragPositionForFake.Artikel;
            
            var position = CreatePicklistenPosition(pickliste, artikel, auftragPositionForFake.Menge, bestellung, auftragPositionForFake.Key, box,
                auftragPositionForFake.SubsetValues);
            if (position != null)
            {
                pickliste.Positionen.Add(position);
            }
        }
    }
}
