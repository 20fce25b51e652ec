/*
 * Simulates AutoStore ports and bins in memory, seeds demo data for them, splits pick positions
 * across storage places, checks MHD/charge homogeneity on put-away and builds error exceptions and
 * put-away results. Ports and bins are both entries of Lagerplaetze, told apart by Typ, and a port
 * points to the bin it holds through AutoStoreBinId, where 0 means no bin. RequestBin or OpenBin
 * opens a bin at a port, CloseBin sends it back to the grid and clears the port, and
 * CloseBinAndPort closes any held bin before closing the port. InitAutoStore has to run first,
 * because the bin lookups use First and throw when no matching place exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider
    {
        /// <summary>
        /// Walks the places in the given order and splits the requested quantity over every entry
        /// of the same article. For example, PickAnzahl 5 with place A holding 3 and place B
        /// holding 4 gives one position of 3 from A and one of 2 from B.
        /// </summary>
        public List<PicklistenPositionForFake> PicklistenPositionNeuReservieren(PicklistenPositionForFake position, List<WarenLagerPlatzForFake> warenLagerPlatzes)
        {
            var result = new List<PicklistenPositionForFake>();
            var requiredPickAnzahl = position.PickAnzahl;
            foreach (var platz in warenLagerPlatzes)
            {
                var artikelAufPlatz = platz.Artikel.Where(a => a.Key == position.Artikel.Key);
                foreach (var artikel in artikelAufPlatz)
                {
                    // Caps each new position at the stock of that entry, so no position asks for
                    // more than the entry holds.
                    var pickAnzahl = Math.Min(requiredPickAnzahl, artikel.MengeAktuell);
                    // Keys come from the shared counter _latestPicklistenPositionId, which is
                    // incremented before use, so each new position gets a key one above the
                    // previous one.
                    var newPos = new PicklistenPositionForFake
                    {
                        Key = ++_latestPicklistenPositionId,
                        Status = PicklistenPositionStatus.Angelegt,
                        PickAnzahl = pickAnzahl,
                        Artikel = position.Artikel,
                        WarenLagerPlatzName = platz.Name,
                        WarenLagerPlatzKey = platz.Key,
                        Bestellung = position.Bestellung,
                        BestellungPositionKey = position.BestellungPositionKey
                    };
                    // Each split position gets its own copy of the box, with AuftragMenge set to
                    // that position's share, so the box quantities add up to the split.
                    var boxPlatz = position.BoxPlatz;
                    if (boxPlatz != null)
                    {
                        // WarenLagerPlatzKey is taken from BoxenPlatz, not from the pick place of
                        // the position.
                        newPos.BoxPlatz = new PickBox
                        {
                            Key = boxPlatz.Key,
                            BoxPlatzId = boxPlatz.BoxPlatzId,
                            AuftragMenge = pickAnzahl,
                            AuftragKey = position.Bestellung.Key,
                            AuftragNr = position.Bestellung.AuftragsNr,
                            Status = PicklistenPositionStatus.Angelegt,
                            WarenLagerPlatzKey = BoxenPlatz.Key
                        };
                    }
                    result.Add(newPos);
                    requiredPickAnzahl -= pickAnzahl;
                    // Stops as soon as the request is covered, so later places are never visited.
                    if (requiredPickAnzahl <= 0)
                    {
                        return result;
                    }
                }
            }

            // Reached only when the listed places hold too little stock, so the returned
            // quantities add up to less than position.PickAnzahl.
            return result;
        }

        public void InitAutoStore()
        {
            // The presence of any port marks the data as seeded, so a second call adds nothing at
            // all, not even bins that might be missing.
            if (Lagerplaetze.Any(p => p.Typ == LagerPlatzTyp.Port))
                return; // already initialized

            // Setup Rollbänder
            var rollband = new WarenLagerPlatzForFake { Name = "Rollband", Typ = LagerPlatzTyp.Rollband };
            AddLagerplatz(rollband);

            // Setup Ports
            for (var portId = 1; portId <= 3; portId++)
            {
                // The name pads the id to four digits, so port 3 becomes PortLocationPrefix
                // followed by "0003". Every port starts closed.
                var port = new WarenLagerPlatzForFake
                               {
                                   AutoStorePortId = portId,
                                   AutoStorePortMode = AutoStorePortMode.Geschlossen,
                                   Name = $"{PortLocationPrefix}{portId:D4}",
                                   Typ = LagerPlatzTyp.Port
                               };
                AddLagerplatz(port);
            }

            // Setup AutoStore
            for (var binId = 1; binId <= 10; binId++)
            {
                // Bins get ids 1 to 10, and the lookups below find them by these ids.
                AddAutostoreBin(binId);
            }

            // Stock is booked by the bin's place name, which is why the bins have to be added
            // before this step. Only bins 1 to 4 are filled.
            PerformPlusbuchung(GetAutoStoreBinPlatz(1).Name, "Laufband", 2);
            PerformPlusbuchung(GetAutoStoreBinPlatz(2).Name, "Crosstrainer", 2);
            PerformPlusbuchung(GetAutoStoreBinPlatz(3).Name, "Laufband", 2);
            PerformPlusbuchung(GetAutoStoreBinPlatz(4).Name, "Crosstrainer", 2);
            // The filled bins report content (the first of the four content steps), so RequestBin
            // does not serve them as empty bins.
            for (var binId = 1; binId <= 4; binId++)
                GetAutoStoreBinPlatz(binId).AutoStoreBinContentCapacity = 0.25m;

            var bestellung1 = new AuftragForFake();
            bestellung1.AuftragsNr = "AU201001941";
            AddArtikelToBestellung(bestellung1, 1, "Laufband");
            AddArtikelToBestellung(bestellung1, 2, "Crosstrainer");
            AddBestellung(bestellung1);

            var bestellung2 = new AuftragForFake();
            bestellung2.AuftragsNr = "AU201001942";
            AddArtikelToBestellung(bestellung2, 1, "Laufband");
            AddArtikelToBestellung(bestellung2, 2, "Crosstrainer");
            AddBestellung(bestellung2);

            // The template has to be added before PicklisteFromVorlage looks it up by the name
            // "AutoStore".
            var vorlage = new PicklistenVorlageForFake
            {
                Name = "AutoStore",
                PicklistenVorlagenTyp = PicklistenVorlageTyp.EazyShipping
            };
            AddPicklistenVorlage(vorlage);

            var picklisteAutoStore = PicklisteFromVorlage("AutoStore");

            picklisteAutoStore.LastChange = new DateTime(2020, 12, 10, 10, 10, 0);
            // Only the first order goes onto the pick list, and the second one stays unassigned.
            AddBestellungToPickliste(picklisteAutoStore, "AU201001941");
            AddPickliste(picklisteAutoStore);

            var inventur = new InventurForFake
            {
                AngelegtAm = new DateTime(2022, 7, 26, 11, 27, 0),
                Status = InventurStatus.Angelegt,
                Kommentar = "AutoStore"
            };
            // The inventory covers bins 5 to 10, which are exactly the bins that received no
            // stock.
            for (var binId = 5; binId <= 10; binId++)
            {
                AddPlatzToInventur(inventur, GetAutoStoreBinPlatz(binId).Name);
            }
            AddInventur(inventur);
        }

        public List<AutoStorePort> GetAllAutoStorePorts()
        {
            // Maps every port place to an AutoStorePort that carries its port id and the place
            // itself.
            return Lagerplaetze.Where(l => l.Typ == LagerPlatzTyp.Port).Select(lagerPlatz => new AutoStorePort { PortId = lagerPlatz.AutoStorePortId, WarenLagerPlatz = lagerPlatz }).ToList();
        }

        public WarenLagerPlatzForFake GetAutoStoreBinPlatz(int binId)
        {
            // First throws when no bin has this id, and that includes id 0, the value a port holds
            // when it has no bin.
            return Lagerplaetze.First(l => l.Typ == LagerPlatzTyp.Automatikplatz && l.AutoStoreBinId == binId);
        }

        public AutoStorePortState GetPortState(int portId)
        {
            var portPlatz = GetPortPlatz(portId);
            return GetStateForPortPlatz(portPlatz);
        }

        public AutoStorePortState RequestBin(int portId, AutoStoreRequestBinOptions options)
        {
            var portPlatz = GetPortPlatz(portId);

            // The port is cleared before the search so that it no longer counts as holding its old
            // bin. The old bin is still left out through prevBinId, so each request moves the port
            // to a different bin. Example: port 1 holds bin 5, and bins 5 to 10 are empty, so bin
            // 6 is chosen unless another port holds it.
            var prevBinId = portPlatz.AutoStoreBinId;
            portPlatz.AutoStoreBinId = 0;

            // Only bins whose content capacity is 0 and that no port holds qualify; First throws if
            // no such bin other than the previous one exists.
            var binPlatz = Lagerplaetze.First(l => l.Typ == LagerPlatzTyp.Automatikplatz && l.AutoStoreBinId != prevBinId && l.AutoStoreBinContentCapacity == 0
                && !Lagerplaetze.Any(p => p.Typ == LagerPlatzTyp.Port && p.AutoStoreBinId == l.AutoStoreBinId));

            return OpenBin(portId, binPlatz.AutoStoreBinId);
        }

        public AutoStorePortState OpenBin(int portId, int binId)
        {
            var portPlatz = GetPortPlatz(portId);

            // Does not check whether another port already holds this bin.
            var binPlatz = Lagerplaetze.First(l => l.Typ == LagerPlatzTyp.Automatikplatz && l.AutoStoreBinId == binId);
            // The bin is marked open, and the port records it and becomes open as well.
            binPlatz.AutoStoreBinMode = AutoStoreBinMode.Offen;

            portPlatz.AutoStoreBinId = binPlatz.AutoStoreBinId;
            portPlatz.AutoStorePortMode = AutoStorePortMode.Offen;

            return GetStateForPortPlatz(portPlatz);
        }

        public AutoStorePortState CloseBin(int portId, AutoStoreCloseBinOptions options)
        {
            var portPlatz = GetPortPlatz(portId);
            // Throws when the port holds no bin, because id 0 matches no bin.
            var binPlatz = GetAutoStoreBinPlatz(portPlatz.AutoStoreBinId);

            // A bin with stock can only close when content is given. For example, a bin holding 2
            // units with no options throws the exception coded AutoStoreContentCodeMissing, while
            // an empty bin closes without options.
            if (options?.Content == null && binPlatz.MengeAktuell() > 0)
            {
                throw CreateForbiddenContentException(InputErrorCode.AutoStoreContentCodeMissing);
            }

            binPlatz.AutoStoreBinMode = AutoStoreBinMode.ImGrid;
            // Without content the capacity falls back to 0, which makes an emptied bin eligible
            // for RequestBin again.
            binPlatz.AutoStoreBinContentCapacity = options?.Content?.Capacity ?? 0;

            portPlatz.AutoStoreBinId = 0;

            return GetStateForPortPlatz(portPlatz);
        }

        public AutoStorePortState CloseBinAndPort(int portId, AutoStoreCloseBinOptions options)
        {
            var portPlatz = GetPortPlatz(portId);

            // CloseBin is called only when a bin is present, because it cannot look up bin id 0.
            // If CloseBin throws, the port stays open.
            if (portPlatz.AutoStoreBinId > 0)
            {
                CloseBin(portId, options);
            }

            portPlatz.AutoStorePortMode = AutoStorePortMode.Geschlossen;

            return GetStateForPortPlatz(portPlatz);
        }

        public List<WarenLagerPlatzWithMenge> GetWarenLagerPlatzWithSameMhdCharge(CYLATRO.WMS.MobileApp.Model.Artikel.Artikel artikel, DateTime mhd, string charge)
        {
            // MHD is compared only for MHD articles and the charge only for charge articles, so an
            // article that is neither matches every entry with its key.
            return GetNormalLagerplaetze().Where(l => l.Artikel.Any(a => a.Key == artikel.Key && (!artikel.IsMhdArtikel || a.Mhd == mhd) && (!artikel.IsChargeArtikel || a.ChargeNummer == charge)))
                .Select(l =>
                {
                    var platz = new WarenLagerPlatzWithMenge();
                    platz.AssignValuesFrom(l);
                    // MengeGesamt adds up only the matching entries. For example, entries of 3
                    // units with the requested MHD and 2 units with another MHD give 3.
                    platz.MengeGesamt = l.Artikel.Sum(a => a.Key == artikel.Key && (!artikel.IsMhdArtikel || a.Mhd == mhd) && (!artikel.IsChargeArtikel || a.ChargeNummer == charge) ? a.MengeAktuell : 0);
                    return platz;
                }).ToList();
        }

        public InputErrorCode CheckMhdChargeHomogeneous(int zielPlatzId, WarenBuchungArtikelInfoWithArtikelKey artikelInfo, string benutzer, bool ignoreWarnings, int quellPlatzId = 0)
        {
            // The target lookup comes before every other check, so an unknown zielPlatzId throws
            // even for users the check does not apply to.
            var zielPlatz = Lagerplaetze.First(l => l.Key == zielPlatzId);
            const string einlagerungBenutzerName = "sortenreinEinlagern";
            // The check applies only to the user "sortenreinEinlagern" on standard, shelf or
            // pallet places, and only when warnings are not ignored.
            if (benutzer != einlagerungBenutzerName || ignoreWarnings || !zielPlatz.Typ.In(LagerPlatzTyp.Standard, LagerPlatzTyp.Regalplatz, LagerPlatzTyp.Palettenplatz)) return InputErrorCode.None;
            var artikel = ArtikelList.FirstOrDefault(a => a.Key == artikelInfo.Key);
            if (artikel == null || (!artikel.IsChargeArtikel && !artikel.IsMhdArtikel)) return InputErrorCode.None;
            var artikelOnZielPlatz = zielPlatz.Artikel.Where(m => m.Key == artikel.Key).ToArray();
            // The same MHD/charge already lies on the target, so adding more keeps the place
            // homogeneous.
            if (artikelOnZielPlatz.Any(m => (!artikel.IsMhdArtikel || m.Mhd == artikelInfo.Mhd) && (!artikel.IsChargeArtikel || m.ChargeNummer == artikelInfo.Charge)))
            {
                return InputErrorCode.None;
            }
            // The target holds this article with a different MHD/charge.
            if (artikelOnZielPlatz.Any())
            {
                return InputErrorCode.OtherMhdChargeExist;
            }
            // Another place holds this batch. The source place is ignored only when its total does
            // not exceed the quantity being moved. For example, moving 5 of 5 units ignores it,
            // while moving 3 of 5 leaves 2 behind and returns MhdChargeExist.
            if (GetWarenLagerPlatzWithSameMhdCharge(artikel, artikelInfo.Mhd, artikelInfo.Charge).Any(p => p.Key != quellPlatzId || p.MengeGesamt > artikelInfo.Stueckzahl))
            {
                return InputErrorCode.MhdChargeExist;
            }
            return InputErrorCode.None;
        }

        public void SetupScenario(string scenario)
        {
            // Only this one scenario name is known, and any other name throws.
            if (scenario == "EinlagerungR2Autostore")
            {
                SetupEinlagerungR2Autostore();
            }
            else
            {
                throw new ArgumentException("Unknown scenario", nameof(scenario));
            }
        }

        public ForbiddenContentException CreateForbiddenContentException(InputErrorCode errorCode, object content = null)
        {
            string index = null;
            // The message is the enum name unless the code is LagerplatzNotFound. Index is set
            // only for a missing content code.
            var message = errorCode.ToString();
            switch (errorCode)
            {
                case InputErrorCode.AutoStoreContentCodeMissing:
                    index = "Autostore_Error_ContentCodeMissing";
                    break;
                case InputErrorCode.LagerplatzNotFound:
                    message = "Es existiert kein Lagerplatz mit dieser Bezeichnung.";
                    break;
            }
            return new ForbiddenContentException(message) { Content = content, Index = index };
        }

        public EinlagerungResult CreateEinlagerungResult(WarenLagerPlatzForFake zielPlatz, List<EinlagerungSuccesfull> erfolgreichGebucht,
                                                         LieferAvisPaketForFake erfolgreichGebuchtesPaket = null)
        {
            var result = new EinlagerungResult
                             {
                                 ErfolgreichGebucht = erfolgreichGebucht,
                                 FehlerBeiArtikelEingabe = new List<ArtikelError>(),
                                 WarenLagerPlatzKey = zielPlatz.Key,
                                 WarenLagerPlatzName = zielPlatz.Name,
                                 ErfolgreichGebuchteMenge = erfolgreichGebucht.Sum(a => a.Menge),
                                 ErfolgreichGebuchteStueckzahl = erfolgreichGebucht.Sum(a => a.Stueckzahl)
                             };
            // When a package was booked, the article list and the totals are reset, so the result
            // reports only the package.
            if (erfolgreichGebuchtesPaket != null)
            {
                result.ErfolgreichGebuchtesPaket = erfolgreichGebuchtesPaket;
                result.ErfolgreichGebucht = new List<EinlagerungSuccesfull>();
                result.ErfolgreichGebuchteMenge = 0;
                result.ErfolgreichGebuchteStueckzahl = 0;
            }
            else if (erfolgreichGebucht.Count == 1)
            {
                // With exactly one booked article, its current quantity and piece count on the
                // target are added up over all of the target's entries with that key. With several
                // articles, ArtikelKey stays unset.
                var artikel = erfolgreichGebucht.First();
                result.ArtikelKey = artikel.ArtikelKey;
                result.ArtikelNummer = artikel.ArtikelNummer;
                result.MengeAktuell = zielPlatz.Artikel.Sum(a => a.Key == artikel.ArtikelKey ? a.MengeAktuell : 0);
                result.StueckzahlAktuell = zielPlatz.Artikel.Sum(a => a.Key == artikel.ArtikelKey ? a.StueckzahlAktuell : 0);
            }
            return result;
        }
    }
}
