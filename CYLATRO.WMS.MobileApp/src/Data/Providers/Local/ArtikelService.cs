/*
 * Answers article queries for the warehouse app from the collections exposed by the inherited
 * DataProvider. It covers open and already stored order lines, stock on a storage place or box,
 * inventory differences, order positions with their returns, and subset (Teilmengen) stock. Every
 * public method runs its work inside the inherited DelayedTaskAsync with the caller's cancellation
 * token, and most pass their result through CheckResult before returning it. Paging is done in
 * memory with Skip(start).Take(length) after the full list is built; where a method groups
 * afterwards, length counts rows before grouping. Shared private helpers turn % markers into a
 * match mode, build per-order rows that the supplier-wide methods fetch unpaged and merge, and
 * attach a note for one user name. ChangeArtikelDetailsAsync and the note filling write into the
 * provider's objects, so later calls see those changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;

using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Data.Services;
using ServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class ArtikelService : Service, IArtikelService
    {
        /// <summary>
        /// Passes its dependencies to the base Service and adds no state of its own; every member
        /// reads DataProvider on each call.
        /// </summary>
        public ArtikelService(ServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
        {
        }

        /// <summary>
        /// Attaches a single fixed note to each article in the list, but only when the current user
        /// name equals the literal checked below; for any other user the list is left untouched.
        /// </summary>
        private void FillArtikelWithHinweise<T>(List<T> list) where T : Artikel
        {
            if (CurrentUserName() != "hinweise")
                return;

            foreach (var artikel in list)
            {
                var hinweise = new Hinweis
                {
                    Content = "Bitte Aufkleber anbringen."
                };
                // Replaces any Hinweise the article already had. The list holds the same instances
                // the callers return (and, for unfiltered open order lines, the order's own
                // entries), so the note stays on those objects after the call.
                artikel.Hinweise = new List<Hinweis> { hinweise };
            }
        }


        /// <summary>
        /// Builds one row per pair of order line and storage place that has stock booked in for
        /// that order, with MengeAktuell holding the summed booked-in pieces. The supplier-wide
        /// method calls it with start 0 and length Int32.MaxValue to get every row before it merges
        /// them.
        /// </summary>
        private List<ArtikelWarehoused> FindAllWarehousedArtikelFromBestellungInternal(int bestellungId,
            int start, int length)
        {
            List<ArtikelWarehoused> artikelList = new List<ArtikelWarehoused>();

            // Filters instead of looking up a single order, so an unknown bestellungId yields an
            // empty list rather than an exception.
            foreach (var bestellung in DataProvider.LieferantenBestellungen.Where(b => b.Key == bestellungId))
            {
                foreach (var artikelFromBestellungDto in bestellung.Artikel)
                {
                    foreach (var lagerPlatz in DataProvider.Lagerplaetze)
                    {
                        // A place is only considered if it currently lists the article at all;
                        // places without it are skipped before the Einlagerungen are searched.
                        var hasArtikel = lagerPlatz.Artikel.FirstOrDefault(a => a.Key.Equals(artikelFromBestellungDto.Key)) != null;
                        if (!hasArtikel)
                            continue;

                        // Only Einlagerungen of this order, on this place, that contain this
                        // article count; Einlagerungen of other orders on the same place are
                        // ignored.
                        var einlagerungenAufPlatz = DataProvider.Einlagerungen.Where(e => e.LieferantenBestellungKey.Equals(bestellung.Key) && e.WarenLagerPlatzKey.Equals(lagerPlatz.Key) &&
                            e.Artikel.Any(a => a.Key.Equals(artikelFromBestellungDto.Key))).ToList();
                        var einlagerungenForArtikel = einlagerungenAufPlatz.Any();
                        if (!einlagerungenForArtikel)
                            continue;

                        // First cannot fail here because the Where above already required each
                        // Einlagerung to contain an entry with this article key.
                        var einlagerungenInfosForArtikel = einlagerungenAufPlatz.Select(e => e.Artikel.First(a => a.Key.Equals(artikelFromBestellungDto.Key)));

                        var result = new ArtikelWarehoused();
                        result.AssignValuesFrom(artikelFromBestellungDto);

                        // For example, two Einlagerungen on the place with Stueckzahl 3 and 4 for
                        // the article give MengeAktuell 7. If one Einlagerung holds the article
                        // twice, only its first entry is counted.
                        result.MengeAktuell = einlagerungenInfosForArtikel.Sum(e => e.Stueckzahl);

                        result.LagerPlatzName = lagerPlatz.Name;
                        result.LagerPlatzKey = lagerPlatz.Key;

                        artikelList.Add(result);
                    }
                }
            }

            // Paging runs over the whole row list, so start and length count order-line/place
            // rows, not orders or articles.
            return artikelList.Skip(start).Take(length).ToList();
        }

        /// <summary>
        /// Returns the order's lines whose delivered quantity is still below the ordered quantity,
        /// optionally narrowed to the articles an exact keyword search finds, then pages the result
        /// and adds notes to that page.
        /// </summary>
        private List<ArtikelFromBestellung> FindAllOpenArtikelFromBestellungInternal(int bestellungId,
            string searchKeyWord, int start, int length)
        {
            // First throws InvalidOperationException when no order has this key. A line with Menge
            // 10 and MengeGeliefert 4 is kept; one with 10 and 10 is dropped as fully delivered.
            var artikelList = DataProvider.LieferantenBestellungen.First(b => b.Key == bestellungId).Artikel
                .Where(a => a.MengeGeliefert < a.Menge).ToList();

            var resultList = new List<ArtikelFromBestellung>();
            // With no keyword, the order's own line objects go into the result unchanged.
            if (String.IsNullOrEmpty(searchKeyWord))
            {
                resultList.AddRange(artikelList);
            }
            else
            {
                // The keyword is matched exactly here; % markers are not interpreted because
                // TrimSearchKeyWord is not applied.
                foreach (var foundArtikel in DataProvider.FindArtikelByArtikelSpeicher(searchKeyWord, InfoSearchMatch.Exact))
                {
                    var foundArtikelFromBestellung =
                        artikelList.FirstOrDefault(a => a.Key == foundArtikel.Key);

                    // Search hits that are not open lines of this order are skipped, so a keyword
                    // matching only other articles gives an empty list.
                    if (foundArtikelFromBestellung == null)
                        continue;

                    // A search hit with Faktor above 1 produces a copy of the order line carrying
                    // that factor, so the order's own line object keeps its original Faktor. A hit
                    // with Faktor 1 or less returns the order line itself.
                    if (foundArtikel.Faktor > Decimal.One)
                    {
                        var result = new ArtikelFromBestellung {Menge = foundArtikelFromBestellung.Menge};
                        result.AssignValuesFrom(foundArtikelFromBestellung);
                        result.Faktor = foundArtikel.Faktor;
                        resultList.Add(result);
                    }
                    else
                    {
                        resultList.Add(foundArtikelFromBestellung);
                    }


                }
            }
            // Paging happens before the notes are added, so only the returned page gets them.
            var list = resultList.Skip(start).Take(length).ToList();
            FillArtikelWithHinweise(list);
            return list;
        }

        /// <summary>
        /// Strips one % from the end (match mode Begins) and then one from the start (match mode
        /// Like), writing the shortened keyword back through ref. For example, "abc%" gives
        /// "abc"/Begins, "%abc" gives "abc"/Like, and "%abc%" also gives "abc"/Like, because the
        /// leading check runs last and overrides. Only one marker is removed per side, so "%%abc"
        /// gives "%abc"/Like. A null keyword throws on EndsWith, so callers must pass a non-null
        /// string.
        /// </summary>
        private InfoSearchMatch TrimSearchKeyWord(ref string searchKeyWord)
        {
            InfoSearchMatch infoSearchMatch = InfoSearchMatch.Exact;
            if (searchKeyWord.EndsWith("%"))
            {
                searchKeyWord = searchKeyWord.Substring(0, searchKeyWord.Length - 1);
                infoSearchMatch = InfoSearchMatch.Begins;
            }

            if (searchKeyWord.StartsWith("%"))
            {
                searchKeyWord = searchKeyWord.Substring(1);
                infoSearchMatch = InfoSearchMatch.Like;
            }

            return infoSearchMatch;
        }



        public async Task<List<Artikel>> FindArtikelByArtikelSpeicherAsync(
            System.Threading.CancellationToken cancellationToken, string artikelSpeicher)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // The artikelSpeicher text is matched exactly, with no paging and no % handling.
                var list = DataProvider.FindArtikelByArtikelSpeicher(artikelSpeicher, InfoSearchMatch.Exact);

                CheckResult(list);

                return list;
            });
        }

        public async Task<List<Artikel>> FindArtikelBySearchKeyWordAsync(
            System.Threading.CancellationToken cancellationToken, string searchKeyWord, int start = 0,
            int length = 5)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // searchKeyWord is not checked for null before trimming, so callers must pass a
                // string; a keyword without % is searched as Exact.
                InfoSearchMatch searchMatch = TrimSearchKeyWord(ref searchKeyWord);

                // Paging is applied to the search hits before CheckResult sees them, so a start
                // beyond the hits gives an empty page.
                var list = DataProvider.FindArtikelByArtikelSpeicher(searchKeyWord, searchMatch)
                    .Skip(start).Take(length).ToList();
                CheckResult(list);

                return list;
            });
        }


        public async Task<List<ArtikelFromBestellung>> FindAllOpenArtikelFromBestellungAsync(
            System.Threading.CancellationToken cancellationToken, int bestellungId, string searchKeyWord = null,
            int start = 0, int length = 5)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // All filtering, paging and note filling happen in the shared helper; this wrapper
                // only adds the delay and the result check.
                var list = FindAllOpenArtikelFromBestellungInternal(bestellungId, searchKeyWord, start, length);

                CheckResult(list);

                return list;
            });
        }

        /// <summary>
        /// Merges the open lines of every order for this supplier into one list, adding the
        /// quantities of lines that compare equal, and pages the merged list.
        /// </summary>
        public async Task<List<ArtikelFromBestellung>> FindAllOpenArtikelFromOpenBestellungenByLieferantenAsync(
            System.Threading.CancellationToken cancellationToken, int lieferantId, string searchKeyWord = null,
            int start = 0, int length = 5)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                var resultList = new List<ArtikelFromBestellung>();

                // Orders are chosen only by supplier key; each is then passed to the helper, which
                // applies the open-quantity rule and the keyword.
                foreach (var bestellung in DataProvider.LieferantenBestellungen.Where(b => b.LieferantenKey == lieferantId))
                {
                    // Fetching with start 0 and length Int32.MaxValue gets every row, so paging
                    // happens once, after merging, instead of per order.
                    foreach (ArtikelFromBestellung artikel in FindAllOpenArtikelFromBestellungInternal(bestellung.Key, searchKeyWord, 0, Int32.MaxValue))
                    {
                        // Equality is decided by the article type's Equals. The first match
                        // creates a fresh copy, so the per-order line objects are not changed by
                        // the additions below.
                        var inList = resultList.FirstOrDefault(a => a.Equals(artikel));
                        if (inList == null)
                        {
                            inList = new ArtikelFromBestellung();
                            inList.AssignValuesFrom(artikel);
                            resultList.Add(inList);
                        }

                        // Every line equal to an entry already in the list adds its Menge and
                        // MengeGeliefert to that entry.
                        inList.Menge += artikel.Menge;
                        inList.MengeGeliefert += artikel.MengeGeliefert;
                    }
                }

                var list = resultList.Skip(start).Take(length).ToList();
                CheckResult(list);
                return list;
            });
        }

        public async Task<List<ArtikelMitEinlagerungen>> FindAllWarehousedArtikelFromBestellungAsync(
            System.Threading.CancellationToken cancellationToken, int bestellungId, int start = 0,
            int length = 5)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // A bestellungId of 0 uses the provider's HeuteEingelagert list unpaged. Any other
                // id uses the order's rows paged by start and length before grouping, so a group
                // may hold fewer rows than the page length.
                var list = ArtikelMitEinlagerungen.GroupArtikelMitEinlagerungen(bestellungId == 0 ? DataProvider.HeuteEingelagert : FindAllWarehousedArtikelFromBestellungInternal(bestellungId, start, length));

                CheckResult(list);

                return list;
            });
        }

        /// <summary>
        /// Collects the stored rows of every order for this supplier, merges rows for the same
        /// article and storage place name by summing MengeAktuell, then pages and groups them.
        /// </summary>
        public async Task<List<ArtikelMitEinlagerungen>> FindAllWarehousedArtikelFromOpenBestellungenByLieferantenAsync(
            System.Threading.CancellationToken cancellationToken, int lieferantenId, int start = 0,
            int length = 5)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                var resultList = new List<ArtikelWarehoused>();

                foreach (var bestellung in DataProvider.LieferantenBestellungen.Where(b => b.LieferantenKey == lieferantenId))
                {
                    // Requests every row of each order (0, Int32.MaxValue) so the merge sees all
                    // of them before paging.
                    foreach (var fromBestellung in FindAllWarehousedArtikelFromBestellungInternal(bestellung.Key, 0, Int32.MaxValue))
                    {
                        // Two rows merge only when the article's Equals holds and they share the
                        // LagerPlatzName; the same article on two places stays as two rows.
                        var inList =
                            resultList.FirstOrDefault(
                                a => a.Equals(fromBestellung) && a.LagerPlatzName.Equals(fromBestellung.LagerPlatzName));
                        if (inList == null)
                        {
                            inList = new ArtikelWarehoused();
                            inList.AssignValuesFrom(fromBestellung);
                            inList.LagerPlatzName = fromBestellung.LagerPlatzName;
                            inList.LagerPlatzKey = fromBestellung.LagerPlatzKey;
                            resultList.Add(inList);
                        }

                        // For example, 5 pieces stored for one order and 3 for another on the same
                        // place become one row with MengeAktuell 8 added on top of the copied row.
                        inList.MengeAktuell += fromBestellung.MengeAktuell;
                    }
                }

                // Paging counts merged rows, and grouping runs on that page only.
                var list = ArtikelMitEinlagerungen.GroupArtikelMitEinlagerungen(resultList.Skip(start).Take(length).ToList());

                CheckResult(list);

                return list;
            });
        }

        /// <summary>
        /// Lists the articles on one storage place, optionally filtered by a search keyword that
        /// may carry % markers, ordered by key, paged and grouped by MHD/batch data.
        /// </summary>
        public async Task<List<ArtikelAufPlatzMitMhdChargen>> GetAllArtikelAufWarenLagerPlatzAsync(
            System.Threading.CancellationToken cancellationToken, int platzId,
            string searchKeyWord = null, int start = 0, int length = 5)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // First throws InvalidOperationException when no storage place has platzId.
                var artikelList = DataProvider.Lagerplaetze.First(p => p.Key == platzId).Artikel
                    .Select(a => (ArtikelAufWarenLagerPlatzItem) a).ToList();

                // A whitespace-only keyword counts as no keyword here, unlike the other methods in
                // this class.
                if (!String.IsNullOrWhiteSpace(searchKeyWord))
                {
                    InfoSearchMatch searchMatch = TrimSearchKeyWord(ref searchKeyWord);

                    var foundArtikelsList =
                        DataProvider.FindArtikelByArtikelSpeicher(searchKeyWord, searchMatch);

                    // Iterates over a copy because items are removed from artikelList inside the
                    // loop, which would invalidate an enumerator over the list itself.
                    foreach (var artikelAufWarenLagerPlatzItem in artikelList.ToList())
                    {
                        var artikel =
                            foundArtikelsList.FirstOrDefault(s => s.Key == artikelAufWarenLagerPlatzItem.Key);
                        if (artikel != null)
                        {
                            // A place item that matches a search hit takes the hit's values; an
                            // item with no hit is dropped from the list.
                            artikelAufWarenLagerPlatzItem.AssignValuesFrom(artikel);
                        }
                        else
                            artikelList.Remove(artikelAufWarenLagerPlatzItem);
                    }
                }

                // Ordering by Key before Skip keeps page boundaries stable between calls.
                var list = ArtikelAufPlatzMitMhdChargen
                    .GroupArtikelMitMhdChargeInfos<ArtikelAufPlatzMitMhdChargen, ArtikelAufWarenLagerPlatzItem>(artikelList.OrderBy(a => a.Key).Skip(start)
                        .Take(length).ToList());

                CheckResult(list);

                return list;
            });
        }

        public Task<PlatzAndArtikelMitMhdChargen> GetArtikelByIdAndLagerplatzAsync(
            System.Threading.CancellationToken cancellationToken, int artikelId, string lagerplatzName)
        {
            // Returns the task directly instead of awaiting it, so the same task from
            // DelayedTaskAsync is handed to the caller.
            return DelayedTaskAsync(cancellationToken, () =>
            {
                // Runs before any lookup, passing the status value for this lookup by place name.
                ThrowEndpointDoesNotExistException(ServerVersionStatus.ArtikelInfoByLagerplatzName);

                // The place is found by name, not key. When no place has that name, lagerPlatz and
                // artikelList stay null and that null is what CheckResult receives.
                var lagerPlatz = DataProvider.Lagerplaetze.FirstOrDefault(p => p.Name == lagerplatzName);
                var artikelList = lagerPlatz?.Artikel.Where(a => a.Key == artikelId)
                    .Select(a => (ArtikelAufWarenLagerPlatzItem)a).ToList();

                CheckResult(artikelList);

                // Only the first group of the article's entries on that place is returned,
                // together with the place itself.
                return new PlatzAndArtikelMitMhdChargen
                {
                    Artikel = ArtikelAufPlatzMitMhdChargen
                        .GroupArtikelMitMhdChargeInfos<ArtikelAufPlatzMitMhdChargen, ArtikelAufWarenLagerPlatzItem>(
                            artikelList).FirstOrDefault(),
                    LagerPlatz = lagerPlatz
                };
            });
        }

        /// <summary>
        /// Lists the articles on one storage place with their condition and, where present, their
        /// return position data, filtered by an exact keyword, ordered by key and paged before the
        /// extra fields are looked up.
        /// </summary>
        public async Task<List<ArtikelWithZustandAufWarenLagerPlatzItem>>
            GetAllArtikelWithZustandAufWarenLagerPlatzAsync(
                System.Threading.CancellationToken cancellationToken, int platzId,
                string searchKeyWord = null, int start = 0, int length = 5)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // First throws InvalidOperationException when no storage place has platzId; ToList
                // gives a copy, so RemoveAll below does not change the place's own list.
                var artikelList = DataProvider.Lagerplaetze.First(p => p.Key == platzId).Artikel.ToList();

                if (!String.IsNullOrWhiteSpace(searchKeyWord))
                {
                    // The keyword is matched exactly; % markers are not stripped in this method.
                    var artikelList2 =
                        DataProvider.FindArtikelByArtikelSpeicher(searchKeyWord, InfoSearchMatch.Exact);
                    artikelList.RemoveAll(a => !artikelList2.Any(s => s.Key == a.Key));
                }

                var list = ArtikelAufPlatzMitMhdChargen
                    .GroupArtikelMitMhdChargeInfos<ArtikelWithZustandAufWarenLagerPlatzItem, ArtikelWithZustandAufWarenLagerPlatzItem>(
                        
                        artikelList.OrderBy(a => a.Key).Skip(start).Take(length).Select(a =>
                        {

                            var item = new ArtikelWithZustandAufWarenLagerPlatzItem();
                            item.AssignValuesFrom(a);
                            // First throws InvalidOperationException if the article list has no
                            // entry with this key.
                            item.ArtikelZustand = DataProvider.ArtikelList.First(ar => ar.Key == a.Key).ZustandId;
                            item.RetourePosition = a.RetourePos?.Key ?? 0;
                            // A return position with no containing return, or no return position
                            // at all, gives an empty RetoureNummer; Contains compares positions
                            // with their Equals.
                            item.RetoureNummer = a.RetourePos == null
                                ? string.Empty
                                : DataProvider.RetoureList.FirstOrDefault(r => r.Positionen.Contains(a.RetourePos))?.RetourenNr ?? string.Empty;
                            // Each missing reason, reason comment or condition comment becomes an
                            // empty string instead of null.
                            item.Grund = a.RetourePos?.Grund?.Name ?? string.Empty;
                            item.GrundKommentar = a.RetourePos?.GrundKommentar ?? string.Empty;
                            item.ZustandKommentar = a.RetourePos?.ZustandKommentar ?? string.Empty;
                            return item;
                        }).ToList());

                CheckResult(list);

                return list;

            });
        }


        public async Task<List<ArtikelInBox>> GetAllArtikelInBoxAsync(
            System.Threading.CancellationToken cancellationToken, int platzId, int start = 0,
            int length = 5)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // The box is fetched by platzId; each article becomes a new ArtikelInBox, so the
                // box's own entries are not modified.
                var artikelList = DataProvider.GetBox(platzId).Artikel.Select(a =>
                {
                    var artikelInBox = new ArtikelInBox {MengeAktuell = a.MengeAktuell };
                    artikelInBox.AssignValuesFrom(a);
                    return artikelInBox;
                }).ToList();

                CheckResult(artikelList);

                return artikelList;
            });
        }

        public async Task<List<ArtikelDetail>> GetAllArtikelDetailsAsync(
            System.Threading.CancellationToken cancellationToken, int artikelId)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // FirstOrDefault gives null for an unknown id, and that null is what CheckResult
                // receives.
                var artikel = DataProvider.ArtikelList.FirstOrDefault(a => a.Key == artikelId);

                CheckResult(artikel);

                // The details are produced by the provider for the looked-up article.
                return DataProvider.GetArtikelDetails(artikel);
            });
        }
        
        public async Task<List<ArtikelAufNachschubliste>> GetAllArtikelAufNachschublisteAsync(
            System.Threading.CancellationToken cancellationToken, NachschublisteType type, int startplatz, NachschubSortierung sortierung, SortDirection direction, bool fifo, bool mhd)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // Loads the replenishment list starting at the given storage place; CheckResult
                // runs before sorting.
                var artikelList = DataProvider.GetArtikelAufNachschubliste(startplatz);

                CheckResult(artikelList);

                // Lagerplatzsortierung sorts by storage place name; any other sortierung value
                // sorts by Menge. Asc sorts ascending and any other direction descending.
                var sortList = sortierung == NachschubSortierung.Lagerplatzsortierung 
                    ? (direction == SortDirection.Asc ? artikelList.OrderBy(a => a.WarenlagerPlatzName) : artikelList.OrderByDescending(a => a.WarenlagerPlatzName))
                    : (direction == SortDirection.Asc ? artikelList.OrderBy(a => a.Menge) : artikelList.OrderByDescending(a => a.Menge));

                return sortList.ToList();
            });
        }

        public async Task<List<Artikel>> FindLieferantenArtikelAsync(
            System.Threading.CancellationToken cancellationToken, int lieferantKey, string artikelSpeicher)
        {
            // Returns the exact-match hits for the keyword, restricted to articles that appear in
            // any order of the given supplier.
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                var result = DataProvider.FindArtikelByArtikelSpeicher(artikelSpeicher, InfoSearchMatch.Exact);
                CheckResult(result);

                // Supplier key 0 means no supplier filter: all hits get notes and are returned.
                if (lieferantKey == 0)
                {
                    FillArtikelWithHinweise(result);
                    return result;
                }

                var filterResult = new List<Artikel>();

                // Lines of all orders of this supplier are gathered regardless of their delivered
                // quantity.
                var artikelFromBestellung =
                    DataProvider.LieferantenBestellungen.Where(b => b.LieferantenKey == lieferantKey)
                        .SelectMany(b => b.Artikel).ToList();

                if (artikelFromBestellung.Count > 0)
                {
                    foreach (var artikel in result)
                    {
                        // A hit is kept when any order line of the supplier has the same article
                        // key.
                        if (artikelFromBestellung.FirstOrDefault(a => a.Key == artikel.Key) != null)
                        {
                            filterResult.Add(artikel);
                        }
                    }
                }

                // No remaining hit, including the case where the supplier has no orders, throws
                // ForbiddenContentException instead of returning an empty list.
                if (filterResult.Count == 0)
                {
                    throw new ForbiddenContentException(@"Dem ausgewählten Lieferanten ist der Artikel nicht zugeordnet.");
                }

                FillArtikelWithHinweise(filterResult);
                return filterResult;
            });
        }

        public async Task ChangeArtikelDetailsAsync(
            System.Threading.CancellationToken cancellationToken, int artikelId, ArtikelDetail artikelDetail, Guid identifier)
        {
            // Changes one field of an article in the provider's article list in place, so later
            // lookups see the new value.
            await DelayedTaskAsync(cancellationToken, () =>
            {
                var artikel = DataProvider.ArtikelList.FirstOrDefault(a => a.Key == artikelId);

                // The value CheckResult returns replaces the local reference before the switch
                // uses it.
                artikel = CheckResult(artikel);
                // Only cArtNr (article number) and cBarcode (barcode) can be changed; any other
                // detail name throws ForbiddenContentException and nothing is written.
                switch (artikelDetail.Name)
                {
                    case "cArtNr":
                        artikel.Nummer = artikelDetail.Value;
                        break;
                    case "cBarcode":
                        artikel.Barcode = artikelDetail.Value;
                        break;
                    default:
                        throw new ForbiddenContentException("Artikeldetail kann nicht bearbeitet werden");
                }
            });
        }


        public async Task<List<BuchenArtikel>> GetAusbuchenArtikelAsync(
            System.Threading.CancellationToken cancellationToken, int inventurId, int start = 0,
            int length = 5)
        {
            // Builds the stock to book out after an inventory: counted entries below the stock
            // become the difference, and stock rows never counted become their full quantity.
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // An unknown inventurId leaves result empty, so an empty page is returned without
                // an exception.
                var inventur = DataProvider.Inventuren.FirstOrDefault(a => a.Key == inventurId);

                var result = new List<BuchenArtikel>();
                if (inventur != null)
                {
                    // A flat working copy of all stock rows of the inventory's places; removing
                    // rows from it does not touch the places themselves.
                    var plaetze =
                        inventur.Plaetze.SelectMany(p => p.Artikel).ToList();

                    // Log entries and stock rows are matched by article key together with storage
                    // place key.
                    foreach (var artikelFromLog in inventur.Log)
                    {
                        var artikelFromBestand =
                            plaetze.FirstOrDefault(
                                b => b.Key == artikelFromLog.Key && b.WarenLagerPlatz.Key == artikelFromLog.WarenLagerPlatz.Key);
                        // Every stock row with this key and place is removed after the first one
                        // is taken, so counted rows are not repeated in the remainder pass below.
                        // A second log entry for the same pair finds nothing and adds no row.
                        plaetze.RemoveAll(
                            b => b.Key == artikelFromLog.Key && b.WarenLagerPlatz.Key == artikelFromLog.WarenLagerPlatz.Key);
                        // For example, stock 10 and counted 7 give a row with Menge 3; counted
                        // equal to or above stock gives no row.
                        if (artikelFromBestand != null &&
                            artikelFromBestand.MengeAktuell > artikelFromLog.MengeAktuell)
                        {
                            var buchenArtikel = new BuchenArtikel();
                            buchenArtikel.AssignValuesFrom(artikelFromBestand);
                            buchenArtikel.WarenLagerPlatzKey = artikelFromBestand.WarenLagerPlatz.Key;
                            buchenArtikel.WarenLagerPlatzName = artikelFromBestand.WarenLagerPlatz.Name;
                            buchenArtikel.Menge = artikelFromBestand.MengeAktuell - artikelFromLog.MengeAktuell;
                            result.Add(buchenArtikel);
                        }
                    }

                    // Stock rows never mentioned in the log are booked out with their whole
                    // current quantity.
                    result.AddRange(plaetze.Select(artikelFromBestand =>
                    {
                        var buchenArtikel = new BuchenArtikel();
                        buchenArtikel.AssignValuesFrom(artikelFromBestand);
                        buchenArtikel.WarenLagerPlatzKey = artikelFromBestand.WarenLagerPlatz.Key;
                        buchenArtikel.WarenLagerPlatzName = artikelFromBestand.WarenLagerPlatz.Name;
                        buchenArtikel.Menge = artikelFromBestand.MengeAktuell;
                        return buchenArtikel;
                    }));
                }

                // Paging runs after both passes, so counted differences come before uncounted
                // rows.
                return result.Skip(start).Take(length).ToList();
            });
        }

        public async Task<List<BuchenArtikel>> GetEinbuchenArtikelAsync(
            System.Threading.CancellationToken cancellationToken, int inventurId, int start = 0,
            int length = 5)
        {
            // Builds the stock to book in after an inventory: counted entries above the stock
            // become the difference, and counted entries with no stock row become their full
            // counted quantity.
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                var inventur = DataProvider.Inventuren.FirstOrDefault(a => a.Key == inventurId);

                var result = new List<BuchenArtikel>();
                if (inventur != null)
                {
                    var plaetze =
                        inventur.Plaetze.SelectMany(p => p.Artikel).ToList();

                    // Unlike the book-out method, no stock rows are removed here, so a duplicate
                    // log entry for the same article and place gives another row.
                    foreach (var artikelFromLog in inventur.Log)
                    {
                        var artikelFromBestand =
                            plaetze.FirstOrDefault(
                                b => b.Key == artikelFromLog.Key && b.WarenLagerPlatz.Key == artikelFromLog.WarenLagerPlatz.Key);
                        // For example, stock 4 and counted 9 give a row with Menge 5; counted
                        // equal to or below stock gives no row.
                        if (artikelFromBestand != null &&
                            artikelFromBestand.MengeAktuell < artikelFromLog.MengeAktuell)
                        {
                            var buchenArtikel = new BuchenArtikel();
                            buchenArtikel.AssignValuesFrom(artikelFromBestand);
                            buchenArtikel.WarenLagerPlatzKey = artikelFromBestand.WarenLagerPlatz.Key;
                            buchenArtikel.WarenLagerPlatzName = artikelFromBestand.WarenLagerPlatz.Name;
                            buchenArtikel.Menge = artikelFromLog.MengeAktuell - artikelFromBestand.MengeAktuell;
                            result.Add(buchenArtikel);
                        }
                        else if (artikelFromBestand == null)
                        {
                            var buchenArtikel = new BuchenArtikel();
                            buchenArtikel.AssignValuesFrom(artikelFromLog);
                            buchenArtikel.WarenLagerPlatzKey = artikelFromLog.WarenLagerPlatz.Key;
                            buchenArtikel.WarenLagerPlatzName = artikelFromLog.WarenLagerPlatz.Name;
                            buchenArtikel.Menge = artikelFromLog.MengeAktuell;
                            result.Add(buchenArtikel);
                        }
                    }
                }

                return result.Skip(start).Take(length).ToList();
            });
        }

        public async Task<List<ArtikelWithRetourenStatus>> FindAllArtikelFromAuftragAsync(System.Threading.CancellationToken cancellationToken, int auftragId, string searchKeyword, int start, int length)
        {
            // Lists the positions of an order, optionally filtered by keyword, with one row per
            // return position of the same article in any return of that order, then pages and
            // groups them.
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // An unknown auftragId leaves artikelList null, so the result is an empty list.
                var artikelList = DataProvider.Auftraege.FirstOrDefault(a => a.Key == auftragId)?.Positionen;

                var resultList = new List<ArtikelFromAuftragWithRetourenStatus>();
                // Only returns that belong to this order are searched for return positions.
                var retourenList = DataProvider.RetoureList.Where(r => r.AuftragId == auftragId).ToList();

                if (artikelList != null)
                {
                    foreach (var artikel in artikelList)
                    {
                        // Only null skips the keyword check; an empty string is still passed to
                        // the exact match.
                        if (searchKeyword == null || DataProvider.ArtikelMatchesKeyword(artikel.Artikel, searchKeyword, InfoSearchMatch.Exact, false))
                        {
                            var artikelWithoutRetoure = new ArtikelFromAuftragWithRetourenStatus();
                            artikelWithoutRetoure.AssignValuesFrom(artikel.Artikel);
                            artikelWithoutRetoure.MengeAuftrag = artikel.Menge;

                            var mengeInRetoure = false;
                            foreach (var retoure in retourenList)
                            {
                                // Return positions are matched to the order position by article
                                // id. An article found in two return positions gives two rows,
                                // each with that position's quantity in MengeAktuell and the
                                // ordered quantity kept in MengeAuftrag.
                                foreach (var retourePos in retoure.Positionen.Where(p => p.ArtikelId == artikelWithoutRetoure.Key).ToList())
                                {
                                    var artikelWithRetoure = new ArtikelFromAuftragWithRetourenStatus();
                                    artikelWithRetoure.AssignValuesFrom(artikelWithoutRetoure);
                                    artikelWithRetoure.StatusName = retourePos.Status.Name;
                                    artikelWithRetoure.RetourenPosStatus = retourePos.Status.StatusTyp;
                                    artikelWithRetoure.MengeAktuell = retourePos.Menge;
                                    artikelWithRetoure.Grund = retourePos.Grund;
                                    artikelWithRetoure.RetoureNr = retoure.RetourenNr;
                                    artikelWithRetoure.RetoureId = retoure.Key;
                                    artikelWithRetoure.GrundKommentar = retourePos.GrundKommentar;
                                    artikelWithRetoure.ZustandKommentar = retourePos.ZustandKommentar;
                                    artikelWithRetoure.Zustand = retourePos.Zustand;
                                    artikelWithRetoure.RetourePosId = retourePos.Key;

                                    resultList.Add(artikelWithRetoure);

                                    mengeInRetoure = true;
                                }
                            }

                            // Only a position with no matching return position is returned as a
                            // plain row without return data.
                            if (!mengeInRetoure)
                            {
                                resultList.Add(artikelWithoutRetoure);
                            }


                        }
                    }
                }

                // Paging counts rows before grouping, so one page may yield fewer groups than
                // length.
                var list = ArtikelWithRetourenStatus.GroupArtikelMitRetourenStatus(resultList.Skip(start).Take(length).ToList());
                CheckResult(list);
                return list;
            });
        }


        public async Task<ArtikelSubsetPositionDefinition> GetTeilmengenDefinitionAsync(System.Threading.CancellationToken cancellationToken, int artikelId)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                var artikel = DataProvider.ArtikelList.FirstOrDefault(a => a.Key == artikelId);

                artikel = CheckResult(artikel);

                // Returns the subset definition stored on the article looked up above.
                return artikel.ArtikelSubsetPositionDefinition;
            });
        }

        public async Task<ArtikelSubsetCalculationResponse> CalculateTeilmengenValuesAsync(System.Threading.CancellationToken cancellationToken, int artikelId, ArtikelSubsetCalculationRequest request, Guid identifier)
        {
            // Returns a fixed response with BestandsFaktor 1 for every artikelId and request.
            return await DelayedTaskAsync(cancellationToken, () => new ArtikelSubsetCalculationResponse {BestandsFaktor = 1});
        }

        public async Task<ArtikelSubsetStock> GetTeilmengenBestandAsync(System.Threading.CancellationToken cancellationToken, int artikelId, int lagerPlatzId,
            string teilmengenNummer)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // Each First throws InvalidOperationException when the article, the storage place,
                // or a stock row with this article key and subset number is missing.
                var artikel = DataProvider.ArtikelList.First(a => a.Key == artikelId);
                var details = DataProvider.Lagerplaetze.First(p => p.Key == lagerPlatzId).Artikel.First(a => a.Key == artikel.Key && a.SubsetNumber == teilmengenNummer);
                var definition = artikel.ArtikelSubsetPositionDefinition;
                
                // The returned stock has a Quantity fixed at 1 and the stock row's BestandsFaktor
                // as Factor.
                return new ArtikelSubsetStock
                {
                    Key = definition.Key,
                    DisplayName = definition.DisplayName,
                    StockFormula = definition.StockFormula,
                    MeasurementUnitKey = definition.MeasurementUnitKey,
                    StockValues = details.SubsetValues.Select(v =>
                    {
                        // Each stored subset value is joined to the definition's ground value with
                        // the same DimensionKey; First throws if the definition lacks that
                        // dimension. Names, ground value, minimum and CanBeExtend come from the
                        // definition, while Value and MeasurementUnitKey come from the stock row.
                        var groundValue = definition.GroundValues.First(g => g.DimensionKey == v.DimensionKey);

                        return new ArtikelSubsetStockValue
                        {
                            DimensionKey = v.DimensionKey,
                            Name = groundValue.Name,
                            DisplayName = groundValue.DisplayName,
                            DisplayShortName = groundValue.DisplayShortName,
                            GroundValue = groundValue.GroundValue,
                            Value = v.Value,
                            MinValue = groundValue.MinValue,
                            CanBeExtend = groundValue.CanBeExtend,
                            MeasurementUnitKey = v.MeasurementUnitKey,
                        };
                    }).ToList(),
                    MeasurementUnits = definition.MeasurementUnits,
                    ArtikelKey = artikel.Key,
                    SubsetNumber = details.SubsetNumber,
                    Factor = details.BestandsFaktor,
                    Quantity = 1
                };
            });
        }

        public async Task<List<AuftragSubsetStockValue>> GetTeilmengeFromAuftragAsync(System.Threading.CancellationToken cancellationToken, int auftragPosId)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // Finds the first order that holds a position with this key and takes that
                // position; both First calls throw InvalidOperationException when no order has it.
                var position = DataProvider.Auftraege.First(a => a.Positionen.Any(p => p.Key == auftragPosId)).Positionen.First(p => p.Key == auftragPosId);

                var artikel = position.Artikel;
                var definition = artikel.ArtikelSubsetPositionDefinition;

                // Each of the position's subset values is paired with the definition's ground
                // value of the same dimension to supply only its DisplayName; Value comes from the
                // position.
                return position.SubsetValues.Select(v =>
                {
                    var groundValue = definition.GroundValues.First(g => g.DimensionKey == v.DimensionKey);

                    return new AuftragSubsetStockValue
                    {
                        DimensionKey = v.DimensionKey,
                        DisplayName = groundValue.DisplayName,
                        Value = v.Value
                    };
                }).ToList();
            });
        }
    }
}
