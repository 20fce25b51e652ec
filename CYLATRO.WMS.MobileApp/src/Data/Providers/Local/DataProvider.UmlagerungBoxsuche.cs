/*
 * Simulates warehouse stock bookings and box lookups against in-memory place, article, wagon and
 * box collections held by the partial DataProvider. Article-wise transfers and whole-place
 * transfers each validate an optional AutoStore port first, move quantities from the source place
 * to the target place, and only then close the bin and optionally request the next one. Plus
 * bookings convert a piece count into a quantity and add it to a new or existing article entry on
 * a place. The box helpers search the boxes of every Kommissionierwagen first and BoxenPlatz last,
 * so a match on a wagon wins over one in BoxenPlatz.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Moves each listed article separately and collects one success or one error per list
        /// index, so a failing article does not stop the others. Source and target are resolved
        /// with First, which throws when a key is missing, before any AutoStore check runs.
        /// </summary>
        public SammelBuchungActionResult PerformUmlagerung(int quellplatzId, int zielplatzId, SammelWarenBuchung umlagerung,
                                                       bool ignoreWarnings, string benutzer)
        {
            var quellplatzForFake = Lagerplaetze.First(l => l.Key.Equals(quellplatzId));
            var zielplatzForFake = Lagerplaetze.First(l => l.Key.Equals(zielplatzId));
            // A target place named "20" is rejected before any article is looked at.
            if (zielplatzForFake.Name == "20")
            {
                return new SammelBuchungActionResult(InputErrorCode.LagerplatzNotFound);
            }
            if(umlagerung.AutoStoreWarenBuchung != null)
            {
                AutoStoreWarenBuchung autoStoreData = umlagerung.AutoStoreWarenBuchung;
                // When the port state is not an AutoStorePortState, the caller gets null instead
                // of an error result.
                if (GetPortState(autoStoreData.PortId) is not AutoStorePortState state)
                {  
                    return null;
                }

                // Any code other than None aborts the whole transfer before stock is touched.
                InputErrorCode validationResult = ValidateAutoStoreWarenBuchung(state, autoStoreData, zielplatzId);
                if (validationResult != InputErrorCode.None)
                {
                    return new SammelBuchungActionResult(validationResult);
                }
            }
            var eingelagerteArtikel = new List<EinlagerungSuccesfull>();
            var artikelErrors = new List<ArtikelErrorActionResult>();
            // The index is kept in every success and error entry so the caller can map results
            // back to its input list.
            for (var itemListIndex = 0; itemListIndex < umlagerung.Artikel.Count; itemListIndex++)
            {
                WarenBuchungArtikelInfoWithArtikelKey artikelInfo = umlagerung.Artikel[itemListIndex];
                ArtikelForFake artikelForFake = ArtikelList.First(a => a.Key.Equals(artikelInfo.Key));
                // Only MHD articles are checked; an MHD before today's date records MhdExceeded
                // and skips the item without changing stock.
                if (artikelForFake.IsMhdArtikel && artikelInfo.Mhd < CurrentDateProvider.Today.Date)
                {
                    var artikelError = new ArtikelError
                    {
                        ListIndex = itemListIndex,
                        Key = artikelInfo.Key,
                        ErrorText = "MHD überschritten",
                        ErrorRessource = "MHD_exceeded"
                    };
                    artikelErrors.Add(new ArtikelErrorActionResult(artikelError, InputErrorCode.MhdExceeded));
                    continue;
                }
                // The helper is handed artikelErrors, the target place and the source key; when it
                // reports true the item is skipped.
                if(SetMhdChargeHomogeneousError(ignoreWarnings, benutzer, zielplatzForFake, artikelInfo, itemListIndex, artikelErrors, quellplatzId))
                {
                    continue;
                }

                // The source entry must match key, charge, MHD and subset number; no match records
                // a StockError naming article and source place.
                ArtikelAufWarenLagerPlatzItemForFake artikelAufLagerplatz = GetArtikelAufWarenLagerPlatz(
                    quellplatzForFake, artikelForFake, artikelInfo.Charge, artikelInfo.Mhd, artikelInfo.SubsetNumber);
                if (artikelAufLagerplatz == null)
                {
                    var artikelError = new ArtikelError
                    {
                        ListIndex = itemListIndex,
                        Key = artikelInfo.Key,
                        ErrorText = artikelForFake.Name + " liegt nicht auf " + quellplatzForFake.Name,
                        ErrorRessource = "Stock_error"
                    };
                    artikelErrors.Add(new ArtikelErrorActionResult(artikelError, InputErrorCode.StockError));
                }
                else
                {
                    decimal menge = GetMengeFromStueckzahl(artikelForFake, artikelInfo.Stueckzahl,
                                                                 artikelAufLagerplatz.SubsetValues);

                    // The quantity returned by RemoveArtikel, not the requested menge, is what
                    // gets credited to the target and reported.
                    decimal eingelagerteMenge = quellplatzForFake.RemoveArtikel(artikelAufLagerplatz, menge, true);

                    // The target entry is reused or created with the same charge, MHD and the
                    // source entry's subset values, so split quantities keep their subset layout.
                    ArtikelAufWarenLagerPlatzItemForFake targetArtikelAufLagerplatz = GetOrCreateArtikelAufWarenLagerPlatz(
                        zielplatzForFake, artikelForFake, artikelInfo.Charge, artikelInfo.Mhd,
                        artikelAufLagerplatz.SubsetValues, artikelInfo.SubsetNumber);
                    targetArtikelAufLagerplatz.MengeAktuell += eingelagerteMenge;
                    eingelagerteArtikel.Add(new EinlagerungSuccesfull
                    {
                        ListIndex = itemListIndex,
                        ArtikelKey = artikelForFake.Key,
                        ArtikelNummer = artikelForFake.Nummer,
                        Menge = eingelagerteMenge,
                        Stueckzahl = artikelForFake.IsTeilmengenArtikel
                                                 ? eingelagerteMenge / targetArtikelAufLagerplatz.BestandsFaktor
                                                 : decimal.Zero
                    });
                }
            }
            // The bin is closed only when no article failed; stock moved for successful articles
            // stays moved either way.
            if (!artikelErrors.Any())
            {
                if (umlagerung.AutoStoreWarenBuchung != null)
                {
                    AutoStoreWarenBuchung autoStoreData = umlagerung.AutoStoreWarenBuchung;
                    // A null from CloseBin or RequestBin makes the method return null, after stock
                    // has already been moved.
                    if (CloseBin(autoStoreData.PortId, autoStoreData.CloseBinOptions) == null)
                    {
                        return null;
                    }

                    // A next bin is requested only when NextBinOptions is set, and only after the
                    // current bin was closed.
                    if (autoStoreData.NextBinOptions is { } nextBinOptions)
                    {
                        if (RequestBin(autoStoreData.PortId, nextBinOptions) == null)
                        {
                            return null;
                        }
                    }
                }
            }

            // Both lists are passed on so the result can carry partial success together with the
            // per-article errors.
            return CreateActionResult(zielplatzForFake, eingelagerteArtikel, artikelErrors);
        }

        /// <summary>
        /// Moves the whole content of the source place to the target at once; unlike
        /// PerformUmlagerung, the AutoStore check runs before the places are resolved.
        /// </summary>
        public PlatzWarenBuchungActionResult PerformPlatzUmlagerung(int quellplatzId, int zielplatzId,
                                                                    PlatzWarenBuchung platzWarenBuchung, bool ignoreWarnings,
                                                                    string benutzer)
        {
            if(platzWarenBuchung.AutoStoreWarenBuchung != null)
            {
                AutoStoreWarenBuchung autoStoreData = platzWarenBuchung.AutoStoreWarenBuchung;
                if (GetPortState(autoStoreData.PortId) is not AutoStorePortState state)
                {  
                    return null;
                }

                InputErrorCode validationResult = ValidateAutoStoreWarenBuchung(state, autoStoreData, zielplatzId);
                if (validationResult != InputErrorCode.None)
                {
                    return new PlatzWarenBuchungActionResult(validationResult);
                }
            }
            var quellplatzForFake = Lagerplaetze.First(l => l.Key == quellplatzId);
            var zielplatzForFake = Lagerplaetze.First(l => l.Key == zielplatzId);
            // The homogeneity checks run only for the user "sortenreinEinlagern", when warnings
            // are not ignored and the target is a Standard, Regalplatz or Palettenplatz place.
            if (benutzer == "sortenreinEinlagern" && !ignoreWarnings
                && zielplatzForFake.Typ
                            .In(LagerPlatzTyp.Standard,
                                LagerPlatzTyp.Regalplatz,
                                LagerPlatzTyp.Palettenplatz))
            {
                var sourceArtikelWithMhdChargeList =
                    quellplatzForFake.Artikel.Where(a => a.IsMhdArtikel || a.IsChargeArtikel).ToList();
                if (sourceArtikelWithMhdChargeList.Count > 0)
                {
                    // Source entries with MHD or charge are grouped by article key; two or more
                    // entries for one key mean mixed MHD/charge and raise PostDifferentMhdCharge.
                    foreach (var artikel in sourceArtikelWithMhdChargeList.GroupBy(a => a.Key))
                    {
                        if (artikel.Count() > 1)
                        {
                            throw new ForbiddenContentException(
                                "Es wird versucht verschiedene MHD/Charge auf einmal umzulagern.")
                            {Index = "PostDifferentMhdCharge"};
                        }

                        var artikelInfo = artikel.First();
                        var artikelWithSameKey =
                            zielplatzForFake.Artikel.Where(m => m.Key == artikel.Key).ToArray();

                        // A target entry with the same key matches when MHD is equal or not
                        // tracked and charge is equal or not tracked; e.g. a charge-only article
                        // with the same charge matches regardless of MHD.
                        if (!artikelWithSameKey.Any(m =>
                                (!m.IsMhdArtikel || m.Mhd == artikelInfo.Mhd)
                                && (!m.IsChargeArtikel || m.ChargeNummer == artikelInfo.ChargeNummer)))
                        {
                            // A same-key entry on the target that did not match means a different
                            // MHD/charge is already there.
                            if (artikelWithSameKey.Any())
                            {
                                throw new ForbiddenContentException(
                                        "Es existiert bereits ein anderes MHD/Charge auf dem Platz.")
                                    {Index = "OtherMhdChargeExist"};
                            }

                            // With no same-key entry on the target, any other place holding this
                            // MHD/charge, or the source itself holding less in total than this
                            // entry, raises MhdChargeExist.
                            if (GetWarenLagerPlatzWithSameMhdCharge(artikelInfo, artikelInfo.Mhd, artikelInfo.ChargeNummer)
                                .Any(p => (p.Key != quellplatzId) || (p.MengeGesamt < artikelInfo.MengeAktuell)))
                            {
                                throw new ForbiddenContentException(
                                        "Die gleiche MHD/Charge existiert bereits auf einem anderen Platz.")
                                    {Index = "MhdChargeExist"};
                            }
                        }
                    }
                }
            }
            // The reported quantity excludes what is reserved on pick lists, e.g. 10 on hand with
            // 3 on a pick list counts as 7, although every entry is moved.
            var menge = quellplatzForFake.Artikel.Sum(a => a.MengeAktuell - a.MengeAufPickliste);
            // Entries are appended to the target before the source list is cleared; clearing first
            // would leave nothing to move.
            zielplatzForFake.Artikel.AddRange(quellplatzForFake.Artikel);
            quellplatzForFake.Artikel.Clear();
            // Bin handling follows the move, so a null from CloseBin or RequestBin returns null
            // with the stock already on the target.
            if (platzWarenBuchung.AutoStoreWarenBuchung != null)
            {
                AutoStoreWarenBuchung autoStoreData = platzWarenBuchung.AutoStoreWarenBuchung;
                if (CloseBin(autoStoreData.PortId, autoStoreData.CloseBinOptions) == null)
                {
                    return null;
                }

                if (autoStoreData.NextBinOptions is { } nextBinOptions)
                {
                    if (RequestBin(autoStoreData.PortId, nextBinOptions) == null)
                    {
                        return null;
                    }
                }
            }

            return new PlatzWarenBuchungActionResult(
                                                     new PlatzWarenBuchungSuccessfull
                                                     {
                                                         WarenLagerPlatzKey = zielplatzId,
                                                         Menge              = menge
                                                     }, menge);
        }

        /// <summary>
        /// Resolves the article by name and builds subset values from targetMengen only for
        /// Teilmengen articles; others pass null to the overload doing the booking.
        /// </summary>
        public void PerformPlusbuchung(string lagerPlatzName, string artikelName, decimal quantity, string chargeNummer = null,
                                       DateTime? mhd = default, decimal[] targetMengen = null)
        {
            var artikelForFake = ArtikelList.First(a => a.Name == artikelName);
            List<ArtikelSubsetValue> subsetValuesList = null;
            if (artikelForFake.IsTeilmengenArtikel)
            {
                subsetValuesList = CreateSubsetValuesFromValues(artikelForFake, targetMengen).ToList();
            }
            PerformPlusbuchung(lagerPlatzName, artikelForFake, quantity, chargeNummer, mhd, subsetValuesList);
        }

        /// <summary>
        /// Books a single article onto a place and returns its totals after the booking; failures
        /// are thrown instead of returned as error codes.
        /// </summary>
        public WarenBuchungSuccessfull PerformPlusbuchung(int lagerPlatzKey, SingleWarenBuchung warenBuchung)
        {
            var result = new WarenBuchungSuccessfull();
            WarenLagerPlatzForFake lagerforFake = Lagerplaetze.First(l => l.Key.Equals(lagerPlatzKey));
            // A place named "20" throws DataProviderException rather than returning an error
            // result.
            if (lagerforFake.Name == "20")
            {
                throw new DataProviderException("Lagerplatz nicht gefunden!");
            }
            else
            {
                result.WarenLagerPlatzKey = lagerforFake.Key;
                result.WarenLagerPlatzName = lagerforFake.Name;
            }

            WarenBuchungArtikelInfoWithSeriennummer artikelInfo = warenBuchung.ArtikelInfo;
            ArtikelForFake artikelForFake = ArtikelList.First(a => a.Key.Equals(artikelInfo.Key));
            // An MHD article with an MHD before today throws ForbiddenContentException and nothing
            // is booked.
            if (artikelForFake.IsMhdArtikel && artikelInfo.Mhd < CurrentDateProvider.Today.Date)
            {
                throw new ForbiddenContentException("MHD überschritten");
            }
            result.ArtikelKey = artikelForFake.Key;
            result.ArtikelNummer = artikelForFake.Nummer;
            // The piece count is turned into a quantity using the subset values sent with the
            // booking, not those of an existing entry.
            var menge = GetMengeFromStueckzahl(artikelForFake, artikelInfo.Stueckzahl, artikelInfo.SubsetValues);

            // A matching entry on the place is reused or created, so repeated bookings with the
            // same charge, MHD and subsets add to one entry.
            ArtikelAufWarenLagerPlatzItemForFake artikelAufLagerplatz = GetOrCreateArtikelAufWarenLagerPlatz(lagerforFake,
                artikelForFake, artikelInfo.Charge, artikelInfo.Mhd, artikelInfo.SubsetValues);
            artikelAufLagerplatz.MengeAktuell += menge;
            // The result reports the entry's totals after adding, not the booked amount alone.
            result.MengeAktuell = artikelAufLagerplatz.MengeAktuell;
            result.StueckzahlAktuell = artikelAufLagerplatz.StueckzahlAktuell;
            return result;
        }

        /// <summary>
        /// Looks up a box by key across wagons and BoxenPlatz; returns null when none matches.
        /// </summary>
        public WarenLagerPlatzForFake GetBox(int id)
        {
            return GetBox(b => b.Key == id);
        }

        /// <summary>
        /// Each wagon is wrapped in a new place object carrying its key, name and Boxen so
        /// GetBoxAllInfo can treat it like BoxenPlatz.
        /// </summary>
        public BoxPlatzAllInfo GetBoxPlatzAllInfo(Func<WarenLagerPlatzForFake, bool> selector)
        {
            foreach (var wagen in Kommissionierwagen)
            {
                var box = GetBoxAllInfo(new WarenLagerPlatzForFake
                {
                    Key = wagen.Key,
                    Name = wagen.Name,
                    Boxen = wagen.Boxen
                }, selector);

                // The first wagon giving a non-null result wins; BoxenPlatz is asked only when no
                // wagon matched.
                if (box is not null)
                {
                    return box;
                }
            }

            return GetBoxAllInfo(BoxenPlatz, selector);
        }

        /// <summary>
        /// Returns the first matching box, checking the wagons in order and then BoxenPlatz; null
        /// when nothing matches.
        /// </summary>
        public WarenLagerPlatzForFake GetBox(Func<WarenLagerPlatzForFake, bool> selector)
        {
            foreach (var wagen in Kommissionierwagen)
            {
                var box = wagen.Boxen.FirstOrDefault(selector);

                if (box is not null)
                {
                    return box;
                }
            }

            return BoxenPlatz.Boxen.FirstOrDefault(selector);
        }

        /// <summary>
        /// Collects every matching box, wagon boxes first and BoxenPlatz boxes last; a null
        /// Kommissionierwagen or BoxenPlatz is skipped, so the result may be empty but is never
        /// null.
        /// </summary>
        public List<WarenLagerPlatzForFake> GetBoxen(Func<WarenLagerPlatzForFake, bool> selector)
        {
            List<WarenLagerPlatzForFake> boxes = new List<WarenLagerPlatzForFake>();
            if (Kommissionierwagen != null)
            {
                boxes.AddRange(
                               Kommissionierwagen.SelectMany(wagen => wagen.Boxen.Where(selector)));
            }

            if (BoxenPlatz != null)
            {
                boxes.AddRange(BoxenPlatz.Boxen.Where(selector));
            }

            return boxes;
        }

        /// <summary>
        /// Same order as GetBoxen, but each hit records the name of the wagon or of BoxenPlatz that
        /// holds it, with the box name as BoxPlatzId.
        /// </summary>
        public List<BoxPlatzSearchResult> GetBoxenSearchResult(Func<WarenLagerPlatzForFake, bool> selector)
        {
            List<BoxPlatzSearchResult> boxes = new List<BoxPlatzSearchResult>();
            foreach (var wagen in Kommissionierwagen)
            {
                boxes.AddRange(from box in wagen.Boxen.Where(selector)
                               select new BoxPlatzSearchResult
                               {
                                   Key = box.Key,
                                   BoxPlatzId = box.Name,
                                   WarenlagerPlatz = wagen.Name
                               });
            }

            boxes.AddRange(from box in BoxenPlatz.Boxen.Where(selector) select new BoxPlatzSearchResult
                {
                    Key = box.Key,
                    BoxPlatzId = box.Name,
                    WarenlagerPlatz = BoxenPlatz.Name
                }
            );

            return boxes;
        }
    }
}
