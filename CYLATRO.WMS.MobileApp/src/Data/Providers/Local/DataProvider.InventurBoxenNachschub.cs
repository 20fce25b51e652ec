/*
 * Builds inventory count comparisons, box-filling data and production replenishment lists from the
 * provider's in-memory collections: locations, the default pick cart, boxes, workbenches and
 * storage areas. It also searches articles by keyword or container barcode. Cart and location
 * contents are copied into local lists before matched entries are removed, so each entry is used
 * only once per call. The target lookup for production replenishment is virtual, so its per-order
 * mapping can be replaced.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Data;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Data.Providers;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Data.Providers.Local;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Returns one row per counted log entry, comparing the counted quantity (MengeAktuell)
        /// with the expected quantity (MengeSoll). It also returns one row per expected stock item
        /// that was not counted. The Packtisch branch works per article of the inventory, and the
        /// other branch works per log entry of the given location.
        /// </summary>
        public List<ArtikelInventur> GetGezaehlteArtikelAufPlatz(InventurForFake inventur, WarenLagerPlatzForFake warenLagerPlatz)
        {
            // The as-cast gives null for any inventory that is not an InventurPacktischForFake,
            // and those inventories take the location-based branch.
            var inventurPacktisch = inventur as InventurPacktischForFake;

            if (inventurPacktisch != null)
            {
                var gezaehlteArtikel = new List<ArtikelInventur>();

                foreach (var artikel in inventurPacktisch.Artikel)
                {
                    // In this branch the passed location is replaced by the first entry of
                    // Lagerplaetze for every article, and expected stock is read from there.
                    warenLagerPlatz = Lagerplaetze.First();
                    // The new list is a separate copy of this article's expected items, so
                    // removing matched items below leaves the location's own Artikel collection
                    // untouched.
                    var artikelAufPlatz = new List<ArtikelAufWarenLagerPlatzItemForFake>(warenLagerPlatz.Artikel.Where(a => a.Key == artikel.Key));
                    // Log entries are filtered by article key only, not by location, and ToList
                    // fixes the count checked after the loops.
                    var artikelImLog = inventur.Log.Where(l => l.Key == artikel.Key).ToList();
                    foreach (var itemImLog in artikelImLog)
                    {
                        var gezaehlt = new ArtikelInventur();
                        gezaehlt.AssignValuesFrom(artikel);

                        gezaehlt.ChargeNummer = itemImLog.ChargeNummer;
                        gezaehlt.Mhd = itemImLog.Mhd;
                        gezaehlt.InvGezaehlt = true;
                        gezaehlt.MengeAktuell = itemImLog.MengeAktuell;

                        // Looks up the expected item on the location using the log item's charge
                        // and Mhd.
                        var soll = warenLagerPlatz.GetArtikel(itemImLog, itemImLog.ChargeNummer, itemImLog.Mhd);
                        if (soll != null)
                        {
                            gezaehlt.MengeSoll = soll.MengeAktuell;
                            // Removing the matched item keeps it out of the uncounted rows added
                            // afterwards.
                            artikelAufPlatz.Remove(soll);
                        }
                        else
                        {
                            // A count with no matching stock is a surplus. For example, 5 counted
                            // and nothing expected gives MengeAktuell 5 and MengeSoll 0.
                            gezaehlt.MengeSoll = 0;
                        }

                        gezaehlteArtikel.Add(gezaehlt);
                    }

                    // Whatever is left was expected but never counted. These rows are marked
                    // InvGezaehlt false and take their expected quantity from the stock item.
                    foreach (var fehlenderArtikelAufPlatz in artikelAufPlatz)
                    {
                        var gezaehlt = new ArtikelInventur();
                        gezaehlt.AssignValuesFrom(fehlenderArtikelAufPlatz);

                        gezaehlt.ChargeNummer = fehlenderArtikelAufPlatz.ChargeNummer;
                        gezaehlt.Mhd = fehlenderArtikelAufPlatz.Mhd;
                        gezaehlt.InvGezaehlt = false;
                        gezaehlt.MengeSoll = fehlenderArtikelAufPlatz.MengeAktuell;

                        gezaehlteArtikel.Add(gezaehlt);
                    }

                    // An article with neither log entries nor stock still gets a row with both
                    // quantities 0, so every article of the packing table appears in the result.
                    if (artikelImLog.Count == 0 && artikelAufPlatz.Count == 0)
                    {
                        var gezaehlt = new ArtikelInventur();
                        gezaehlt.AssignValuesFrom(artikel);
                        gezaehlt.MengeAktuell = 0;
                        gezaehlt.MengeSoll = 0;
                        gezaehlteArtikel.Add(gezaehlt);
                    }
                }
                return gezaehlteArtikel;
            }
            else
            {
                var gezaehlteArtikel = new List<ArtikelInventur>();
                {
                    // Copies all items on the given location, whatever their article, so matched
                    // items can be removed without changing the location.
                    var artikelAufPlatz = new List<ArtikelAufWarenLagerPlatzItemForFake>(warenLagerPlatz.Artikel);
                    // Here only log entries for this location are taken. Uncounted expected stock
                    // is added with InvGezaehlt false, and an unmatched count keeps the default
                    // MengeSoll.
                    var artikelImLog = inventur.Log.Where(a => a.WarenLagerPlatz.Key == warenLagerPlatz.Key).ToList();
                    foreach (var itemImLog in artikelImLog)
                    {
                        var gezaehlt = new ArtikelInventur();
                        // Values are copied from the log item here, whereas the Packtisch branch
                        // copies them from the inventory article.
                        gezaehlt.AssignValuesFrom(itemImLog);
                        gezaehlt.ChargeNummer = itemImLog.ChargeNummer;
                        gezaehlt.Mhd = itemImLog.Mhd;
                        gezaehlt.MengeAktuell = itemImLog.MengeAktuell;
                        gezaehlt.InvGezaehlt = true;

                        // Each count is matched against the location's stock by charge and Mhd.
                        var soll = warenLagerPlatz.GetArtikel(itemImLog, itemImLog.ChargeNummer, itemImLog.Mhd);
                        if (soll != null)
                        {
                            gezaehlt.MengeSoll = soll.MengeAktuell;
                            // A matched stock item is removed so that it does not reappear as an
                            // uncounted row.
                            artikelAufPlatz.Remove(soll);
                        }

                        gezaehlteArtikel.Add(gezaehlt);
                    }

                    // The remaining stock items on the location are expected quantities that no
                    // log entry covered.
                    foreach (var fehlenderArtikelAufPlatz in artikelAufPlatz)
                    {
                        var gezaehlt = new ArtikelInventur();
                        gezaehlt.AssignValuesFrom(fehlenderArtikelAufPlatz);

                        gezaehlt.ChargeNummer = fehlenderArtikelAufPlatz.ChargeNummer;
                        gezaehlt.Mhd = fehlenderArtikelAufPlatz.Mhd;
                        gezaehlt.InvGezaehlt = false;
                        gezaehlt.MengeSoll = fehlenderArtikelAufPlatz.MengeAktuell;

                        gezaehlteArtikel.Add(gezaehlt);
                    }
                    return gezaehlteArtikel;
                }
            }
        }

        /// <summary>
        /// For each pick list position that has goods on the default pick cart, produces a fill
        /// instruction: target box, order, cart quantity and the quantity already in the box.
        /// </summary>
        public BoxenFuellenDaten GetBoxenFuellenDaten(PicklisteForFake pickliste, string benutzer = null)
        {
            // Existing by-light entries for this pick list's boxes are deleted first. When the
            // user cannot be resolved, the key passed is 0.
            WmsByLightList.DeleteForPicklisteBoxen(GetUser(benutzer)?.Key ?? 0, pickliste);

            var result = new BoxenFuellenDaten
            {
                PicklisteKey = pickliste.Key,
                Positionen = new List<BoxenFuellenPosition>(),
            };

            // ToList makes a local copy of the cart's items, so removing matched items below does
            // not change the cart itself.
            var alleArtikelAufPickwagen = _defaultPickwagen.Artikel.ToList();

            foreach (var position in pickliste.Positionen)
            {
                var box = position.BoxPlatz;
                // A position with no box, or a box with key 0, falls back to the box assigned to
                // the position's order.
                if (box == null || box.Key == 0)
                {
                    var auftragsBox = BoxenPlatz.GetBoxForBestellung(position.Bestellung.Key);
                    box = new BoxPlatz { Key = auftragsBox.Key, BoxPlatzId = auftragsBox.Name };
                }

                // Cart items are matched by article and order. The matched item is removed at the
                // end of the loop, so repeated positions take successive items. A position with no
                // item left, e.g. one not picked yet, has nothing to fill and is left out.
                var artikelAufPickwagen = alleArtikelAufPickwagen.FirstOrDefault(a => a.Key == position.Artikel.Key && a.BestellungKey == position.Bestellung.Key);
                if (artikelAufPickwagen == null)
                {
                    continue;
                }
                // Looks in the target box for an item with the same article, charge, Mhd and order
                // as the cart item, to report how much is already there.
                var artikelInBox = BoxenPlatz.GetBox(box.Key).Artikel.FirstOrDefault(a => a.Key == position.Artikel.Key
                                                                    && a.ChargeNummer == artikelAufPickwagen.ChargeNummer 
                                                                    && a.Mhd.Equals(artikelAufPickwagen.Mhd) 
                                                                    && a.BestellungKey == position.Bestellung.Key);

                var boxenPosition = new BoxenFuellenPosition
                {
                    Artikel = position.Artikel,
                    ArtikelSpeicherList = ArtikelSpeicherListFromArtikel(position.Artikel),
                    BoxPlatz = new PickBox
                    {
                        Key = box.Key,
                        BoxPlatzId = box.BoxPlatzId,
                        AuftragKey = position.Bestellung.Key,
                        AuftragNr = position.Bestellung.AuftragsNr,
                        AuftragMenge = artikelAufPickwagen.MengeAktuell,
                    },
                    MengeInBox = artikelInBox?.MengeAktuell ?? 0,
                    Charge = artikelAufPickwagen.ChargeNummer,
                    Mhd = artikelAufPickwagen.Mhd,
                };
                result.Positionen.Add(boxenPosition);

                alleArtikelAufPickwagen.Remove(artikelAufPickwagen);
            }

            return result;
        }

        /// <summary>
        /// Builds replenishment rows for positions that have no box or whose box key equals boxId.
        /// Each row carries the target area, workbench and location, and splits the pick count
        /// between the cart and the target.
        /// </summary>
        public List<NachschubProduktionArtikel> GetNachschubProduktionDaten(List<PicklistenPositionForFake> positionen, int boxId)
        {
            var result = new List<NachschubProduktionArtikel>();

            var alleArtikelAufPickwagen = _defaultPickwagen.Artikel.ToList();

            foreach (var position in positionen)
            {
                if (position.BoxPlatz == null || position.BoxPlatz.Key == boxId)
                {
                    // Any of the three names may be null. The matching FirstOrDefault lookup then
                    // gives null, and that level ends up with key 0 in Zielbereich.
                    var (bereichName, workbenchName, lagerplatzName) = GetNachschubProduktionZielplatz(position);
                    var produktionsBereich = WarenLagerBereiche.FirstOrDefault(b => b.Kuerzel == bereichName);
                    var produktionsWorkbench = Workbenches.FirstOrDefault(b => b.Name == workbenchName);
                    var produktionLagerplatz = Lagerplaetze.FirstOrDefault(b => b.Name == lagerplatzName);

                    ArtikelAufWarenLagerPlatzItemForFake artikelAufPickwagen = null;
                    decimal anzahlAufPickwagen = default;
                    // The position status decides where the stock item is read from. Only a
                    // completed position sets a quantity already at the target.
                    if (position.Status == PicklistenPositionStatus.Angelegt)
                    {
                        // For a newly created position, the source is the first item on the
                        // position's storage location with the same article, a BestandsFaktor at
                        // least the position's BestandFactor, and a positive quantity. First
                        // throws when there is none.
                        artikelAufPickwagen = Lagerplaetze.First(p => p.Key == position.WarenLagerPlatzKey).Artikel
                            .First(a => a.Key == position.Artikel.Key && a.BestandsFaktor >= position.BestandFactor && a.MengeAktuell > 0);
                    }
                    else if (position.Status == PicklistenPositionStatus.Gepickt)
                    {
                        artikelAufPickwagen = alleArtikelAufPickwagen.First(a => a.Key == position.Artikel.Key && a.BestellungKey == position.Bestellung.Key);
                        // The cart item is removed from the local copy, so a second position for
                        // the same article and order takes the next cart item.
                        alleArtikelAufPickwagen.Remove(artikelAufPickwagen);
                    }
                    else if (position.Status == PicklistenPositionStatus.InBox)
                    {
                        artikelAufPickwagen = GetBox(position.BoxPlatz.Key).Artikel.First(a => a.Key == position.Artikel.Key);
                    }
                    else if (position.Status == PicklistenPositionStatus.Abgeschlossen)
                    {
                        // The target location's articles are used first. If there is no target
                        // location, all articles on the workbench's locations are used, and
                        // failing that, all articles on the area's locations.
                        var allArtikelLagerplaetzeImProduktionsbereich = produktionLagerplatz?.Artikel
                                                    ?? produktionsWorkbench?.LagerPlaetze.SelectMany(w => w.Artikel).ToList()
                                                    ?? produktionsBereich?.LagerPlaetze.SelectMany(w => w.Artikel).ToList();
                        artikelAufPickwagen = allArtikelLagerplaetzeImProduktionsbereich
                            .First(a => a.Key == position.Artikel.Key && a.BestandsFaktor == position.BestandFactor);
                        // Only a completed position sets the count at the target. It is derived
                        // from the item's piece count and quantity.
                        anzahlAufPickwagen = MengenUtils.GetAnzahl(artikelAufPickwagen.StueckzahlAktuell, artikelAufPickwagen.MengeAktuell);
                    }

                    var produktionsArtikel = new NachschubProduktionArtikel();
                    produktionsArtikel.AssignValuesFrom(position.Artikel);
                    produktionsArtikel.PositionKey = position.Key;
                    // For example, PickAnzahl 10 on a completed position with 10 at the target
                    // gives AnzahlPickwagen 0 and AnzahlZielplatz 10. Every other status keeps
                    // AnzahlZielplatz 0, so AnzahlPickwagen equals PickAnzahl.
                    produktionsArtikel.AnzahlPickwagen = position.PickAnzahl - anzahlAufPickwagen;
                    produktionsArtikel.AnzahlZielplatz = anzahlAufPickwagen;

                    produktionsArtikel.Zielbereich = new NachschubZielbereich
                    {
                        ZielLagerBereichKey = produktionsBereich?.Key ?? 0,
                        ZielLagerBereichName = produktionsBereich?.Kuerzel,
                        ZielArbeitsPlatzKey = produktionsWorkbench?.Key ?? 0,
                        ZielArbeitsPlatzName = produktionsWorkbench?.Name,
                        ZielLagerPlatzKey = produktionLagerplatz?.Key ?? 0,
                        ZielLagerPlatzName = produktionLagerplatz?.Name
                    };

                    // Location, Mhd, charge and subset values are filled only when a stock item
                    // was found.
                    if (artikelAufPickwagen != null)
                    {
                        produktionsArtikel.WarenLagerPlatzKey = artikelAufPickwagen.WarenLagerPlatz.Key;
                        produktionsArtikel.Mhd = artikelAufPickwagen.Mhd;
                        produktionsArtikel.ChargeNummer = artikelAufPickwagen.ChargeNummer;
                        produktionsArtikel.SubsetNumber = artikelAufPickwagen.SubsetNumber;
                        produktionsArtikel.SubsetDimension = artikelAufPickwagen.Dimensionen;
                    }
                    produktionsArtikel.ArtikelSpeicherList = ArtikelSpeicherListFromArtikel(position.Artikel);
                    result.Add(produktionsArtikel);
                }
            }

            // Rows that still have a positive count on the cart come first. Both groups are then
            // sorted by Nummer.
            return result
                .OrderBy(p => p.AnzahlPickwagen > 0 ? 0 : 1)
                .ThenBy(p => p.Nummer)
                .ToList();
        }

        /// <summary>
        /// Maps a position to its target area short name, workbench name and location name. A null
        /// entry means that level is not set. The mapping is virtual so that a subclass can change
        /// it.
        /// </summary>
        public virtual (string bereichName, string workbenchName, string lagerplatzName) GetNachschubProduktionZielplatz(PicklistenPositionForFake position)
        {
            // Only this order number gets per-article targets, chosen by article name and, for one
            // article, by SubsetDimension. Positions of every other order get the same area and
            // location with no workbench.
            if (position.Bestellung.AuftragsNr == "AU20210217")
            {
                if (position.Artikel.Name == "BMX-Rad")
                {
                    return ("Produktionsbereich", null, null);
                }
                else if (position.Artikel.Name == "Geschenkpapier" && position.SubsetDimension == "L: 20cm, B: 25cm")
                {
                    return ("Produktionsbereich", "AP-01", null);
                }
                else if (position.Artikel.Name == "Fahrradhandschuhe")
                {
                    return ("Produktionsbereich", "AP-01", "AP-01-L");
                }
                else if (position.Artikel.Name == "Geschenkpapier" && position.SubsetDimension == "L: 10cm, B: 15cm")
                {
                    return (null, "AP-03", "AP-03-R");
                }
                else if (position.Artikel.Name == "Proteinriegel, Nougat, 4er Pack")
                {
                    return (null, "AP-03", "AP-03-L");
                }
                else if (position.Artikel.Name == "Isotonischer Drink, 0,5-Liter-Flasche")
                {
                    return (null, null, "Befüllplatz");
                }
                else
                {
                    return (null, "AP-03", null);
                }
            }
            else
            {
                return ("Produktionsbereich", null, "AP-02");
            }
        }

        /// <summary>
        /// Searches articles by number, name or barcode and also searches container barcodes. A
        /// container hit yields a copy of its single article carrying the container's Faktor. That
        /// means one article can show up more than once.
        /// </summary>
        private List<ArtikelForFake> FindArtikelForFakeByArtikelSpeicher(
            string artikelSpeicher, InfoSearchMatch searchMatch = InfoSearchMatch.Exact)
        {
            // Articles are matched first by their own fields, and then container barcodes are
            // compared with the same match mode.
            var result = ArtikelList.Where(a => ArtikelMatchesKeyword(a, artikelSpeicher, searchMatch)).ToList();
            foreach (var gebinde in GebindeList.Where(g => DatabaseUtils.StringCompare(g.Barcode, artikelSpeicher, searchMatch)))
            {
                // A new object is filled for each container hit, so setting Faktor does not change
                // the container's shared single article.
                var artikel = new ArtikelForFake();
                artikel.AssignValuesFrom(gebinde.EinzelArtikel);
                artikel.Faktor = gebinde.Faktor;
                result.Add(artikel);
            }
            return result;
        }

        public List<Artikel> FindArtikelByArtikelSpeicher(
            string artikelSpeicher, InfoSearchMatch searchMatch = InfoSearchMatch.Exact)
        {
            // Uses the same search as the private method and casts each result to Artikel for the
            // public interface.
            return FindArtikelForFakeByArtikelSpeicher(artikelSpeicher, searchMatch).Select(a => (Artikel)a).ToList();
        }
    }
}
