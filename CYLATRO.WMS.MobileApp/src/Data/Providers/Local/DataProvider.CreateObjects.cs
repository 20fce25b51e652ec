/*
 * In-memory warehouse helpers that build and change fake objects: picklist positions taken from
 * storage places with enough stock, subset stock items, article identifier lists, box summaries
 * and order positions, plus pooling, picking and AutoStore port and bin checks. Most of them read
 * or grow shared provider state such as Lagerplaetze, Auftraege, GebindeList and
 * PicklistenVorlagen. New keys come from per-type counters (_latestPicklistenPositionId,
 * _latestBestellPositionId and others) that are incremented before use, so each created object
 * gets the next key. Positions created here are later merged by PoolPosition and moved into a cart
 * box or the default pick cart by PickPosition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local;

public partial class DataProvider : IDataProvider
{
    #region CreateObjects

    /// <summary>
    /// Returns null when no matching storage place holds enough of the article. Otherwise it
    /// returns a new position in status Angelegt that records the chosen place, the subset factor
    /// and dimensions and, if a box is given, a PickBox for the order.
    /// </summary>
    private PicklistenPositionForFake CreatePicklistenPosition(PicklisteForFake pickliste, ArtikelForFake artikel, decimal menge, AuftragForFake bestellung, int bestellungPositionKey, WarenLagerPlatzForFake box,
        List<ArtikelSubsetValue> subsetValues = null)
    {
        // A picklist named "AutoStore" only draws from Automatikplatz places, and every other
        // picklist only from Standard places.
        var lagerPlatzTyp = pickliste.Name == "AutoStore" ? LagerPlatzTyp.Automatikplatz : LagerPlatzTyp.Standard;

        // When the picklist template lists at least one storage area, only the places in those
        // areas are searched. A null template, null list or empty list falls back to all
        // Lagerplaetze.
        var plaetze = pickliste.Vorlage?.LagerBereiche?.Count > 0
            ? pickliste.Vorlage.LagerBereiche.SelectMany(b => b.LagerPlaetze)
            : Lagerplaetze;

        // Stock is summed over all items of the article on a place, so items of 3 and 2 satisfy a
        // request for 5. The first place in sequence that has enough stock and the right type
        // wins.
        var platz = plaetze.FirstOrDefault(l =>
            l.Artikel.Where(a => a.Key == artikel.Key).Sum(a => a.MengeAktuell) >= menge && l.Typ == lagerPlatzTyp);

        if (platz == null)
        {
            return null; //Lagerplatz mit Artikel nicht gefunden)
        }

        // Without subset values the factor is 1; otherwise the article's subset formula computes
        // it from the given values.
        var subsetFactor = (subsetValues?.Count > 0)
            ? _formulaService.Calculate(artikel.ArtikelSubsetPositionDefinition, subsetValues)
            : 1;

        var position = new PicklistenPositionForFake
        {
            Key = ++_latestPicklistenPositionId,
            Status = PicklistenPositionStatus.Angelegt,
            PickAnzahl = menge,
            BestandFactor = subsetFactor,
            SubsetDimension = TeilmengenUtils.GenerateDimensionen(artikel.ArtikelSubsetPositionDefinition, subsetValues),
            Artikel = artikel,
            WarenLagerPlatzName = platz.Name,
            WarenLagerPlatzKey = platz.Key,
            Bestellung = bestellung,
            BestellungPositionKey = bestellungPositionKey,
            SubsetValues = subsetValues
        };

        // With a box, bestellung must not be null, since its Key and AuftragsNr are read. The box
        // entry's storage place key is BoxenPlatz.Key, not the box's own key.
        if (box != null)
        {
            position.BoxPlatz = new PickBox
            {
                Key = box.Key,
                BoxPlatzId = box.Name,
                AuftragMenge = menge,
                AuftragKey = bestellung.Key,
                AuftragNr = bestellung.AuftragsNr,
                Status = PicklistenPositionStatus.Angelegt,
                WarenLagerPlatzKey = BoxenPlatz.Key
            };
        }

        return position;
    }

    private void AddPicklistenVorlage(PicklistenVorlageForFake vorlage)
    {
        // The counter is raised first and any key the caller set is overwritten, so each added
        // template gets a key one above the previous one.
        _latestPicklistenVorlageId++;
        vorlage.Key = _latestPicklistenVorlageId;
        PicklistenVorlagen.Add(vorlage);
    }

    private ArtikelAufWarenLagerPlatzItemForFake GetArtikelAufWarenLagerPlatz(
        WarenLagerPlatzForFake lagerplatz,
        Artikel artikel,
        string charge,
        DateTime mhd,
        string subsetNumber)
    {
        return lagerplatz.GetArtikel(artikel, charge, mhd, subsetNumber);
    }

    private ArtikelAufWarenLagerPlatzItemForFake GetOrCreateArtikelAufWarenLagerPlatz(
        WarenLagerPlatzForFake lagerplatz,
        Artikel artikel,
        string charge,
        DateTime mhd,
        List<ArtikelSubsetValue> subsetValues = null, string subsetNumber = null)
    {
        // For a subset article with a subset number, an existing item with the same charge, MHD
        // and subset number is reused before anything new is built.
        if (artikel.IsTeilmengenArtikel && !string.IsNullOrEmpty(subsetNumber))
        {
            var artikelItem = GetArtikelAufWarenLagerPlatz(lagerplatz, artikel, charge, mhd, subsetNumber);
            if (artikelItem != null)
            {
                return artikelItem;
            }
        }

        // Non-subset articles keep null values and factor 1.
        List<ArtikelSubsetValue> values = null;
        decimal factor = 1;
        // The conversion needs an ArtikelForFake. A subset article of another type also ends up
        // with null values and factor 1.
        if (artikel.IsTeilmengenArtikel && artikel is ArtikelForFake fakeArtikel)
        {
            // If the caller gave no subset values, they are derived from the definition's ground
            // values.
            subsetValues ??= CreateSubsetValuesFromGroundValues(fakeArtikel).ToList();
            values = _formulaService.ConvertValues(fakeArtikel.ArtikelSubsetPositionDefinition, subsetValues);
            factor = _formulaService.Calculate(fakeArtikel.ArtikelSubsetPositionDefinition, subsetValues);
        }

        return lagerplatz.GetOrCreateArtikel(artikel, charge, mhd, values, factor);
    }

    /// <summary>
    /// Lists every code under which the article can be scanned. Its number and barcode are added
    /// with factor 1 when not empty, and each Gebinde whose single article has the same key is
    /// added with its own factor.
    /// </summary>
    private List<ArtikelSpeicherMitFaktor> ArtikelSpeicherListFromArtikel(Artikel artikel)
    {
        var mitFaktorList = new List<ArtikelSpeicherMitFaktor>();
        if (!string.IsNullOrEmpty(artikel.Nummer))
        {
            mitFaktorList.Add(new ArtikelSpeicherMitFaktor
            {
                Faktor = 1,
                Nummer = artikel.Nummer,
                TypeId = ArtikelSpeicherType.Artikelnummer
            });
        }

        if (!string.IsNullOrEmpty(artikel.Barcode))
        {
            mitFaktorList.Add(new ArtikelSpeicherMitFaktor
            {
                Faktor = 1,
                Nummer = artikel.Barcode,
                TypeId = ArtikelSpeicherType.EAN
            });
        }

        var gebinde = GebindeList.Where(g => g.EinzelArtikel.Key == artikel.Key);
        foreach (var g in gebinde)
        {
            mitFaktorList.Add(new ArtikelSpeicherMitFaktor
            {
                Faktor = g.Faktor,
                Nummer = g.Barcode,
                TypeId = ArtikelSpeicherType.Gebinde
            });
        }

        return mitFaktorList;
    }

    /// <summary>
    /// Returns the <see cref="BoxPlatz"/> from a <see cref="WarenLagerPlatzForFake"/>
    /// </summary>
    private BoxPlatz BoxPlatzFromLagerPlatz(WarenLagerPlatzForFake lagerPlatz)
    {
        return new BoxPlatz
        {
            Key = lagerPlatz.Key,
            BoxPlatzId = lagerPlatz.Name,
        };
    }

    /// <summary>
    /// Summarises the first box on the place that matches the selector, or returns null if none
    /// matches. The order number stays null when no order has the box's BestellungKey.
    /// </summary>
    private BoxPlatzAllInfo GetBoxAllInfo(WarenLagerPlatzForFake boxPlatz, Func<WarenLagerPlatzForFake, bool> selector)
    {
        var box = boxPlatz.Boxen.FirstOrDefault(selector);
        if (box != null)
        {
            var bestellung = Auftraege.FirstOrDefault(b => b.Key == box.BestellungKey);
            return new BoxPlatzAllInfo
            {
                Bestellung = bestellung?.AuftragsNr,
                BoxPlatzId = box.Name,
                Info = box.BoxPlatzInfo,
                IstMengeInBox = box.MengeAktuell(),
                SollMengeInBox = box.SollMengeInBox,
                Key = box.Key,
                Status = box.BoxPlatzStatus,
                WarenLagerPlatzKey = boxPlatz.Key,
                WarenlagerPlatz = boxPlatz.Name,
                Zeitstempel = CurrentDateProvider.Now
            };
        }

        return null;
    }

    /// <summary>
    /// Appends a new order position with the next position key. bestellung.Positionen must already
    /// exist.
    /// </summary>
    private void AddArtikelToBestellung(AuftragForFake bestellung, decimal menge, ArtikelForFake artikel, List<ArtikelSubsetValue> subsetValues = null)
    {
        _latestBestellPositionId++;
        var bestellPosition = new AuftragPositionForFake
        {
            Artikel = artikel,
            Key = _latestBestellPositionId,
            Menge = menge,
            SubsetValues = subsetValues
        };
        bestellung.Positionen.Add(bestellPosition);
    }

    /// <summary>
    /// Merges position into currentPos and returns true when that is allowed. Rolling picking
    /// forbids merging unless the user string is "zusammenfassen", and IsPoolPosPossible must also
    /// agree.
    /// </summary>
    private bool PoolPosition(PicklistenPosition currentPos, PicklistenPositionForFake position,
        PicklistenVorlageTyp picklistenVorlageTyp, string benutzer)
    {
        if ((picklistenVorlageTyp != PicklistenVorlageTyp.RollendeKommisionierung || benutzer == "zusammenfassen") &&
            currentPos.IsPoolPosPossible(position))
        {
            // The quantity is only added while the position is not yet picked. Box entries further
            // down are added whatever the status.
            if (position.Status < PicklistenPositionStatus.Gepickt)
            {
                currentPos.PickAnzahl += position.PickAnzahl;
                if (position.Artikel.IsTeilmengenArtikel)
                {
                    var artikelAufPlatz = Lagerplaetze?.FirstOrDefault(p => p.Key == position.WarenLagerPlatzKey)
                        ?.Artikel.Where(a => a.Key == position.Artikel?.Key).ToList();

                    // Takes the stock item with the smallest factor that still covers the
                    // position's factor. For example, with factors 2, 5 and 8 and a position
                    // factor of 4, the item with factor 5 is chosen.
                    var pickItem = artikelAufPlatz.Where(a => a.BestandsFaktor >= position.BestandFactor)
                        .OrderBy(c => c.BestandsFaktor).FirstOrDefault();
                    // A combination is added only if none with the same subset number exists yet.
                    if (currentPos.ValidMhdChargeCombinations.All(v => v.SubsetNumber != pickItem.SubsetNumber))
                    {
                        currentPos.ValidMhdChargeCombinations.Add(pickItem.Map());
                    }
                }
            }

            var boxPlatz = position.BoxPlatz;
            // Each order gets at most one box entry on the merged position.
            if (boxPlatz != null && currentPos.BoxPlatz.All(b => b.AuftragKey != position.Bestellung.Key))
            {
                currentPos.BoxPlatz.Add(new PickBox
                {
                    Key = boxPlatz.Key,
                    BoxPlatzId = boxPlatz.BoxPlatzId,
                    AuftragKey = position.Bestellung.Key,
                    AuftragMenge = position.PickAnzahl,
                    AuftragNr = position.Bestellung.AuftragsNr,
                    Status = position.Status,
                    WarenLagerPlatzKey = BoxenPlatz.Key
                });
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Copies the template definition with the given display name under a new key. First throws if
    /// no template has that name.
    /// </summary>
    private ArtikelSubsetPositionDefinition CreateArtikelSubsetPositionDefinition(string subsetDisplayName, params (decimal, decimal?, decimal?)[] values)
    {
        var subset = _subsetPositionDefinitions.First(d => d.DisplayName == subsetDisplayName);
        var subsetPositionDefinition = new ArtikelSubsetPositionDefinition()
        {
            Key = ++_latestsubsetPositionDefinitionId,
            DisplayName = subset.DisplayName,
            StockFormula = subset.StockFormula,
            MeasurementUnitKey = subset.MeasurementUnitKey,
            MeasurementUnits = subset.MeasurementUnits,
            GroundValues = new List<ArtikelSubsetGroundValue>()
        };

        var index = 0;
        // Ground values are paired with the tuples by position, so there must be at least as many
        // tuples as ground values, and extra tuples are ignored. For example, (100, null, null)
        // and (50, 10, 200) make the first value 100 without bounds and the second 50 within 10 to
        // 200.
        foreach (var groundValue in subset.GroundValues)
        {
            var (value, minValue, maxValue) = values[index++];
            var groundValueVariant = new ArtikelSubsetGroundValue()
            {
                DimensionKey = groundValue.DimensionKey,
                Name = groundValue.Name,
                DisplayName = groundValue.DisplayName,
                DisplayShortName = groundValue.DisplayShortName,
                GroundValue = value,
                MinValue = minValue,
                MaxValue = maxValue,
                CanBeExtend = groundValue.CanBeExtend
            };

            subsetPositionDefinition.GroundValues.Add(groundValueVariant);
        }

        return subsetPositionDefinition;
    }

    /// <summary>
    /// Marks the position as picked, or splits it when too little is pickable, and then records the
    /// picked stock either in the cart box or in the default pick cart.
    /// </summary>
    private void PickPosition(decimal pickbareAnzahl, PicklistenPositionForFake position, ArtikelForFake artikel,
        PicklisteForFake pickliste, ArtikelAufWarenLagerPlatzItemForFake artikelAufLagerPlatz, int boxPlatzKey)
    {
        // A position counts as InBox when it goes into a cart box (key above zero),
        // otherwise as Gepickt.
        if (pickbareAnzahl >= position.PickAnzahl)
        {
            position.Status = boxPlatzKey > 0 ? PicklistenPositionStatus.InBox : PicklistenPositionStatus.Gepickt;
            pickliste.ArtikelMengeGepickt += position.PickAnzahl;
        }
        else if (artikel.IsChargeOrMhdArtikel())
        {
            // For charge or MHD articles, a partial pick splits the position. With PickAnzahl 10
            // and 6 pickable, the original keeps 6 and is marked picked, and a copy for the
            // remaining 4 is inserted directly after it.
            var offen = new PicklistenPositionForFake();
            offen.AssignValuesFrom(position);
            offen.PickAnzahl = position.PickAnzahl - pickbareAnzahl;
            var index = pickliste.Positionen.IndexOf(position) + 1;
            pickliste.Positionen.Insert(index, offen);
            position.PickAnzahl = pickbareAnzahl;
            position.Status = boxPlatzKey > 0 ? PicklistenPositionStatus.InBox : PicklistenPositionStatus.Gepickt;
            pickliste.ArtikelMengeGepickt += position.PickAnzahl;
        }

        var item = new ArtikelAufWarenLagerPlatzItemForFake();
        item.AssignValuesFrom(artikelAufLagerPlatz);
        // A box receives the plain picked count.
        if (boxPlatzKey > 0)
        {
            item.MengeAktuell = Math.Min(position.PickAnzahl, pickbareAnzahl);
            pickliste.Kommissionierwagen.PutInBox(boxPlatzKey, item);
        }
        else
        {
            item.BestellungKey = position.Bestellung.Key;
            // The default cart stores the count times the stock factor, so 3 picked at factor 2.5
            // gives 7.5.
            item.MengeAktuell = Math.Min(position.PickAnzahl, pickbareAnzahl) * item.BestandsFaktor;
            _defaultPickwagen?.Artikel.Add(item);
        }
    }

    private SammelBuchungActionResult CreateActionResult(WarenLagerPlatzForFake zielPlatz,
        List<EinlagerungSuccesfull> erfolgreichGebucht,
        List<ArtikelErrorActionResult> fehlerBeiArtikelEingabe,
        LieferAvisPaketForFake erfolgreichGebuchtesPaket = null)
    {
        return new SammelBuchungActionResult(CreateEinlagerungResult(zielPlatz, erfolgreichGebucht, erfolgreichGebuchtesPaket), fehlerBeiArtikelEingabe);
    }

    private WarenLagerPlatzForFake GetPortPlatz(int portId)
    {
        // First throws when no port place has this AutoStore port id.
        return Lagerplaetze.First(l => l.Typ == LagerPlatzTyp.Port && l.AutoStorePortId == portId);
    }

    private List<WarenLagerPlatzForFake> GetAllAutoStoreBinPlaetze()
    {
        return Lagerplaetze.Where(l => l.Typ == LagerPlatzTyp.Automatikplatz).ToList();
    }

    private AutoStorePortState GetStateForPortPlatz(WarenLagerPlatzForFake portPlatz)
    {
        var state = new AutoStorePortState { Mode = portPlatz.AutoStorePortMode };

        var binId = portPlatz.AutoStoreBinId;
        // Only a bin id above zero attaches a bin. Otherwise Bin stays null, which
        // ValidateAutoStoreWarenBuchung reports as no bin in the port.
        if (binId > 0)
        {
            var binPlatz = GetAutoStoreBinPlatz(binId);

            state.Bin = new AutoStoreBin
            {
                BinId = binId,
                Mode = binPlatz.AutoStoreBinMode,
                WarenLagerPlatz = binPlatz
            };
        }

        return state;
    }

    /// <summary>
    /// Runs the checks in a fixed order and returns the first error found: no bin, bin not open,
    /// wrong bin id unless skipped, bin not on the target place, and finally a missing content
    /// code. None means all checks passed.
    /// </summary>
    public InputErrorCode ValidateAutoStoreWarenBuchung(AutoStorePortState state,
        AutoStoreWarenBuchung autoStoreBuchung,
        int zielplatzId,
        bool requiresContentCode = true,
        bool skipBinIdValidation = false)
    {
        if (state.Bin == null)
        {
            return InputErrorCode.AutoStoreNoBinInPort;
        }

        var bin = state.Bin;
        if (bin.Mode != AutoStoreBinMode.Offen)
        {
            return InputErrorCode.AutoStoreBinNotOpen;
        }

        if (!skipBinIdValidation && bin.BinId != autoStoreBuchung.BinId)
        {
            return InputErrorCode.AutoStoreWrongBinId;
        }

        // A bin without a storage place also counts as not matching.
        if (!(bin.WarenLagerPlatz?.Key.Equals(zielplatzId) ?? false))
        {
            return InputErrorCode.AutoStoreBinDoesNotMatchLagerPlatz;
        }

        if (requiresContentCode)
        {
            // A missing CloseBinOptions or Content counts as -1 and is rejected, while a capacity
            // of 0 passes.
            if ((autoStoreBuchung.CloseBinOptions?.Content?.Capacity ?? -1) < 0)
            {
                return InputErrorCode.AutoStoreContentCodeMissing;
            }
        }

        return InputErrorCode.None;
    }
    #endregion CreateObjects
}
