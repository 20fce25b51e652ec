/*
 * Simulates box and putaway operations in memory by reading and changing the provider's shared
 * collections (Lagerplaetze, LieferantenBestellungen, ArtikelList, GebindeList, BoxenPlatz and
 * _defaultPickwagen) in place, with no persistence step. The box methods move stock between
 * storage places. BoxenTauschen swaps two boxes' contents, BoxenUmpacken moves one box into
 * another and clears the source, FuelleBox moves quantity from the default pick cart into a box,
 * and NachschubProduktion empties a box onto a storage place. PerformEinlagerung resolves the
 * supplier order for each incoming article, validates the MHD, adds quantity to the target place
 * and the order's delivered amount, and collects successes and errors by list index for
 * CreateActionResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Copies each article returned by FindArtikelForFakeByArtikelSpeicher into a new
        /// ArtikelWithZustand through AssignValuesFrom, keeping the source order and search mode.
        /// </summary>
        public List<ArtikelWithZustand> FindArtikelWithZustandByArtikelSpeicher(
            string artikelSpeicher,
            InfoSearchMatch searchMatch = InfoSearchMatch.Exact
        )
        {
            return FindArtikelForFakeByArtikelSpeicher(
                artikelSpeicher,
                searchMatch
            )
                .Select(a =>
                {
                    var awz = new ArtikelWithZustand();
                    awz.AssignValuesFrom(a);
                    return awz;
                })
                .ToList();
        }
        
        /// <summary>
        /// A null keyword matches every article. Name is dereferenced without a null check, so
        /// articles must have a Name, while Nummer and Barcode may be null and then count as no
        /// match.
        /// </summary>
        public bool ArtikelMatchesKeyword(Artikel a, string keyword, InfoSearchMatch searchMatch = InfoSearchMatch.Exact, bool includeGebinde = false)
        {
            if (keyword == null)
            {
                return true;
            }
            
            // Both sides are lowercased before comparing, so with Like the keyword "ABC" matches a
            // Name of "xabcx".
            var word = keyword.ToLower();
            switch (searchMatch)
            {
                case InfoSearchMatch.Exact:
                    if (a.Nummer?.ToLower() == word
                        || a.Barcode?.ToLower() == word
                        || a.Name.ToLower() == word)
                    {
                        return true;
                    }
                    break;

                case InfoSearchMatch.Like:
                    if (a.Name.ToLower().Contains(word)
                        || a.Barcode?.ToLower().Contains(word) == true
                        || a.Nummer?.ToLower().Contains(word) == true)
                    {
                        return true;
                    }
                    break;

                case InfoSearchMatch.Begins:
                    if (a.Name.ToLower().StartsWith(word)
                        || a.Barcode?.ToLower().StartsWith(word) == true
                        || a.Nummer?.ToLower().StartsWith(word) == true)
                    {
                        return true;
                    }
                    break;
            }
            
            // Reached only when no field matched above, or when searchMatch is none of the three
            // handled values. The Gebinde barcode is compared with the original keyword,
            // case-sensitively, and must belong to a Gebinde whose EinzelArtikel is this article.
            if (includeGebinde && GebindeList.Any(g => g.EinzelArtikel.Key == a.Key && g.Barcode == keyword))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Case-sensitive exact match on LoginName; returns null when no user matches.
        /// </summary>
        public BenutzerForFake GetUser(string loginName)
        {
            return Users.FirstOrDefault(u => u.LoginName.Equals(loginName));
        }
        
        /// <summary>
        /// Both ids go through GetBox; if either is unknown, nothing is changed and BoxInvalid is
        /// returned.
        /// </summary>
        public BoxenTauschenActionResult BoxenTauschen(int firstBoxId, int secondBoxId)
        {
            var firstBox = GetBox(firstBoxId);
            var secondBox = GetBox(secondBoxId);
            if (firstBox == null || secondBox == null)
            {
                return new BoxenTauschenActionResult(InputErrorCode.BoxInvalid);
            }

            // Taken before the swap, so it reports whether both boxes were empty beforehand.
            var areBoxesEmpty = firstBox.Artikel.Count == 0 && secondBox.Artikel.Count == 0;

            // swap artikel
            var temp = new WarenLagerPlatzForFake();
            // Three-step swap through a temporary place: copying firstBox into secondBox first
            // would overwrite secondBox's values before they were saved.
            temp.AssignBoxenTauschenValuesFrom(secondBox);
            secondBox.AssignBoxenTauschenValuesFrom(firstBox);
            firstBox.AssignBoxenTauschenValuesFrom(temp);

            // After the swap, FromBoxPlatz reflects firstBox, which now holds what secondBox held
            // before.
            return new BoxenTauschenActionResult(new BoxenTauschenResult
            {
                FromBoxPlatz = BoxPlatzFromLagerPlatz(firstBox),
                ToBoxPlatz = BoxPlatzFromLagerPlatz(secondBox),
                AreBoxesEmpty = areBoxesEmpty
            });
        }
        
        /// <summary>
        /// The source is looked up with GetBox, while the target must be a box of BoxenPlatz;
        /// otherwise BoxInvalid is returned and nothing changes.
        /// </summary>
        public bool BoxenUmpacken(int sourceBoxId, int targetBoxId, out InputErrorCode errorCode)
        {
            var sourceBox = GetBox(sourceBoxId);
            var targetBox = BoxenPlatz.GetBox(targetBoxId);
            if (sourceBox == null || targetBox == null)
            {
                errorCode = InputErrorCode.BoxInvalid;
                return false;
            }

            // The copy must happen before ClearBox, or the target would receive the already
            // cleared contents.
            targetBox.AssignBoxenTauschenValuesFrom(sourceBox);
            sourceBox.ClearBox();

            errorCode = InputErrorCode.None;
            
            return true;
        }

        /// <summary>
        /// With exactly one storage place that has the article as a Vorgabe, that place's name is
        /// returned.
        /// </summary>
        public Vorgabe GetVorgabeByArtikel(int artikelId)
        {
            var warenLagerPlaetze = Lagerplaetze.Where(l => l.VorgabeArtikel.Any(a => a.Key == artikelId)).ToList();
            if (warenLagerPlaetze.Count == 1)
            {
                return new Vorgabe
                {
                    ArtikelKey = artikelId,
                    LagerPlatzName = warenLagerPlaetze.First().Name
                };
            }

            // Otherwise the first area is chosen whose places are all among the matching places.
            // For example, with matches A and B, an area holding A and B qualifies, but one
            // holding A, B and C does not. LagerBereich is null when no area qualifies.
            var bereich = WarenLagerBereiche.FirstOrDefault(w => w.LagerPlaetze.All(l => warenLagerPlaetze.Any(l1 => l.Key == l1.Key)));
            return new Vorgabe
            {
                ArtikelKey = artikelId,
                LagerBereich = bereich
            };
        }
        
        /// <summary>
        /// A matching pick list position and a matching cart article (same charge, MHD and order,
        /// with positive quantity) must both exist, since neither lookup result is checked for
        /// null.
        /// </summary>
        public void FuelleBox(PicklisteForFake pickliste, BoxenFuellenArtikelInfo artikelInfo)
        {
            var position = pickliste.Positionen.FirstOrDefault(pos => pos.Bestellung.Key == artikelInfo.BestellungKey && pos.Artikel.Key == artikelInfo.Key);
            var artikel = _defaultPickwagen.Artikel.FirstOrDefault(a => a.Key == position.Artikel.Key && a.ChargeNummer == artikelInfo.Charge && a.Mhd.Equals(artikelInfo.Mhd) && a.MengeAktuell > 0 && a.BestellungKey == position.Bestellung.Key);
            // The amount actually returned by RemoveArtikel, not the requested Stueckzahl, is what
            // gets added to the box.
            var removedMenge =_defaultPickwagen.RemoveArtikel(artikel, artikelInfo.Stueckzahl, false);
            // The box entry is created with no subset values and a BestandsFaktor of one, and it
            // takes the cart article's order key.
            var ware = BoxenPlatz.GetBox(artikelInfo.BoxPlatzKey).GetOrCreateArtikel(position.Artikel, artikelInfo.Charge, artikelInfo.Mhd, null, decimal.One);
            ware.BestellungKey = artikel.BestellungKey;
            ware.MengeAktuell += removedMenge;
        }

        /// <summary>
        /// With artikelInfo, only the position whose key matches artikelInfo.PositionKey is
        /// handled, by the overload.
        /// </summary>
        public void NachschubProduktion(List<PicklistenPositionForFake> positionen, WarenLagerPlatzForFake newLagerPlatz, int boxId, NachschubProduktionArtikelInfo artikelInfo)
        {
            if (artikelInfo != null)
            {
                var position = positionen.FirstOrDefault(pos => pos.Key == artikelInfo.PositionKey);
                CheckNachschubZielplatz(newLagerPlatz, position);
                NachschubProduktion(position, newLagerPlatz, artikelInfo);
                return;
            }

            var box = GetBox(boxId);
            // Without artikelInfo, boxId is compared with each position's Bestellung.Key, so this
            // branch handles the positions whose order key equals the box id.
            foreach (var position in positionen.Where(pos => pos.Bestellung.Key == boxId))
            {
                CheckNachschubZielplatz(newLagerPlatz, position);
                // First throws if the box holds no entry for the position's article and order.
                var boxArtikel = box.Artikel.First(a =>
                    a.Key == position.Artikel.Key && a.BestellungKey == position.Bestellung.Key);
                // The box entry's whole current quantity is moved, keeping its charge, MHD, subset
                // values and BestandsFaktor on the new place, and the position is then marked
                // Abgeschlossen.
                var removedMenge = box.RemoveArtikel(boxArtikel, boxArtikel.MengeAktuell, false);
                newLagerPlatz.GetOrCreateArtikel(position.Artikel, boxArtikel.ChargeNummer, boxArtikel.Mhd, boxArtikel.SubsetValues, boxArtikel.BestandsFaktor).MengeAktuell += removedMenge;
                position.Status = PicklistenPositionStatus.Abgeschlossen;
            }

            // Resets the box's order key once its positions have been moved.
            box.BestellungKey = 0;
        }

        /// <summary>
        /// Only cart boxes that have an order key, have status BestellungZugewiesen and still hold
        /// quantity are listed. Each is paired with the BoxenPlatz box that GetBoxForBestellung
        /// returns for the same order.
        /// </summary>
        public List<BoxPlatzUmlagern> GetBoxUmpackenListe(KommissionierwagenForFake kommissionierwagen)
        {
            var boxen = new List<BoxPlatzUmlagern>();
            foreach (var kommissionierwagenBox in kommissionierwagen.Boxen.Where(b =>
                b.BestellungKey > 0 && b.BoxPlatzStatus == BoxPlatzStatus.BestellungZugewiesen &&
                b.MengeAktuell() > 0))
            {
                var zielBox = BoxenPlatz.GetBoxForBestellung(kommissionierwagenBox.BestellungKey);
                var toAdd = new BoxPlatzUmlagern
                {
                    QuellBox = BoxPlatzFromLagerPlatz(kommissionierwagenBox),
                    ZielBox = BoxPlatzFromLagerPlatz(zielBox),
                    ZielBoxPlatz = BoxenPlatz.Key
                };
                boxen.Add(toAdd);
            }

            return boxen;
        }

        public SammelBuchungActionResult PerformEinlagerung(EinlagerungForFake einlagerung, bool ignoreWarnings = true, string benutzer = null)
        {
            var lagerplatzZiel = Lagerplaetze.First(l => l.Key.Equals(einlagerung.WarenLagerPlatzKey));
            // A target place named "20" is rejected with LagerplatzNotFound before anything is
            // booked.
            if (lagerplatzZiel.Name == "20")
            {
                return new SammelBuchungActionResult(InputErrorCode.LagerplatzNotFound);
            }
            
            var einlagernSuccessfull = new List<EinlagerungSuccesfull>();
            var errors = new List<ArtikelErrorActionResult>();
            var artikelInfos = einlagerung.Artikel;

            LieferAvisPaketForFake lieferAvisPaket = null;
            // When a LieferAvisPaket is given, the package is searched in the supplier's orders
            // when no order key is set, or else in the given order. Its articles replace
            // einlagerung.Artikel, carrying only Key and Menge as Stueckzahl, with no charge or
            // MHD.
            if (einlagerung.LieferAvisPaket != null)
            {
                lieferAvisPaket = (from bestellung in
                        (einlagerung.LieferantenBestellungKey == 0
                            ? LieferantenBestellungen.Where(b => b.LieferantenKey == einlagerung.LieferantKey)
                            : LieferantenBestellungen.Where(b => b.Key == einlagerung.LieferantenBestellungKey))
                    from avis in bestellung.Avise
                    from lieferAvis in avis.Pakete
                    where lieferAvis.Key == einlagerung.LieferAvisPaket.Key
                    select lieferAvis)
                    .First();
                artikelInfos = lieferAvisPaket.Artikel.Select(a => new WarenBuchungArtikelInfoEinlagerung
                {
                    Key = a.Key,
                    Stueckzahl = a.Menge
                }).ToList();
            }
            
            for (int i = 0; i < artikelInfos.Count; i++)
            {
                var artikelInfo = artikelInfos[i];
                LieferantenBestellungForFake bestellung = null;
                // Without an order key, the oldest order by Erstellt is picked from those of this
                // supplier that still have this article undelivered (MengeGeliefert below Menge).
                if (einlagerung.LieferantenBestellungKey == 0)
                {
                    bestellung = LieferantenBestellungen
                        .Where(b => b.LieferantenKey.Equals(einlagerung.LieferantKey) && b.Artikel.Any(a =>
                            a.MengeGeliefert < a.Menge &&
                            a.Key.Equals(artikelInfo.Key)))
                        .OrderBy(b => b.Erstellt)
                        .First();
                    // The chosen key is written back, so later items take the else branch and are
                    // booked on the same order. For example, if item 0 picks order 7, item 1 also
                    // uses order 7, and First throws if that order lacks item 1's article.
                    einlagerung.LieferantenBestellungKey = bestellung.Key;
                }
                else
                {
                    bestellung = LieferantenBestellungen
                        .First(b => b.Key.Equals(einlagerung.LieferantenBestellungKey));
                    einlagerung.LieferantKey = bestellung.LieferantenKey;
                }
                
                var artikel = ArtikelList.First(a => a.Key.Equals(artikelInfo.Key));
                // Supplied serial numbers replace the article's Seriennummern list.
                if (artikelInfo.Seriennummern != null && artikelInfo.Seriennummern.Count > 0)
                {
                    artikel.Seriennummern = artikelInfo.Seriennummern.Select(s => s.Nummer).ToList();
                }

                // Only a date strictly before today fails; an MHD equal to today is accepted. A
                // failing item is recorded by its list index and skipped without booking.
                if (artikel.IsMhdArtikel && artikelInfo.Mhd < CurrentDateProvider.Today.Date)
                {
                    var ae = new ArtikelError
                    {
                        ListIndex = i,
                        Key = artikelInfo.Key,
                        ErrorText = "MHD überschritten",
                        ErrorRessource = "MHD_exceeded"
                    };
                    errors.Add(new ArtikelErrorActionResult(ae, InputErrorCode.MhdExceeded));
                    continue;
                }
                // A true result means an error has already been added for this index, so the item
                // is skipped.
                if (SetMhdChargeHomogeneousError(ignoreWarnings, benutzer, lagerplatzZiel, artikelInfo, i, errors, 0))
                {
                    continue;
                }
                
                var ware = GetOrCreateArtikelAufWarenLagerPlatz(lagerplatzZiel, artikel, artikelInfo.Charge, artikelInfo.Mhd, artikelInfo.SubsetValues, artikelInfo.SubsetNumber);

                // The converted quantity is added both to the stock on the target place and to the
                // order's MengeGeliefert.
                var menge = GetMengeFromStueckzahl(artikel, artikelInfo.Stueckzahl, artikelInfo.SubsetValues);
                ware.MengeAktuell += menge;
                var lieferAntBestellArtikel =
                    bestellung.Artikel.First(a => a.Key.Equals(artikelInfo.Key));
                lieferAntBestellArtikel.MengeGeliefert += menge;

                // For Teilmengen articles, Stueckzahl is derived back as menge divided by the
                // ware's BestandsFaktor; for other articles it is 0.
                einlagernSuccessfull.Add(new EinlagerungSuccesfull
                {
                    ListIndex = i,
                    ArtikelKey = lieferAntBestellArtikel.Key,
                    ArtikelNummer = lieferAntBestellArtikel.Nummer,
                    Menge = menge,
                    Stueckzahl = artikel.IsTeilmengenArtikel ? menge / ware.BestandsFaktor : 0
                });
            }
            
            // The Einlagerung is stored even when every item failed, including any order or
            // supplier key set during the loop.
            Einlagerungen.Add(einlagerung);
            return CreateActionResult(lagerplatzZiel, einlagernSuccessfull, errors, lieferAvisPaket);
        }
    }
}
