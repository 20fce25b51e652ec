/*
 * Answers storage-place queries for the mobile warehouse app from the in-memory `DataProvider`
 * inherited from `Service`: lookups by key or name, empty and assigned place proposals, stock-take
 * places, places holding an article, transfer and goods-in places, and alternative picking places.
 * Each public method runs its query inside `DelayedTaskAsync` with the caller's cancellation token
 * and returns the resulting Task. Apart from `GetLagerPlatzByIdAsync`, each method passes its
 * result through `CheckResult` before returning it. The class keeps no state of its own, and list
 * methods page with Skip/Take. Where results are grouped by MHD and charge, paging is applied to
 * the flat per-article entries before grouping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    /// <summary>
    /// Implements `ILagerPlatzService` by reading and projecting the fake data held by the
    /// inherited `DataProvider`; nothing in this class writes data back.
    /// </summary>
    public class LagerPlatzService : Service, ILagerPlatzService
    {
        /// <summary>
        /// Passes all dependencies to the base `Service`, which supplies `DataProvider`,
        /// `DelayedTaskAsync` and `CheckResult`.
        /// </summary>
        public LagerPlatzService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(serviceProvider, settingsData, localizationProvider)
        { }

        /// <summary>
        /// Appends one picking alternative to `warenLagerPlatzes` for every article record on the
        /// place whose key equals the position's article key. A place holding the same article
        /// under two charges therefore yields two entries. The caller owns the list and may have
        /// filled it already.
        /// </summary>
        private void AddWarenLagerPlatzWithMhdChargeToList(WarenLagerPlatzForFake warenLagerPlatzForFake, List<CYLATRO.WMS.MobileApp.Model.Picklisten.AlternativWarenLagerPlatzForPickliste> warenLagerPlatzes, PicklistenPositionForFake position)
        {
            // The article records are not pre-filtered, so every record on the place is checked
            // against the position's article.
            foreach (var artikel in warenLagerPlatzForFake.Artikel)
            {
                if (artikel.Key == position.Artikel.Key)
                {
                    // The quantity comes from `MengenUtils.GetAnzahl` using piece count and
                    // amount. `MatchPicklistenVorlage` is true only when the place type is
                    // `Standard`.
                    warenLagerPlatzes.Add(new CYLATRO.WMS.MobileApp.Model.Picklisten.AlternativWarenLagerPlatzForPickliste
                    {
                        Key = warenLagerPlatzForFake.Key,
                        Name = warenLagerPlatzForFake.Name,
                        Status = warenLagerPlatzForFake.Status,
                        AnzahlAktuell = MengenUtils.GetAnzahl(artikel.StueckzahlAktuell, artikel.MengeAktuell),
                        Charge = artikel.ChargeNummer,
                        Mhd = artikel.Mhd,
                        SubsetNumber = artikel.SubsetNumber,
                        SubsetDimension = artikel.Dimensionen,
                        MatchPicklistenVorlage = warenLagerPlatzForFake.Typ == LagerPlatzTyp.Standard
                    });
                }
            }
        }

        /// <summary>
        /// Unlike the other lookups, a missing key is not passed to `CheckResult`; the task simply
        /// completes with null.
        /// </summary>
        public Task<WarenLagerPlatzAllInfo> GetLagerPlatzByIdAsync(CancellationToken cancellationToken, int lagerplatzId)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var lagerplatz = DataProvider.Lagerplaetze.FirstOrDefault(l => l.Key == lagerplatzId);
                if (lagerplatz != null)
                {
                    // Only key, name, status and type come from the stored place; the maximum
                    // weight and comment are fixed values. The inventory date is one month before
                    // the provider's current date, so it moves with `CurrentDateProvider`.
                    return new WarenLagerPlatzAllInfo()
                    {
                        GewichtMax = 0,
                        Key = lagerplatz.Key,
                        Kommentar = "Kommentar",
                        Name = lagerplatz.Name,
                        Status = lagerplatz.Status,
                        Typ = lagerplatz.Typ,
                        WmsInventurDatum = DataProvider.CurrentDateProvider.Now.AddMonths(-1)
                    };

                }

                return null;
            });
        }


        /// <summary>
        /// Matches the name exactly and case-sensitively, using `string.Equals`.
        /// </summary>
        public Task<WarenLagerPlatz> FindLagerPlatzAsync(CancellationToken cancellationToken, string name, bool checkActive = true)
        {
            return DelayedTaskAsync<WarenLagerPlatz>(cancellationToken, () => {
                var lagerplatz = DataProvider.Lagerplaetze.FirstOrDefault(l => l.Name.Equals(name));
                CheckResult(lagerplatz);
                return lagerplatz;
            });
        }

        /// <summary>
        /// Same name lookup as `FindLagerPlatzAsync`, but also rejects a place whose stock adds up
        /// to zero.
        /// </summary>
        public Task<WarenLagerPlatz> FindLagerPlatzMitBestandAsync(CancellationToken cancellationToken, string name)
        {
           return DelayedTaskAsync<WarenLagerPlatz>(cancellationToken, () => {
                var lagerplatz = DataProvider.Lagerplaetze.FirstOrDefault(l => l.Name.Equals(name));

                // The value returned by `CheckResult` replaces the lookup result and is the one
                // used for the stock check below.
                lagerplatz = CheckResult(lagerplatz);

                // Sums `MengeAktuell` over all article records on the place. A place with no
                // articles sums to zero and so also reaches the exception.
                if (MengenUtils.IsZero(lagerplatz.Artikel.Sum(a => a.MengeAktuell)))
                {
                    throw new DataProviderException("Kein passender Bestand auf Lagerplatz gefunden");
                }

                return lagerplatz;
            });
        }

        /// <summary>
        /// Proposes empty normal places for storing an article. `attendSort` is not used in this
        /// body.
        /// </summary>
        public Task<List<EmptyWarenLagerPlatzVorschlag>> GetAllEmptyWarenLagerPlatzAsync(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10, bool attendSort = false)
        {
            return DelayedTaskAsync(cancellationToken, () => {
                var platzes = new List<EmptyWarenLagerPlatzVorschlag>();

                // A place counts as empty only when its article list has no entries. Paging is
                // applied to the empty places in provider order, so `start` 10 with `length` 10
                // yields the 11th to 20th empty place.
                foreach (var lagerplatz in DataProvider.GetNormalLagerplaetze()
                    .Where(l => !l.Artikel.Any()).Skip(start).Take(length))
                {
                    var platz = new EmptyWarenLagerPlatzVorschlag();
                    platz.AssignValuesFrom(lagerplatz);

                    // Flags the place as a default place when the article appears among its
                    // `VorgabeArtikel`.
                    platz.IsVorgabe = lagerplatz.VorgabeArtikel.Any(va => va.Key == artikelId);
                    platz.IsPlatzWoArtikelLag = lagerplatz.Key == 7 && artikelId == 1;
                    platzes.Add(platz);
                }

                CheckResult(platzes);
                return platzes;
            });
        }

        /// <summary>
        /// Lists normal places that hold the given article, with current and reserved quantities
        /// per MHD and charge.
        /// </summary>
        public Task<List<AssignedWarenLagerPlatzVorschlag>> GetAllAssignedWarenLagerPlatzAsync(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10)
        {
            return DelayedTaskAsync(cancellationToken, () => {
                var platzes = new List<AssignedWarenLagerPlatzVorschlagWithMhdCharge>();

                foreach (var lagerplatz in DataProvider.GetNormalLagerplaetze())
                {
                    // One entry is produced per matching article record, so a place can contribute
                    // several entries.
                    foreach (var a in lagerplatz.Artikel.Where(a => a.Key == artikelId))
                    {
                        var platz = new AssignedWarenLagerPlatzVorschlagWithMhdCharge();
                        platz.AssignValuesFrom(lagerplatz);

                        platz.AnzahlAktuell = MengenUtils.GetAnzahl(a.StueckzahlAktuell, a.MengeAktuell);
                        // The reserved quantity comes from the quantities already on pick lists.
                        platz.AnzahlReserviert = MengenUtils.GetAnzahl(a.StueckzahlAufPickliste, a.MengeAufPickliste);
                        platz.Charge = a.ChargeNummer;
                        platz.Mhd = a.Mhd;
                        platz.IsVorgabe = lagerplatz.VorgabeArtikel.Any(va => va.Key == artikelId);
                        platzes.Add(platz);
                    }
                }

                CheckResult(platzes);
                // Skip/Take counts individual stock entries, not the grouped results. A page of 10
                // entries can therefore yield fewer than 10 items if grouping merges some of them.
                return GroupedWarenLagerPlatzArtikelWithMhdCharge.GroupArtikelMitMhdChargeInfos<AssignedWarenLagerPlatzVorschlag>(platzes.Skip(start).Take(length));
            });
        }

        public Task<Kommissionierwagen> GetKommissionierwagenByNameAsync(CancellationToken cancellationToken, string name)
        {
            return DelayedTaskAsync<Kommissionierwagen>(cancellationToken, () => {
                // Picking trolleys are matched by exact name.
                var wagen = DataProvider.Kommissionierwagen.FirstOrDefault(k => k.Name == name);
                CheckResult(wagen);
                return wagen;
            });
        }

        public Task<List<Kommissionierwagen>> GetAllKommissionierwagenAsync(CancellationToken cancellationToken)
        {
            return DelayedTaskAsync(cancellationToken, () => {
                var wagen = DataProvider.Kommissionierwagen.Select(k => k as Kommissionierwagen).ToList();
                CheckResult(wagen);
                return wagen;
            });
        }



        /// <summary>
        /// Returns one page of the places belonging to a stock-take, with counted and expected
        /// article totals per place.
        /// </summary>
        public Task<List<WarenLagerPlatzInventur>> GetAllWarenLagerPlatzByInventurAsync(CancellationToken cancellationToken, int inventurId, int start = 0, int length = 10)
        {
            return DelayedTaskAsync(cancellationToken, () => {
                // Only stock-takes up to the Gezaehlt state are served; a later status is treated
                // as not found.
                var inventur = DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Gezaehlt);
                // The stock-take returned by `CheckResult` is the one whose places are read below.
                inventur = CheckResult(inventur);

                // Places are ordered by their counted flag and then by name before paging, so page
                // boundaries follow that order.
                var plaetze = inventur.Plaetze.OrderBy(p => p.InventurGezaehlt).ThenBy(p => p.Name).Skip(start).Take(length)
                    .Select(p => 
                    {
                        var platz = new WarenLagerPlatzInventur();
                        platz.AssignValuesFrom(p);
                        platz.InvGezaehlt = p.InventurGezaehlt;
                        // The actual count is the number of counted articles that
                        // `GetGezaehlteArtikelAufPlatz` returns for this stock-take and place.
                        platz.IstMenge = DataProvider.GetGezaehlteArtikelAufPlatz(inventur, p).Count(a => a.InvGezaehlt);
                        // The expected count is the number of article records on the place, not a
                        // quantity.
                        platz.SollMenge = p.Artikel.Count;
                        return platz;
                    }).ToList();
                CheckResult(plaetze);
                return plaetze;
            });
        }

        /// <summary>
        /// Searches every place in `DataProvider.Lagerplaetze`, not only normal ones, and keeps
        /// each place's type in the result.
        /// </summary>
        public Task<List<GroupedWarenLagerPlatzArtikelWithMhdCharge>> GetAllWarenLagerPlatzByArtikelAsync(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10)
        {
            return DelayedTaskAsync(cancellationToken, () => {
                var lagerplaetze = DataProvider.Lagerplaetze;
                var platzes = new List<WarenLagerPlatzArtikelWithMhdCharge>();

                foreach (var lagerplatz in lagerplaetze)
                {
                    foreach (var a in lagerplatz.Artikel.Where(a => a.Key == artikelId))
                    {
                        platzes.Add(new WarenLagerPlatzArtikelWithMhdCharge
                        {
                            Key = lagerplatz.Key,
                            Name = lagerplatz.Name,
                            Status = lagerplatz.Status,
                            AnzahlAktuell = MengenUtils.GetAnzahl(a.StueckzahlAktuell, a.MengeAktuell),
                            Typ = lagerplatz.Typ,
                            Charge = a.ChargeNummer,
                            Mhd = a.Mhd,
                            SubsetNumber = a.SubsetNumber,
                            SubsetDimension = a.Dimensionen
                        });
                    }
                }

                CheckResult(platzes);
                // As with the assigned proposals, paging counts flat entries before they are
                // grouped by MHD and charge.
                return GroupedWarenLagerPlatzArtikelWithMhdCharge.GroupArtikelMitMhdChargeInfos<GroupedWarenLagerPlatzArtikelWithMhdCharge>(platzes.Skip(start).Take(length));
            });
        }

        public Task<List<WarenLagerPlatzWithMenge>> GetAllUmlagerungsPlatzAsync(CancellationToken cancellationToken)
        {
            return DelayedTaskAsync(cancellationToken, () => {
                // Transfer places include both the `Umlagerungsplatz` and `Rollband` types.
                var plaetze = DataProvider.GetLagerplaetzeByTyp(LagerPlatzTyp.Umlagerungsplatz, LagerPlatzTyp.Rollband);
                CheckResult(plaetze);
                // Sorting by name happens after `CheckResult` and replaces the list reference that
                // is returned.
                plaetze = plaetze.OrderBy(x => x.Name).ToList();
                return plaetze;
            });
        }

        /// <summary>
        /// Searches the same two place types as `GetAllUmlagerungsPlatzAsync`, matching the name
        /// exactly.
        /// </summary>
        public Task<WarenLagerPlatzWithMenge> GetUmlagerungsPlatzAsync(CancellationToken cancellationToken, string name)
        {
            return DelayedTaskAsync(cancellationToken, () => {
                var warenLagerPlatz = DataProvider.GetLagerplaetzeByTyp(LagerPlatzTyp.Umlagerungsplatz, LagerPlatzTyp.Rollband).FirstOrDefault(l => l.Name == name);
                CheckResult(warenLagerPlatz);
                return warenLagerPlatz;
            });
        }

        public Task<List<WarenLagerPlatzWithMenge>> GetAllWarenEingangsPlatzAsync(CancellationToken cancellationToken)
        {
            return DelayedTaskAsync(cancellationToken, () => {
                // Goods-in places include `Wareneingang` and `Rollband`. The list is returned in
                // provider order, unlike the transfer list.
                var plaetze = DataProvider.GetLagerplaetzeByTyp(LagerPlatzTyp.Wareneingang, LagerPlatzTyp.Rollband);
                CheckResult(plaetze);
                return plaetze;
            });
        }

        public Task<WarenLagerPlatzWithMenge> GetWarenEingangsPlatzAsync(CancellationToken cancellationToken, string name)
        {
            return DelayedTaskAsync(cancellationToken, () => {
                // Uses the same type filter as `GetAllWarenEingangsPlatzAsync`, with an exact name
                // match.
                var warenLagerPlatz = DataProvider.GetLagerplaetzeByTyp(LagerPlatzTyp.Wareneingang, LagerPlatzTyp.Rollband).FirstOrDefault(l => l.Name == name);
                CheckResult(warenLagerPlatz);
                return warenLagerPlatz;
            });
        }

        /// <summary>
        /// Finds places other than the position's own place that hold the position's article, as
        /// alternatives for picking.
        /// </summary>
        public Task<List<LagerPlatzForKommissionierung>> WarenLagerPlatzForKommissionierungAsync(CancellationToken cancellationToken, int picklistenPosId, int start, int length)
        {
            return DelayedTaskAsync(cancellationToken, () => {
                // The position is searched across the positions of all pick lists, and the first
                // key match is used.
                var position = DataProvider.Picklisten.SelectMany(p => p.Positionen).FirstOrDefault(pos => pos.Key == picklistenPosId);
                var platzes = new List<AlternativWarenLagerPlatzForPickliste>();

                // An unknown position leaves the list empty, and that empty list still goes
                // through `CheckResult`.
                if (position != null)
                {
                    // The position's assigned place is excluded by key, so only other places are
                    // offered.
                    foreach (var lagerplatz in DataProvider.Lagerplaetze.Where(l => l.Artikel.Any(a => a.Key == position.Artikel.Key) && l.Key != position.WarenLagerPlatzKey))
                    {
                        AddWarenLagerPlatzWithMhdChargeToList(lagerplatz, platzes, position);
                    }
                }

                CheckResult(platzes);
                return GroupedWarenLagerPlatzArtikelWithMhdCharge.GroupArtikelMitMhdChargeInfos<LagerPlatzForKommissionierung>(platzes.Skip(start).Take(length));
            });
        }

        /// <summary>
        /// Looks up a single place by name for a pick position. Unlike the key-based variant, the
        /// position's own place is not excluded here.
        /// </summary>
        public Task<List<LagerPlatzForKommissionierung>> WarenLagerPlatzForKommissionierungByNameAsync(CancellationToken cancellationToken, int picklistenPosId, string name, int start, int length)
        {
            return DelayedTaskAsync(cancellationToken, () => {
                var position = DataProvider.Picklisten.SelectMany(p => p.Positionen).FirstOrDefault(pos => pos.Key == picklistenPosId);
                var platzes = new List<AlternativWarenLagerPlatzForPickliste>();
                
                if (position != null)
                {
                    // Both names are lowered before comparing, so "A-01" and "a-01" match. Only
                    // the first matching place is used.
                    var lagerplatz = DataProvider.Lagerplaetze.FirstOrDefault(l => l.Name.ToLower().Equals(name.ToLower()));

                    if (lagerplatz != null)
                    {
                        AddWarenLagerPlatzWithMhdChargeToList(lagerplatz, platzes, position);
                    }
                }

                CheckResult(platzes);
                // Paging still applies to the flat entries from the helper before they are
                // grouped.
                return GroupedWarenLagerPlatzArtikelWithMhdCharge.GroupArtikelMitMhdChargeInfos<LagerPlatzForKommissionierung>(platzes.Skip(start).Take(length));
            });
        }

        public Task<List<WarenLagerPlatzWithMenge>> GetWarenLagerPlatzWithSameMhdChargeAsync(CancellationToken cancellationToken, int artikelId, DateTime mhd, string charge, int start, int length)
        {
            return DelayedTaskAsync(cancellationToken, () => {
                // `First` throws `InvalidOperationException` when no article has this key, so that
                // case is never passed to `CheckResult`.
                var artikel = DataProvider.ArtikelList.First(a => a.Key == artikelId);
                // The MHD and charge matching is done by
                // `DataProvider.GetWarenLagerPlatzWithSameMhdCharge`. Only paging and
                // materialising to a list happen here.
                var plaetze = DataProvider.GetWarenLagerPlatzWithSameMhdCharge(artikel, mhd, charge).Skip(start).Take(length).ToList();
                CheckResult(plaetze);
                return plaetze;
            });
        }
    }
}
