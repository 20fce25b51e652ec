/*
 * Builds in-memory pick-list data for the mobile warehouse app: it creates pick lists from
 * templates, reports how many orders each template reserves, assembles the next pick step and
 * summarizes positions. PickDatenWithNextPick walks the sorted positions. It collects the unpicked
 * ones at the first open storage place as the current step and records the next different place.
 * It offers other positions to PoolPosition, then updates the pick-by-light list and may open an
 * AutoStore bin. All methods read shared provider state such as Lagerplaetze, PicklistenVorlagen,
 * Auftraege and Kommissionierwagen, and a pick list must come from CreatePickliste before it can
 * be picked or summarized.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Returns totals plus the positions to pick now: only unpicked positions at the storage
        /// place of the first unpicked position in sort order. As side effects, pick-by-light
        /// entries are created and the active place is set for the user's key, or key 0 when
        /// GetUser finds no user.
        /// </summary>
        public PickDaten PickDatenWithNextPick(PicklisteForFake pickliste, PicklistenSortOptions picklistenSortOptions,
            string benutzer = null, int autoStorePortId = 0)
        {
            var ungezaehlteLagerplaetze = GetUngezaehltePlaetze(pickliste);

            WmsByLightList.CreatePickByLightForPicklistePlaetze(GetUser(benutzer)?.Key ?? 0, pickliste, ungezaehlteLagerplaetze);

            var daten = new PickDaten
            {
                PicklisteKey = pickliste.Key,
                PicklisteNr = pickliste.PicklisteNr,
                PicklistenMenge = pickliste.Positionen.Sum(p => p.PickAnzahl),
                PicklistenPickedMenge = pickliste.Positionen.Sum(p => p.Status > PicklistenPositionStatus.Angelegt ? p.PickAnzahl : 0),
                VorlageMhdMinHaltbar = pickliste.Vorlage?.MhdMinHaltbar ?? 0,
                VorlageMhdAuchAngelaufen = pickliste.Vorlage?.MhdAuchAngelaufen ?? false,
                ActiveUserKey = pickliste.ActiveUser?.Key,
                ActiveUserName = pickliste.ActiveUser?.Name,
                PicklistenPos = new List<PicklistenPosition>()
            };

            // Stays 0 until the first unpicked position fixes the place for this step.
            var lagerPlatzKey = 0;
            foreach (var position in GetOrderedPositions(pickliste, picklistenSortOptions))
            {
                // Positions at Gepickt or beyond fall through to the pooling branch below.
                if (position.Status < PicklistenPositionStatus.Gepickt)
                {
                    // The list is still empty only for the first unpicked position, which
                    // therefore decides the current storage place.
                    if (daten.PicklistenPos.Count == 0)
                    {
                        lagerPlatzKey = position.WarenLagerPlatzKey;
                    }
                    else if (string.IsNullOrEmpty(daten.NextLagerPlatzName) && position.WarenLagerPlatzKey != lagerPlatzKey)
                    {
                        daten.NextLagerPlatzName = position.WarenLagerPlatzName;
                    }
                    if (lagerPlatzKey == position.WarenLagerPlatzKey)
                    {
                        var warenLagerPlatz = Lagerplaetze?.FirstOrDefault(p => p.Key == position.WarenLagerPlatzKey);
                        var artikelList = warenLagerPlatz?.Artikel.Where(a => a.Key == position.Artikel?.Key).ToList();
                        // Charge choice is offered only when the article has more than one stock
                        // entry with a charge number at this place; e.g. entries with charges A
                        // and B make charges true, a single entry does not.
                        var charges = position.Artikel.IsChargeArtikel && artikelList.Count(c => !string.IsNullOrEmpty(c.ChargeNummer)) > 1;
                        // Same rule for best-before dates, counting entries whose Mhd year is
                        // above 1, so entries with an unset date do not count.
                        var mhds = position.Artikel.IsMhdArtikel && artikelList.Count(c => c.Mhd.Year > 1) > 1;

                        var artikelSpeicherListFromArtikel = ArtikelSpeicherListFromArtikel(position.Artikel);
                        var chargeCombi = new List<ArtikelAufWarenLagerPlatzItemForFake>();
                        ArtikelAufWarenLagerPlatzItem mhdCombi = null;
                        if (position.Artikel.IsTeilmengenArtikel)
                        {
                            // Partial-quantity articles take the smallest stock factor that still
                            // covers the position's factor; e.g. factors 0.5, 1 and 2 with a
                            // needed 0.8 choose 1. The chosen entry serves as both charge and MHD
                            // combination.
                            var chargeCombination = artikelList.Where(a => a.BestandsFaktor >= position.BestandFactor).OrderBy(c => c.BestandsFaktor).FirstOrDefault();
                            if (chargeCombination != null)
                                chargeCombi.Add(chargeCombination);
                            mhdCombi = chargeCombination;
                        }
                        else if (charges || mhds)
                        {
                            // Otherwise all stock entries at the place are passed as choices, but
                            // only when charges or MHDs actually differ.
                            chargeCombi = artikelList;
                        }

                        // Because && binds tighter than ||, the first position is always added.
                        // Each later one is first offered to PoolPosition against the first
                        // collected position, and is added as its own entry only if that returns
                        // false and ServerVersionStatus is at least PickposTauschen.
                        if (daten.PicklistenPos.Count == 0 || !PoolPosition(daten.PicklistenPos[0], position, pickliste.PicklistenVorlagenTyp, benutzer) && ServerVersionStatus >= ServerVersionStatus.PickposTauschen)
                        {
                            // For this article name and these user names a one-entry hint list is
                            // written onto the article object itself, so it remains on the stored
                            // position after this call.
                            if (position.Artikel.Name == "Laufband")
                            {
                                if (benutzer == "hinweise" || benutzer == "bestaetigen")
                                    position.Artikel.Hinweise = new List<Hinweis> { new Hinweis() { Content = "Artikel besteht aus 3 Paketen" } };
                            }

                            // Charge entries are cast to the base item type so the shared Map
                            // extension can turn them into the position's choice list.
                            daten.PicklistenPos.Add(position.MapToPicklistenPosition(artikelSpeicherListFromArtikel, chargeCombi.Select(i => ((ArtikelAufWarenLagerPlatzItem)i).Map()).ToList(), mhdCombi?.Map(), charges, mhds));
                        }
                    }
                }
                else if (daten.PicklistenPos.Count > 0)
                {
                    // Once a current position exists, already picked positions are still offered
                    // to PoolPosition; its result is not used here.
                    PoolPosition(daten.PicklistenPos[0], position, pickliste.PicklistenVorlagenTyp, benutzer);
                }
            }
            if (daten?.PicklistenPos.Count > 0)
            {
                // Tells pick-by-light which place is active now and which comes next, using the
                // first collected position's place name.
                WmsByLightList.SetAktivPlatzForPickbyLight(GetUser(benutzer)?.Key ?? 0, pickliste,
                    daten.PicklistenPos[0].WarenLagerPlatzName, daten.NextLagerPlatzName);
            }
            // Boxen is null when the pick list has no cart or the cart has no boxes.
            daten.Boxen = pickliste.Kommissionierwagen?.Boxen?.Select(box => new BoxPlatz { Key = box.Key, BoxPlatzId = box.Name }).ToList();

            if (autoStorePortId > 0)
            {
                if (daten?.PicklistenPos.Count > 0)
                {
                    // First throws if the first position's place is missing from Lagerplaetze.
                    var warenLagerPlatz = Lagerplaetze.First(p => p.Key == daten.PicklistenPos[0].WarenLagerPlatzKey);
                    if (warenLagerPlatz.Typ == LagerPlatzTyp.Automatikplatz)
                    {
                        // A bin is opened only for automatic places, and only when a port id above
                        // 0 was passed; the bin is attached only if OpenBin returns a response.
                        var response = OpenBin(autoStorePortId, warenLagerPlatz.AutoStoreBinId);
                        if (response != null)
                        {
                            daten.PicklistenPos[0].AutoStoreBin = response.Bin;
                        }
                    }
                }
            }
            return daten;
        }

        /// <summary>
        /// Merges positions in sort order that share article number and place name into one row by
        /// summing PickAnzahl; the row keeps the status of the first merged position. The match
        /// searches all earlier rows, not just the previous one; e.g. A@P1 2, B@P1 1, A@P1 3 give
        /// rows A@P1 5 and B@P1 1.
        /// </summary>
        public List<PicklistenPosInUebersicht> GetPicklistenPosUebersicht(PicklisteForFake pickliste, PicklistenSortOptions picklistenSortOptions)
        {
            var positionInUebersicht = new List<PicklistenPosInUebersicht>();

            foreach (var position in GetOrderedPositions(pickliste, picklistenSortOptions))
            {
                var pos = positionInUebersicht.LastOrDefault(p => position.Artikel.Nummer.Equals(p.ArtikelNummer) && position.WarenLagerPlatzName.Equals(p.WarenLagerPlatzName));
                if (pos != null)
                {
                    pos.PickMenge += position.PickAnzahl;
                }
                else
                {
                    var posinUebersicht = new PicklistenPosInUebersicht
                    {
                        PickMenge = position.PickAnzahl,
                        Status = position.Status,
                        WarenLagerPlatzName = position.WarenLagerPlatzName,
                        ArtikelNummer = position.Artikel.Nummer,
                    };
                    positionInUebersicht.Add(posinUebersicht);
                }
            }
            return positionInUebersicht;
        }

        public PicklistenVorlage GetPicklistenVorlagenAnzahl(int picklistenVorlageId)
        {
            // First throws for an unknown template id, and the clone lets the fixed count be set
            // without changing the stored template.
            var vorlage = PicklistenVorlagen.First(v => v.Key == picklistenVorlageId).Clone();
            switch (vorlage.Name)
            {
                case "Zone10-Parfum":
                    vorlage.AnzahlReservierterAuftraege = 3;
                    break;
                case "Boxen":
                    vorlage.AnzahlReservierterAuftraege = 2;
                    break;
                case "Boxen MHD":
                    vorlage.AnzahlReservierterAuftraege = 1;
                    break;
                case "Boxen gleiche Aufträge":
                    vorlage.AnzahlReservierterAuftraege = 5;
                    break;
                case "Teilmengen":
                    vorlage.AnzahlReservierterAuftraege = 1;
                    break;
                case "Nachschub für Produktion":
                    // The production template reserves as many orders as there are production
                    // orders at call time.
                    vorlage.AnzahlReservierterAuftraege = Auftraege.Count(a => a.IsProduktionsAuftrag);
                    break;
                default:
                    vorlage.AnzahlReservierterAuftraege = 0;
                    break;
            };
            return vorlage;
        }

        /// <summary>
        /// Builds a pick list, adds its orders and registers it with AddPickliste. A positive
        /// auftragId takes priority over every template branch and adds just that order.
        /// </summary>
        public PicklisteForFake CreatePickliste(int picklistenVorlageId, int kommissionierwagenId = 0, int auftragId = 0)
        {
            var vorlage = PicklistenVorlagen.First(v => v.Key == picklistenVorlageId);
            PicklisteForFake pickliste = null;
            if (auftragId > 0)
            {
                var auftrag = Auftraege.First(b => b.Key == auftragId);

                pickliste = PicklisteFromVorlage(vorlage.Name, null);
                pickliste.LastChange = CurrentDateProvider.Now;
                AddBestellungToPickliste(pickliste, auftrag.AuftragsNr);
            }
            else if (vorlage.Name == "Zone10-Parfum")
            {
                pickliste = PicklisteFromVorlage(vorlage.Name, null);
                pickliste.LastChange = CurrentDateProvider.Now;
                AddBestellungToPickliste(pickliste, "AU201003245");
            }
            else if (vorlage.Name == "Boxen")
            {
                // Cart lookups use FirstOrDefault, so a cart id of 0 or an unknown id leaves
                // Kommissionierwagen null.
                pickliste = PicklisteFromVorlage(vorlage.Name, PicklistenVorlageTyp.RollendeKommisionierung);
                pickliste.Kommissionierwagen = Kommissionierwagen.FirstOrDefault(k => k.Key == kommissionierwagenId);
                pickliste.LastChange = CurrentDateProvider.Now;
                AddBestellungToPickliste(pickliste, "AU201003246");
                AddBestellungToPickliste(pickliste, "AU201003251");
            }
            else if (vorlage.Name == "Boxen MHD")
            {
                pickliste = PicklisteFromVorlage(vorlage.Name, PicklistenVorlageTyp.RollendeKommisionierung);
                pickliste.Kommissionierwagen = Kommissionierwagen.FirstOrDefault(k => k.Key == kommissionierwagenId);
                pickliste.LastChange = CurrentDateProvider.Now;
                AddBestellungToPickliste(pickliste, "AU201003252");
            }
            else if (vorlage.Name == "Boxen gleiche Aufträge")
            {
                pickliste = PicklisteFromVorlage(vorlage.Name, PicklistenVorlageTyp.RollendeKommisionierung);
                pickliste.Kommissionierwagen = Kommissionierwagen.FirstOrDefault(k => k.Key == kommissionierwagenId);
                pickliste.LastChange = CurrentDateProvider.Now;
                AddBestellungToPickliste(pickliste, "AU201003255");
                AddBestellungToPickliste(pickliste, "AU201003256");
                AddBestellungToPickliste(pickliste, "AU201003257");
                AddBestellungToPickliste(pickliste, "AU201003258");
                AddBestellungToPickliste(pickliste, "AU201003259");
            }
            else if (vorlage.Name == "Teilmengen")
            {
                // The template type depends on whether a cart id was given: rolling picking with a
                // cart, EazyShipping without.
                pickliste = PicklisteFromVorlage(vorlage.Name, kommissionierwagenId > 0 ? PicklistenVorlageTyp.RollendeKommisionierung : PicklistenVorlageTyp.EazyShipping);
                pickliste.Kommissionierwagen = Kommissionierwagen.FirstOrDefault(k => k.Key == kommissionierwagenId);
                pickliste.LastChange = CurrentDateProvider.Now;
                AddBestellungToPickliste(pickliste, "AU20201001");
            }
            else if (vorlage.Name == "AutoStore")
            {
                pickliste = PicklisteFromVorlage(vorlage.Name, null);
                pickliste.LastChange = CurrentDateProvider.Now;
                AddBestellungToPickliste(pickliste, "AU201001942");
            }
            else if (vorlage.Name == "Nachschub für Produktion")
            {
                // Unlike the other branches, this one takes the type from the template and adds
                // every production order.
                pickliste = PicklisteFromVorlage(vorlage.Name, vorlage.PicklistenVorlagenTyp);
                pickliste.Kommissionierwagen = Kommissionierwagen.FirstOrDefault(k => k.Key == kommissionierwagenId);
                pickliste.LastChange = CurrentDateProvider.Now;
                foreach (var auftrag in Auftraege.Where(a => a.IsProduktionsAuftrag))
                    AddBestellungToPickliste(pickliste, auftrag.AuftragsNr);
            }
            // Other templates reserve no orders (GetPicklistenVorlagenAnzahl counts 0), so no list
            // is built and the services' CheckResult answers not found.
            if (pickliste != null)
                AddPickliste(pickliste);
            return pickliste;
        }
    }
}
