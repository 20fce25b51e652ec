/*
 * Serves in-memory warehouse data for the mobile app: article details, condition changes of stock,
 * return positions, a replenishment list, storage place queries, supplier orders and user rights.
 * All methods read and change the shared lists of this partial class (ArtikelList, ZustandList,
 * RetoureList, ReturnReasonList, Lagerplaetze, Auftraege, LieferantenBestellungen). A condition
 * change runs in a set order: GetOrCreateArtikel finds or adds the target article variant, old
 * serial numbers are removed from the source article, then a minus booking and a plus booking are
 * made on the same storage place. Rights are chosen only from the user name string, in nested
 * tiers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Returns an empty list for a null article; otherwise seven entries in fixed order, each
        /// with a field key, a display label and a string value, where the four flags are shown as
        /// "Ja" or "Nein".
        /// </summary>
        public List<ArtikelDetail> GetArtikelDetails(Artikel artikel)
        {
            List<ArtikelDetail> details = new List<ArtikelDetail>();
            if (artikel != null)
            {
                details.Add(new ArtikelDetail("cArtNr", "Artikelnummer", artikel.Nummer));
                details.Add(new ArtikelDetail("cName", "Artikelname", artikel.Name));
                details.Add(new ArtikelDetail("cBarcode", "EAN", artikel.Barcode));
                details.Add(new ArtikelDetail("nCharge", "Chargenpflichtig", artikel.IsChargeArtikel ? "Ja" : "Nein"));
                details.Add(new ArtikelDetail("nMHD", "MHD-Pflicht", artikel.IsMhdArtikel ? "Ja" : "Nein"));
                details.Add(new ArtikelDetail("nSeriennummernVerfolgung", "Seriennummerverfolgung", artikel.IsSeriennummerverfolgung ? "Ja" : "Nein"));
                details.Add(new ArtikelDetail("cTeilbar", "Teilbar", artikel.IsTeilbar ? "Ja" : "Nein"));
            }
            return details;
        }

        /// <summary>
        /// artikelZustand is a condition key, not an object. Both lookups use First, so an unknown
        /// article key or condition key throws InvalidOperationException before any stock changes.
        /// </summary>
        public WarenBuchungSuccessfull SetArtikelzustand(int lagerPlatzKey, int artikelZustand, WarenBuchungArtikelZustand warenBuchung)
        {
            ArtikelForFake artikel = ArtikelList.First(a => a.Key == warenBuchung.ArtikelInfo.Key);
            Zustand zustand = ZustandList.First(z => z.Key == artikelZustand);

            // The target variant is resolved before serial numbers leave the source, and it
            // receives the new Nummer values of the entered serial numbers.
            ArtikelForFake targetArtikel = GetOrCreateArtikel(warenBuchung.ArtikelInfo.Key, zustand, warenBuchung.ArtikelInfo.Seriennummern);
            foreach (EnteredSeriennummer seriennummer in warenBuchung.ArtikelInfo.Seriennummern)
            {
                // Each entered serial number's OldNummer is removed from the source article; if it
                // is not in the list, FirstOrDefault gives null and Remove just returns false.
                if (artikel.Seriennummern != null && artikel.Seriennummern.Count > 0)
                {
                    string seriennummerToRemove = artikel.Seriennummern.FirstOrDefault(s => s == seriennummer.OldNummer);
                    artikel.Seriennummern.Remove(seriennummerToRemove);
                }
            }

            // The minus booking on the source comes first, then the same quantity, charge and MHD
            // are booked onto the target article on the same storage place, and the plus booking's
            // result is returned.
            PerformMinusbuchung(lagerPlatzKey, warenBuchung);
            return PerformPlusbuchung(lagerPlatzKey, targetArtikel, warenBuchung.ArtikelInfo.Stueckzahl, warenBuchung.ArtikelInfo.Charge, warenBuchung.ArtikelInfo.Mhd, null);
        }

        /// <summary>
        /// Finds the article with the same barcode as artikelId and the wanted condition key, or
        /// creates it. Example: article "A100" and a condition named "B-Ware" with no matching
        /// variant gives a copy with Nummer "A100 - B-Ware", that condition, and the given serial
        /// numbers.
        /// </summary>
        public ArtikelForFake GetOrCreateArtikel(int artikelId, Zustand artikelZustand, ObservableCollection<EnteredSeriennummer> seriennummern = null)
        {
            ArtikelForFake artikel = ArtikelList.First(a => a.Key == artikelId);

            //Mapping der Artikel je nach Zustand wäre hier auch machbar, aber wir haben durchaus auch echte Seriennummernartikel im Moment
            ArtikelForFake targetArtikel = ArtikelList.FirstOrDefault(a => a.Barcode == artikel.Barcode && a.ZustandId.Key == artikelZustand.Key);

            // A new variant is copied from the source with AssignValuesFrom, so only Nummer,
            // ZustandId and Seriennummern differ, and it is registered through AddArtikel.
            if (targetArtikel == null)
            {
                targetArtikel = new ArtikelForFake();
                targetArtikel.AssignValuesFrom(artikel);
                targetArtikel.Nummer = targetArtikel.Nummer + (" - " + artikelZustand.Name);
                targetArtikel.ZustandId = artikelZustand;
                targetArtikel.Seriennummern = seriennummern != null ? seriennummern.Select(s => s.Nummer).ToList() : null;
                AddArtikel(targetArtikel);
            }
            else if(seriennummern != null)
            {
                // An existing variant keeps its serial numbers and gets the new ones appended,
                // with no check for duplicates.
                if(targetArtikel.Seriennummern == null)
                    targetArtikel.Seriennummern = new List<string>();

                targetArtikel.Seriennummern.AddRange(seriennummern.Select(s => s.Nummer));
            }

            return targetArtikel;
        }

        /// <summary>
        /// Matches the return by RetoureId and its position by article key, then chooses between
        /// adding a position, splitting, merging or overwriting. Condition and reason are looked up
        /// with First, so unknown keys throw.
        /// </summary>
        public RetourePosForFake CreateOrUpdateRetoure(int auftragId, WarenBuchungRetoure retoure)
        {
            RetoureForFake currentRetoure = RetoureList.FirstOrDefault(r => r.Key == retoure.RetoureId);
            // When no return matches, currentRetoure is null and the null-conditional makes the
            // position null, which leads to the create path at the end.
            RetourePosForFake currentRetourPos = currentRetoure?.Positionen.FirstOrDefault(p => p.ArtikelId == retoure.ArtikelInfo.Key);
            Zustand zustand = ZustandList.First(z => z.Key == retoure.ArtikelZustandId);
            ReturnReason grund = ReturnReasonList.First(r => r.Key == retoure.GrundId);

            if (currentRetourPos != null) //update
            {
                if (currentRetourPos.Zustand != null) //Retourenabbuchung darf nicht editiert werden
                {
                    // A new position for the full entered quantity is added to the same return;
                    // the existing position is left as it is.
                    return CreateRetourePosition(auftragId, retoure.ArtikelInfo.Key, retoure.ArtikelInfo.Stueckzahl, grund, zustand, retoure.GrundKommentar, retoure.ZustandKommentar, currentRetoure.Key);
                }

                // Split example: existing Menge 5, entered 2 gives the old position 3 (keeping its
                // old reason and condition) and a new position of 2 with the entered reason and
                // condition.
                if (currentRetourPos.Menge > retoure.ArtikelInfo.Stueckzahl) //update und gleichzeitig split pos in 2
                {
                    currentRetourPos.Menge -= retoure.ArtikelInfo.Stueckzahl;

                    return CreateRetourePosition(auftragId, retoure.ArtikelInfo.Key, retoure.ArtikelInfo.Stueckzahl, grund, zustand, retoure.GrundKommentar, retoure.ZustandKommentar, currentRetoure.Key);
                }

                // Merge example: existing Menge 5, entered 8 sets the position to 8 and replaces
                // reason, condition and both comments.
                if (currentRetourPos.Menge < retoure.ArtikelInfo.Stueckzahl) // update UND gleichzeitig merge
                {
                    currentRetourPos.Grund = grund;
                    currentRetourPos.Zustand = zustand;
                    currentRetourPos.GrundKommentar = retoure.GrundKommentar;
                    currentRetourPos.ZustandKommentar = retoure.ZustandKommentar;
                    currentRetourPos.Menge = retoure.ArtikelInfo.Stueckzahl;

                    return currentRetourPos;
                }

                //menge ist gleich, grund, zustand und kommentare könnten aber anders sein
                currentRetourPos.Grund = grund;
                // Equal quantities keep Menge and only overwrite the four descriptive fields.
                currentRetourPos.Zustand = zustand;
                currentRetourPos.GrundKommentar = retoure.GrundKommentar;
                currentRetourPos.ZustandKommentar = retoure.ZustandKommentar;

                return currentRetourPos;
            }

            // With no matching position a new one is created; -1 is passed as the return key when
            // no return matched RetoureId.
            return CreateRetourePosition(auftragId, retoure.ArtikelInfo.Key, retoure.ArtikelInfo.Stueckzahl, grund, zustand, retoure.GrundKommentar, retoure.ZustandKommentar, currentRetoure?.Key ?? -1);
        }

        /// <summary>
        /// Builds replenishment entries for the positions of the order with number "AU201003253".
        /// For each position it picks the first storage place whose name starts with "A", whose key
        /// is at least startplatz and which holds the article with MengeAktuell at least the
        /// position quantity.
        /// </summary>
        public List<ArtikelAufNachschubliste> GetArtikelAufNachschubliste(int startplatz)
        {
            var result = new List<ArtikelAufNachschubliste>();

            foreach(AuftragPositionForFake pos in Auftraege.First(b => b.AuftragsNr == "AU201003253").Positionen)
            {
                ArtikelForFake artikel = pos.Artikel;
                var article = Lagerplaetze.FirstOrDefault(l => l.Name.StartsWith("A") && l.Key >= startplatz && l.Artikel.Any(a => a.Key == artikel.Key && a.MengeAktuell >= pos.Menge));

                // Quantity of the article already on places of type Umlagerungsplatz; it is
                // subtracted from the needed quantity below.
                decimal mengeAufUmlagerungsplaetze = Lagerplaetze.Where(l => l.Typ == LagerPlatzTyp.Umlagerungsplatz)
                    .SelectMany(l => l.Artikel.Where(a => a.Key == artikel.Key)).Sum(a => a.MengeAktuell);

                // Positions with no qualifying storage place produce no entry.
                if (article != null)
                {
                    var onFocusedLagerplatz = article.Artikel.Where(a => a.Key == artikel.Key).ToList();
                    // MengeAufLagerplatz comes from the first entry of the article on that place,
                    // not from a sum over its entries.
                    var articleSum = onFocusedLagerplatz.First();

                    // Entries are grouped by MHD and charge information and only the first group
                    // becomes the list entry.
                    var artikelNachschubliste = ArtikelAufPlatzMitMhdChargen.GroupArtikelMitMhdChargeInfos<ArtikelAufNachschubliste, ArtikelAufWarenLagerPlatzItemForFake>(onFocusedLagerplatz).First();
                    artikelNachschubliste.Menge = pos.Menge - mengeAufUmlagerungsplaetze;
                    artikelNachschubliste.MengeAufLagerplatz = articleSum.MengeAktuell;
                    artikelNachschubliste.WarenlagerPlatzName = article.Name;
                    artikelNachschubliste.WarenLagerPlatzKey = article.Key;
                    
                    // Example: position quantity 10 with 4 on transfer places gives Menge 6 and is
                    // kept; with 10 or more on transfer places the entry is dropped.
                    if (artikelNachschubliste.Menge > 0)
                        result.Add(artikelNachschubliste);
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps places whose type is any of the given types, so calling with no types returns an
        /// empty list. Each result is a new object copied from the place, with MengeGesamt set from
        /// its MengeAktuell().
        /// </summary>
        public List<WarenLagerPlatzWithMenge> GetLagerplaetzeByTyp(params LagerPlatzTyp[] types)
        {
            return Lagerplaetze
                .Where(l => types.Contains(l.Typ))
                .Select(l => {
                    var result = new WarenLagerPlatzWithMenge();
                    result.AssignValuesFrom(l);
                    result.MengeGesamt = l.MengeAktuell();
                    return result;
        })
                .ToList();
        }

        public List<WarenLagerPlatzForFake> GetNormalLagerplaetze()
        {
            // Standard, shelf and pallet places only; transfer places and other types are left
            // out.
            return Lagerplaetze.Where(l => l.Typ == LagerPlatzTyp.Standard || l.Typ == LagerPlatzTyp.Regalplatz || l.Typ == LagerPlatzTyp.Palettenplatz).ToList();
        }

        public void AddLieferantenBestellung(LieferantenBestellungForFake bestellung)
        {
            // The counter is incremented before it is used, so each new order gets the previous
            // highest key plus one, and its status is always reset to InBearbeitung.
            _latestLieferantenBestellungId++;
            bestellung.Key = _latestLieferantenBestellungId;
            bestellung.Status = LieferantenBestellungStatus.InBearbeitung;
            LieferantenBestellungen.Add(bestellung);
        }

        /// <summary>
        /// Rights depend only on the exact, case-sensitive user name. "ohneRechte" gets an empty
        /// list, "basisRechte" gets the 16 base rights, and every other name also gets 14 extended
        /// rights plus the conditional ones below. The method is virtual, so subclasses may replace
        /// this mapping.
        /// </summary>
        public virtual List<Berechtigung> GetBenutzerRechte(string currentUserName)
        {
            List<Berechtigung> rechte = new List<Berechtigung>();
            if (!currentUserName.Equals("ohneRechte"))
            {
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.InfoDialog));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.Minusbuchung));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.Plusbuchung));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.Umlagerung));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SammelUmlagerung));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.Nachschub));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.Einlagerung));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.Wareneingang));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.FreierWareneingang));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.Sammelkommissionierung));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.Inventur));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.BoxenFuellen));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.RollendeKommissionierung));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.Artikelzustand));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.Retoure));
                rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.NachschubProduktion));

                if (!currentUserName.Equals("basisRechte"))
                {
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.EinlagerungKomplettenPlatz));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.InventurOhneReihenfolge));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SammelkommissionierungFehlbestandAusbuchen));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SammelkommissionierungMengeNichtReservieren));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SammelkommissionierungPicklisteAnlegen));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SammelUmlagerungKomplettenPlatz));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SammelUmlagerungKomplettenWagen));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.RollendeKommissionierungFehlbestandAusbuchen));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.RollendeKommissionierungMengeNichtReservieren));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.InventurAnlegen));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.RetoureBearbeiten));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.RetoureStatusSetzen));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.RetoureLoeschen));
                    rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.MengeneingabeEnabled));

                    // Each of these three checks removes just one right for one special name;
                    // every other name gets all three.
                    if(!currentUserName.Equals("nurDirektUmlagern"))
                        rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SammelUmlagerungLagerStrecke));

                    if(!currentUserName.Equals("nurStreckenlager"))
                        rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SammelUmlagerungLagerDirekt));

                    if(!currentUserName.Equals("keineWorkflows"))
                        rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.ManuelleWorkflows));

                    // Only one of these branches can apply, so the extra rights for
                    // "pickenOhneScan", "laufendeInventur" and "admin" never combine.
                    if (currentUserName.Equals("pickenOhneScan"))
                    {
                        rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SelectPlatzByTouch));
                    }
                    else if (currentUserName.Equals("laufendeInventur"))
                    {
                        rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SkipPermanentInventur));
                        rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.PermanentInventur));
                    }
                    else if (currentUserName.Equals("admin"))
                    {
                        // The admin name gets six further rights here, plus one more that depends
                        // on the server version.
                        rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SelectPlatzByTouch));
                        rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.InfoBoxTauschen));
                        rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.InventurBuchen));
                        rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SammelkommissionierungPicklisteLoeschen));
                        rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.RollendeKommissionierungPicklisteLoeschen));
                        rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.SammelkommissionierungArtikelnummerUebernehmen));
                        // This right is added only when the server reports at least
                        // RoKoArtikelnummerUebernehmen.
                        if (this.ServerVersionStatus >= ServerVersionStatus.RoKoArtikelnummerUebernehmen)
                        {
                            rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.RollendeKommissionierungArtikelnummerUebernehmen));
                        }
                    }
                }
            }
            // Rights are returned in the order they were added, without duplicates, since each
            // right is added at most once per path.
            return rechte;
        }
    }
}
