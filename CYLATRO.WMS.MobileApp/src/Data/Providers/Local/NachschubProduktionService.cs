/*
 * Serves replenishment-for-production data from the in-memory lists of the local DataProvider.
 * Each public method runs its work through DelayedTaskAsync with the caller's cancellation token,
 * passes the result to CheckResult and returns it. A selection is either one pick list or a
 * picking cart (Kommissionierwagen); GetPickPos turns either into pick positions. The private
 * helpers group lists into search results and positions into boxes. Only NachschubProduktionAsync
 * changes shared DataProvider state: it books positions through the DataProvider and then closes
 * the pick lists whose positions are all done.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    /// <summary>
    /// Nachschub-Produktion-Service für den Lokalen DataProvider
    /// </summary>
    public class NachschubProduktionService : Service, Data.Services.INachschubProduktionService
    {
        #region Init

        /// <summary>
        /// Initialisiert den DataProvider
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="settingsData"></param>
        public NachschubProduktionService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
        {
        }
        #endregion

        /// <summary>
        /// Resolves a selection to pick positions. Any type other than Pickliste is treated as a
        /// cart key and flattens the positions of every list on that cart into a new list. For
        /// Pickliste the list's own Positionen instance is returned, so callers that change it
        /// change the stored list. First throws InvalidOperationException when no list has the key.
        /// </summary>
        private List<PicklistenPositionForFake> GetPickPos(NachschubSearchResultType typ, int key)
        {
            if (typ != NachschubSearchResultType.Pickliste)
            {
                // Lists without a cart give a null key, which never equals an int, so they are
                // left out.
                var pp = DataProvider.Picklisten.Where(p => p.Kommissionierwagen?.Key == key).SelectMany(p => p.Positionen);
                return pp.ToList();
            }
            else
            {
                return DataProvider.Picklisten.First(p => p.Key == key).Positionen;
            }
        }

        /// <summary>
        /// Lists that share a cart collapse into one Pickwagen entry whose AnzahlAuftrage and
        /// ArtikelMenge are summed. For example, two lists on cart 5 with 3 and 2 orders give one
        /// entry with 5 orders. Lists without a cart each get their own Pickliste entry. Entries
        /// keep the order in which their first list appears.
        /// </summary>
        private List<NachschubSearchResult> GetNachschubResultFromPickliste(params PicklisteForFake[] picklisten)
        {
            List<NachschubSearchResult> searchResult = new List<NachschubSearchResult>();
            foreach (PicklisteForFake pickliste in picklisten)
            {
                if (pickliste.Kommissionierwagen != null)
                {
                    NachschubSearchResult reuslt = searchResult.FirstOrDefault(r => r.ResultTyp == NachschubSearchResultType.Pickwagen && r.Key == pickliste.Kommissionierwagen.Key);
                    if (reuslt == null)
                    {
                        reuslt = new NachschubSearchResult
                        {
                            Key = pickliste.Kommissionierwagen.Key,
                            ResultTyp = NachschubSearchResultType.Pickwagen,
                            Name = pickliste.Kommissionierwagen.Name,
                            AnzahlAuftrage = pickliste.AnzahlAuftrage,
                            ArtikelMenge = pickliste.ArtikelMenge
                        };

                        searchResult.Add(reuslt);
                    }
                    else
                    {
                        // Only the counts accumulate; Key and Name stay those set by the first
                        // list on the cart.
                        reuslt.AnzahlAuftrage += pickliste.AnzahlAuftrage;
                        reuslt.ArtikelMenge += pickliste.ArtikelMenge;
                    }
                }
                else
                {
                    // Here Key is the pick list key, not a cart key, so callers must pass
                    // ResultTyp back together with Key to GetPickPos.
                    searchResult.Add(new NachschubSearchResult
                    {
                        Key = pickliste.Key,
                        ResultTyp = NachschubSearchResultType.Pickliste,
                        Name = pickliste.PicklisteNr + " - " + pickliste.Name,
                        AnzahlAuftrage = pickliste.AnzahlAuftrage,
                        ArtikelMenge = pickliste.ArtikelMenge
                    });
                }
            }

            return searchResult;
        }

        /// <summary>
        /// Groups positions into one entry per box, adds up their PickAnzahl as Menge, and collects
        /// the distinct targets the positions resolve to. AuftragKey and AuftragNr come from the
        /// first position seen for a box; later positions of the same box do not change them.
        /// </summary>
        private List<BoxForNachschubProduktion> GetNachschubBoxFromPickliste(IEnumerable<PicklistenPositionForFake> picklistenPositionen)
        {
            List<BoxForNachschubProduktion> boxs = new List<BoxForNachschubProduktion>();
            foreach (var position in picklistenPositionen)
            {
                // The target is returned as three names (area short code, workbench, storage
                // place), which are then matched against the DataProvider lists by exact string
                // equality.
                var (bereichName, workbenchName, lagerplatzName) = DataProvider.GetNachschubProduktionZielplatz(position);

                WarenLagerBereichForFake bereich = DataProvider.WarenLagerBereiche.FirstOrDefault(b => b.Kuerzel == bereichName);
                WorkbenchForFake workbench = DataProvider.Workbenches.FirstOrDefault(b => b.Name == workbenchName);
                WarenLagerPlatzForFake lagerplatz = DataProvider.Lagerplaetze.FirstOrDefault(b => b.Name == lagerplatzName);

                var boxForNachschubProduktion = boxs.FirstOrDefault(r => r.Equals(position.BoxPlatz));

                if (boxForNachschubProduktion == null)
                {
                    boxForNachschubProduktion = new BoxForNachschubProduktion
                    {
                        Key = position.BoxPlatz.Key,
                        BoxPlatzId = position.BoxPlatz.BoxPlatzId,
                        AuftragKey = position.Bestellung.Key,
                        AuftragNr = position.Bestellung.AuftragsNr,

                        Zielbereich = new List<NachschubZielbereich>()
                    };
                    boxs.Add(boxForNachschubProduktion);

                }

                boxForNachschubProduktion.Menge += position.PickAnzahl;

                // A name that matches nothing gives key 0 and a null name instead of failing, so
                // unresolved targets still appear in the box.
                var newZielbereich = new NachschubZielbereich
                {
                    ZielLagerBereichKey = bereich?.Key ?? 0,
                    ZielLagerBereichName = bereich?.Kuerzel,

                    ZielArbeitsPlatzKey = workbench?.Key ?? 0,
                    ZielArbeitsPlatzName = workbench?.Name,

                    ZielLagerPlatzKey = lagerplatz?.Key ?? 0,
                    ZielLagerPlatzName = lagerplatz?.Name

                };

                // Targets are deduplicated by UniqueKey, so several positions going to the same
                // place add quantity but only one target.
                if (boxForNachschubProduktion.Zielbereich.All(z => z.UniqueKey != newZielbereich.UniqueKey))
                {
                    boxForNachschubProduktion.Zielbereich.Add(newZielbereich);
                }
            }

            return boxs;
        }

        #region Get
        public Task<List<NachschubSearchResult>> GetPicklistenNachschubProduktionAsync(CancellationToken cancellationToken)
        {
            return DelayedTaskAsync<List<NachschubSearchResult>>(cancellationToken, () =>
            {
                // Keeps lists whose status lies strictly between Angelegt and Abgeschlossen, which
                // relies on the enum order. It also requires at least one position belonging to a
                // production order.
                var picklisten = DataProvider.Picklisten.Where(p => p.Status > PicklistenStatus.Angelegt && p.Status < PicklistenStatus.Abgeschlossen && p.Positionen.Any(pos => pos.Bestellung.IsProduktionsAuftrag)).ToArray();

                var searchResult = GetNachschubResultFromPickliste(picklisten);

                CheckResult(searchResult);
                return searchResult;
            });
        }

        public Task<NachschubSearchResult> GetPicklisteAsync(CancellationToken cancellationToken, string searchKeyWord)
        {
            return DelayedTaskAsync<NachschubSearchResult>(cancellationToken, () =>
            {
                // A keyword matches either the list number or the cart name. If several lists on
                // one cart match, they merge into a single result.
                PicklisteForFake[] picklisten = DataProvider.Picklisten.Where(p => p.PicklisteNr.Equals(searchKeyWord) || p.Kommissionierwagen?.Name == searchKeyWord).ToArray();

                List<NachschubSearchResult> searchResult = GetNachschubResultFromPickliste(picklisten);

                CheckResult(searchResult);
                // Only the first merged result is returned. First throws if nothing matched and
                // CheckResult did not already stop the call.
                return searchResult.First();
            }); ;
        }

        /// <summary>
        /// Builds one row per target triple (area key, workbench key, place key) for positions not
        /// yet closed. A row with workbench 0 and place 0 serves as the total for its area.
        /// </summary>
        public Task<List<BereichForNachschubProduktion>> GetPicklistenBereicheAsync(CancellationToken cancellationToken, NachschubSearchResultType typ, int key)
        {
            return DelayedTaskAsync<List<BereichForNachschubProduktion>>(cancellationToken, () =>
            {
                List<BereichForNachschubProduktion> result = new List<BereichForNachschubProduktion>();

                foreach (PicklistenPositionForFake position in GetPickPos(typ, key).Where(p => p.Status < PicklistenPositionStatus.Abgeschlossen))
                {
                    var (bereichName, workbenchName, lagerplatzName) = DataProvider.GetNachschubProduktionZielplatz(position);

                    WarenLagerBereichForFake bereich = DataProvider.WarenLagerBereiche.FirstOrDefault(b => b.Kuerzel == bereichName);
                    WorkbenchForFake workbench = DataProvider.Workbenches.FirstOrDefault(b => b.Name == workbenchName);
                    // The storage place is looked up only when neither area nor workbench
                    // resolved, so a row never carries a place key together with an area or
                    // workbench key.
                    WarenLagerPlatzForFake lagerplatz = bereich == null && workbench == null ? DataProvider.Lagerplaetze.FirstOrDefault(b => b.Name == lagerplatzName) : null;

                    int warenLagerBereichKey = bereich?.Key ?? 0;
                    int workbenchKey = workbench?.Key ?? 0;
                    int warenLagerPlatzKey = lagerplatz?.Key ?? 0;


                    var bereichForNachschubProduktion = result.FirstOrDefault(r => r.BereichKey == warenLagerBereichKey && r.ArbeitsPlatzKey == workbenchKey && r.LagerPlatzKey == warenLagerPlatzKey);


                    if (workbenchKey > 0 || warenLagerPlatzKey > 0)
                    {
                        BereichForNachschubProduktion insgesamtBereichForNachschubProduktion = result.FirstOrDefault(r => r.BereichKey == warenLagerBereichKey && r.ArbeitsPlatzKey == 0 && r.LagerPlatzKey == 0);
                        if (insgesamtBereichForNachschubProduktion != null)
                        {
                            insgesamtBereichForNachschubProduktion.Menge += position.PickAnzahl;
                        }
                    }

                    if (bereichForNachschubProduktion == null)
                    {
                        // Name joins the non-empty parts with " - ". SearchKeyword and BereichType
                        // take the most specific level present: place, then workbench, then area.
                        bereichForNachschubProduktion = new BereichForNachschubProduktion
                        {
                            BereichKey = warenLagerBereichKey,
                            ArbeitsPlatzKey = workbenchKey,
                            LagerPlatzKey = warenLagerPlatzKey,
                            Name = string.Join(" - ", new[] { bereich?.Kuerzel, workbench?.Name, lagerplatz?.Name }.Where(n => !string.IsNullOrEmpty(n))),
                            SearchKeyword = warenLagerPlatzKey > 0 ? lagerplatz?.Name : workbenchKey > 0 ? workbench?.Name : bereich?.Kuerzel,
                            BereichType = warenLagerPlatzKey > 0
                                ? NachschubBereichType.WarenLagerPlatz
                                : workbenchKey > 0
                                    ? NachschubBereichType.Workbench
                                    : NachschubBereichType.WarenBereich
                        };

                        if (workbenchKey == 0 && warenLagerPlatzKey == 0)
                        {
                            // A new area total starts with the quantities already booked to rows
                            // with the same area key, so the total is right whatever the order of
                            // positions. For example, workbench W in area A with 3, then plain A
                            // with 2, then W with 4: the W row ends at 7 and the A total at
                            // 3+2+4=9.
                            bereichForNachschubProduktion.Menge = result.Sum(r => r.BereichKey == warenLagerBereichKey ? r.Menge : 0m);
                        }

                        result.Add(bereichForNachschubProduktion);
                    }


                    bereichForNachschubProduktion.Menge += position.PickAnzahl;
                }

                CheckResult(result);
                // Rows are returned sorted by Name in descending order.
                return result.OrderByDescending(r => r.Name).ToList();
            });
        }

        public Task<List<BoxForNachschubProduktion>> GetBoxenForNachschubProduktionAsync(CancellationToken cancellationToken, int warenLagerPlatzId)
        {
            return DelayedTaskAsync<List<BoxForNachschubProduktion>>(cancellationToken, () =>
            {
                // The id is matched against cart keys, so the boxes come from the open positions
                // of every list on that cart.
                var picklisten = GetPickPos(NachschubSearchResultType.Pickwagen, warenLagerPlatzId).Where(p => p.Status < PicklistenPositionStatus.Abgeschlossen);

                var boxs = GetNachschubBoxFromPickliste(picklisten);

                CheckResult(boxs);
                return boxs;
            });

        }

        public Task<List<NachschubProduktionArtikel>> GetNachschubProduktionPositionenAsync(CancellationToken cancellationToken, NachschubSearchResultType typ, int key, int boxId)
        {
            return DelayedTaskAsync<List<NachschubProduktionArtikel>>(cancellationToken, () =>
            {
                // Unlike the area and box queries, closed positions are not filtered out here
                // before they are passed on together with the box id.
                var picklistenPos = GetPickPos(typ, key);
                CheckResult(picklistenPos);

                return DataProvider.GetNachschubProduktionDaten(picklistenPos, boxId);
            });
        }

        /// <summary>
        /// Books the replenishment of one box to a target storage place given by exact name and
        /// returns the refreshed article data. An unknown place name throws DataProviderException
        /// before any DataProvider state is changed.
        /// </summary>
        public Task<List<NachschubProduktionArtikel>> NachschubProduktionAsync(CancellationToken cancellationToken, NachschubSearchResultType typ, int key, int boxId, string zielWarenLagerPlatz, NachschubProduktionArtikelInfo artikelInfo, Guid identifier)
        {
            return DelayedTaskAsync<List<NachschubProduktionArtikel>>(cancellationToken, () =>
            {
                var picklistenPos = GetPickPos(typ, key);
                CheckResult(picklistenPos);

                WarenLagerPlatzForFake zielWarenLagerPlatzForFake = DataProvider.Lagerplaetze.FirstOrDefault(l => l.Name == zielWarenLagerPlatz);
                if (zielWarenLagerPlatzForFake == null)
                {
                    throw new CYLATRO.MobileApp.Shared.Core.Data.Exceptions.DataProviderException("Lagerplatz nicht gefunden!");
                }


                DataProvider.NachschubProduktion(picklistenPos, zielWarenLagerPlatzForFake, boxId, artikelInfo);

                // Lokal Picklistenstatus aktualisieren
                if (picklistenPos.All(p => p.Status == PicklistenPositionStatus.Abgeschlossen))
                {
                    // A single list is closed by its key; for a cart, every list on that cart is
                    // closed. All returns true for an empty position set, so a selection without
                    // positions is closed as well.
                    if (typ == NachschubSearchResultType.Pickliste)
                    {
                        DataProvider.Picklisten.First(p => p.Key == key).Status = PicklistenStatus.Abgeschlossen;
                    }
                    else
                    {
                        DataProvider.Picklisten.ForEach(p =>
                        {
                            if (p.Kommissionierwagen?.Key == key)
                            {
                                p.Status = PicklistenStatus.Abgeschlossen;
                            }
                        });
                    }
                }

                // The data are read again after the booking so the caller sees the position
                // statuses set by NachschubProduktion.
                return DataProvider.GetNachschubProduktionDaten(picklistenPos, boxId);

            });
        }
        #endregion
    }
}
