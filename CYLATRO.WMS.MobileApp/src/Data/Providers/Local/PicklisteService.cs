/*
 * Serves picklist picking, box filling, box swapping and repacking, template lookup and deletion
 * from the in-memory collections on DataProvider, and changes the picklists and positions there in
 * place. Each public method runs its body through DelayedTaskAsync with the caller's cancellation
 * token and looks up its picklist by key, number, cart or position key. A picking run starts with
 * one of the Start methods, then calls PickArtikelAsync for each pick. Many of these calls go
 * through GetDatenWithNextPick, which returns the next pick data and moves the picklist's status
 * forward. _defaultOptions holds the sort order from settings and is used where the caller passes
 * no sort options or none is taken.
 */
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    /// <summary>
    /// Local implementation of IPicklisteService in which every change is made directly to the
    /// objects in DataProvider, so later lookups see the changed state.
    /// </summary>
    public class PicklisteService : Service, IPicklisteService
    {
        /// <summary>
        /// Sort options taken from the PicklistenSortierung setting once, when the object is built;
        /// a later change to that setting does not reach this field.
        /// </summary>
        private readonly PicklistenSortOptions _defaultOptions;

        public PicklisteService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) :
            base(serviceProvider, settingsData, localizationProvider)
        {
            _defaultOptions = new PicklistenSortOptions()
            {
                PicklisteSortierung = settingsData.PicklistenSortierung
            };
        }

        #region Getter

        /// <summary>
        /// Gets the next pick data, attaches the box swap result and updates the picklist status. A
        /// picklist still in Angelegt moves to InBearbeitung and gets the current user as
        /// ActiveUser. When no open pick is returned, the status becomes Gepickt or InBox only if
        /// every position shares that status. When forbiddenIndex is given, the exception is thrown
        /// only after these changes, so they stay in place.
        /// </summary>
        private PickDaten GetDatenWithNextPick(PicklisteForFake pickliste, BoxenTauschenResult boxenTauschenResult, PicklistenSortOptions picklistenSortOptions, string forbiddenIndex = null, int autoStorePortId = 0)
        {
            var result = DataProvider.PickDatenWithNextPick(pickliste, picklistenSortOptions, CurrentUserName(), autoStorePortId);
            result.BoxenTauschenResult = boxenTauschenResult;
            if (pickliste.Status == PicklistenStatus.Angelegt)
            {
                pickliste.Status = PicklistenStatus.InBearbeitung;
                pickliste.ActiveUser = GetCurrentUser();
            }

            if (result.PicklistenPos.Count == 0)
            {
                // Example: one position Gepickt and one InBox passes neither All check, so the
                // status stays as it was; an empty position list passes the first check and
                // becomes Gepickt.
                if (pickliste.Positionen.All(p => p.Status == PicklistenPositionStatus.Gepickt))
                {
                    pickliste.Status = PicklistenStatus.Gepickt;
                }
                else if (pickliste.Positionen.All(p => p.Status == PicklistenPositionStatus.InBox))
                {
                    pickliste.Status = PicklistenStatus.InBox;
                }
            }

            // The exception carries the computed pick data as Content together with the
            // localization index, so the caller gets both the message and the next pick.
            if (forbiddenIndex != null)
                throw new ForbiddenContentException(LocalizationProvider.LocalizeServer(forbiddenIndex)) { Content = result, Index = forbiddenIndex };

            return result;
        }

        #endregion

        #region Setter

        /// <summary>
        /// Returns how many positions were removed. With a subset number, only the given position
        /// object is removed, giving 0 or 1. Without one, every position with the same article and
        /// storage location whose status is still below InBox is removed, including the given one.
        /// Example: three positions for the same article and location, one of them InBox, gives 2.
        /// </summary>
        private int RemovePicklistenPositionen(PicklisteForFake pickliste, PicklistenPositionForFake position, string subsetNumber)
        {
            var anz = 0;
            if (!string.IsNullOrEmpty(subsetNumber))
            {
                if (pickliste.Positionen.Remove(position))
                    anz++;
            }
            else
            {
                anz = pickliste.Positionen.RemoveAll(
                p => 
                    p.Artikel.Equals(position.Artikel) 
                    && p.WarenLagerPlatzKey.Equals(position.WarenLagerPlatzKey)
                    && p.Status < PicklistenPositionStatus.InBox);
            }
            return anz;
        }

        #endregion

        /// <summary>
        /// Starts a batch picking run by picklist key, using the AutoStore port from
        /// AutoStoreState. It calls DataProvider directly instead of GetDatenWithNextPick, so it
        /// does not change the picklist status here.
        /// </summary>
        public Task<PickDaten> StartSammelkommmissionierungAsync(CancellationToken cancellationToken, int picklisteKey, PicklistenSortOptions picklistenSortOptions)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key.Equals(picklisteKey));

                CheckResult(pickliste);

                // Alle Positionen, die in die Pickliste zum Picken hereinfallen, holen
                return DataProvider.PickDatenWithNextPick(pickliste, picklistenSortOptions, CurrentUserName(), AutoStoreState.PortId);
            });
        }

        /// <summary>
        /// Same as the key-based start, but the picklist is found by its PicklisteNr.
        /// </summary>
        public Task<PickDaten> StartSammelkommmissionierungAsync(CancellationToken cancellationToken, string number, PicklistenSortOptions picklistenSortOptions)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.PicklisteNr.Equals(number));

                CheckResult(pickliste);

                // Alle Positionen, die in die Pickliste zum Picken hereinfallen, holen
                return DataProvider.PickDatenWithNextPick(pickliste, picklistenSortOptions, CurrentUserName(), AutoStoreState.PortId);
            });
        }

        /// <summary>
        /// Starts rolling picking for a cart, using the first picklist on that cart with a status
        /// below Gepickt. If there is none, the cart has occupied boxes and the shipping-box option
        /// is on, the method returns pick data that holds only the first repacking entry. Otherwise
        /// the missing picklist goes to CheckResult.
        /// </summary>
        public Task<PickDaten> StartRollendeKommissionierungAsync(CancellationToken cancellationToken, int kommissionierwagenId, PicklistenSortOptions picklistenSortOptions)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Kommissionierwagen != null && p.Kommissionierwagen.Key == kommissionierwagenId && p.Status < PicklistenStatus.Gepickt);
                if (pickliste == null)
                {
                    // First throws if no cart has this key, so an unknown cart fails here instead
                    // of in CheckResult.
                    var kommissionierwagen = DataProvider.Kommissionierwagen.First(k => k.Key == kommissionierwagenId);
                    if (kommissionierwagen.BelegteBoxen > 0 && GetOptions().IstVersandboxenProzessmitRoKoAktiv)
                    {
                        var boxenUmpackenListe = DataProvider.GetBoxUmpackenListe(kommissionierwagen);
                        // Only the first repacking entry is used, and only when it is not null; an
                        // empty list or a null first entry falls through to the picklist check.
                        if (boxenUmpackenListe.Any() && boxenUmpackenListe[0] != null)
                            return new PickDaten()
                            {
                                BoxenUmpacken = boxenUmpackenListe[0]
                            };
                    }
                }
                CheckResult(pickliste);
                // Alle Positionen, die in die Pickliste zum Picken hereinfallen, holen
                return DataProvider.PickDatenWithNextPick(pickliste, picklistenSortOptions, CurrentUserName(), 0);
            });
        }

        /// <summary>
        /// Starts box filling for the picklist with the given number and returns the box filling
        /// data for the current user.
        /// </summary>
        public Task<BoxenFuellenDaten> StartBoxenFuellenAsync(CancellationToken cancellationToken, string number)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.PicklisteNr.Equals(number));

                CheckResult(pickliste);

                return DataProvider.GetBoxenFuellenDaten(pickliste, CurrentUserName());
            });
        }

        /// <summary>
        /// Books the article into its box through DataProvider, then reloads the box filling data
        /// so the caller sees the state after the booking.
        /// </summary>
        public Task<BoxenFuellenDaten> FuelleBoxAsync(CancellationToken cancellationToken, int picklistenId, BoxenFuellenArtikelInfo artikelInfo, Guid identifier)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklistenId);
                CheckResult(pickliste);
                DataProvider.FuelleBox(pickliste, artikelInfo);
                return DataProvider.GetBoxenFuellenDaten(pickliste, CurrentUserName());
            });
        }

        /// <summary>
        /// Looks up the box from the article info's BoxPlatzKey and marks it as the active
        /// pick-by-light box for the current user's key on this picklist; nothing is returned.
        /// </summary>
        public Task SelectBoxAsync(CancellationToken cancellationToken, int picklistenId, BoxenFuellenArtikelInfo artikelInfo, Guid identifier)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklistenId);
                CheckResult(pickliste);
                var currentBox = DataProvider.BoxenPlatz.GetBox(artikelInfo.BoxPlatzKey);
                DataProvider.WmsByLightList.SetAktivBoxForPickbyLight(GetCurrentUser().Key, pickliste, currentBox);
            });
        }

        /// <summary>
        /// Books one pick and handles shortfall and short quantity. The position must still be
        /// below InBox. A quantity above zero may swap boxes first and then books the pick.
        /// FehlmengenHandling then decides between re-reserving, dropping or re-reserving on listed
        /// locations, and MindermengenHandling between booking out and skipping. The result comes
        /// from GetDatenWithNextPick, with inventory and repacking details added.
        /// </summary>
        public Task<PickDaten> PickArtikelAsync(
            CancellationToken cancellationToken, 
            int picklistenId, 
            PickArtikelInfo artikelInfo, 
            PicklistenSortOptions picklistenSortOptions,
            Guid identifier)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklistenId);
                pickliste = CheckResult(pickliste);
                // A position that is already InBox or beyond counts as not open and leads to the
                // exception below.
                var position = pickliste.Positionen.FirstOrDefault(pos => pos.Key == artikelInfo.PicklistePosKey && pos.Status < PicklistenPositionStatus.InBox);
                if (position == null)
                    throw new DataProviderException("Keine offene Position gefunden!");

                BoxenTauschenActionResult boxenTauschenResult = null;

                // Zur Sicherheit noch mal prüfen ... falls Subsets und Reservierung möglich, hier einen Fehler schmeissen
                if (artikelInfo.SubsetValues?.Count > 0
                    && artikelInfo.FehlmengenHandling == PickArtikelFehlmengenHandling.NeuReservieren)
                    throw new ForbiddenContentException(LocalizationProvider.LocalizeServer("neu_reservieren_NichtsReserviertError")) { Index = "neu_reservieren_NichtsReserviertError" };

                // Wenn insgesamt Stueckzahl gepickt wurde, packe Artikel
                if (artikelInfo.Stueckzahl > 0)
                {
                    // A position without a box counts as box key 0. Example: the scanned box is 7
                    // and the position has no box, so with direct swapping on, boxes 7 and 0 are
                    // swapped before the pick is booked.
                    if (artikelInfo.BoxPlatzKey != (position.BoxPlatz?.Key ?? 0)
                        && GetOptions().IstPickenMobileBoxenDirektTauschen)
                    {
                        boxenTauschenResult = DataProvider.BoxenTauschen(artikelInfo.BoxPlatzKey, position.BoxPlatz?.Key ?? 0);
                        if (boxenTauschenResult.Error != InputErrorCode.None)
                            throw new DataProviderException($"Fehler beim Boxen tauschen: {boxenTauschenResult.Error}");
                    }

                    // The pick is booked by picklist key and article info; the position found
                    // above is not passed on.
                    DataProvider.PickArtikel(picklistenId, artikelInfo);
                }

                // NeuReservieren always ends in a ForbiddenContentException with the next pick
                // data attached, after the pick and status changes are applied.
                if (artikelInfo.FehlmengenHandling == PickArtikelFehlmengenHandling.NeuReservieren)
                {
                    return GetDatenWithNextPick(pickliste, boxenTauschenResult?.ReturnObjekt, picklistenSortOptions, "neu_reservieren_NichtsReserviertError");
                }
                else if (artikelInfo.FehlmengenHandling == PickArtikelFehlmengenHandling.NichtReservieren)
                {
                    // NichtReservieren removes the position or its open siblings; if nothing was
                    // removed, the next pick data comes back inside a "delete_pickPos_failed"
                    // exception.
                    if (RemovePicklistenPositionen(pickliste, position, artikelInfo.SubsetNumber) >= 1)
                        return GetDatenWithNextPick(pickliste, boxenTauschenResult?.ReturnObjekt, picklistenSortOptions);
                    return GetDatenWithNextPick(pickliste, boxenTauschenResult?.ReturnObjekt, picklistenSortOptions, "delete_pickPos_failed");
                }
                else if (artikelInfo.FehlmengenHandling == PickArtikelFehlmengenHandling.NeuReservierenListe)
                {
                    // NeuReservierenListe removes the position, re-reserves its quantity on the
                    // storage locations listed in the article info and appends the new positions
                    // to the picklist.
                    RemovePicklistenPositionen(pickliste, position, artikelInfo.SubsetNumber);
                    var allLagerplatze = DataProvider.Lagerplaetze.Where(p => artikelInfo.WarenLagerPlatzList.Any(k => k.Key == p.Key));
                    var positions = DataProvider.PicklistenPositionNeuReservieren(position, allLagerplatze.ToList());
                    pickliste.Positionen.AddRange(positions);

                    // This call updates the status and throws when no new positions came back;
                    // with new positions, control goes on to the short-quantity handling below.
                    GetDatenWithNextPick(pickliste, boxenTauschenResult?.ReturnObjekt, picklistenSortOptions, positions.Count > 0 ? null : "neu_reservieren_NichtsReserviertError");
                }

                // Ausbuchen ends in an "ausbuchen_failed" exception with the pick data.
                // Ueberspringen adds 10 to the Prio of every open position with the same article
                // and location, including the current one; for example, Prio 0 becomes 10.
                if (artikelInfo.MindermengenHandling == PickArtikelMindermengenHandling.Ausbuchen)
                    return GetDatenWithNextPick(pickliste, boxenTauschenResult?.ReturnObjekt, picklistenSortOptions, "ausbuchen_failed");
                else if (artikelInfo.MindermengenHandling == PickArtikelMindermengenHandling.Ueberspringen)
                    pickliste.Positionen.Where(p => p.Artikel.Equals(position.Artikel)
                    && p.WarenLagerPlatzKey.Equals(position.WarenLagerPlatzKey)
                    && p.Status < PicklistenPositionStatus.InBox).ToList().ForEach(p => p.Prio += 10);

                // The AutoStore port comes from the booking in the article info, or 0 when there
                // is none.
                var daten = GetDatenWithNextPick(pickliste, boxenTauschenResult?.ReturnObjekt, picklistenSortOptions, null, artikelInfo.AutoStoreWarenBuchung?.PortId ?? 0);
                // Only for the user name "laufendeInventur": when no position at the picked
                // storage location is still below InBox, that location's key is returned as
                // InventurCreated. Example: two positions at the location, one still Angelegt,
                // leaves it unset.
                if (CurrentUserName() == "laufendeInventur")
                {
                    var currendPos = position;
                    if (pickliste.Positionen.All(p => p.Status >= PicklistenPositionStatus.InBox || p.WarenLagerPlatzKey != currendPos.WarenLagerPlatzKey))
                    {
                        daten.InventurCreated = currendPos.WarenLagerPlatzKey;
                    }
                }

                // When the cart has no picks left but still has occupied boxes and the
                // shipping-box option is on, the first repacking entry is added to the result.
                if (daten.PicklistenPos.Count == 0 && pickliste.Kommissionierwagen != null && pickliste.Kommissionierwagen.BelegteBoxen > 0
                    && GetOptions().IstVersandboxenProzessmitRoKoAktiv)
                {
                    var boxenUmpackenListe = DataProvider.GetBoxUmpackenListe(pickliste.Kommissionierwagen);
                    if (boxenUmpackenListe.Any())
                        daten.BoxenUmpacken = boxenUmpackenListe[0];
                }

                return daten;
            });
        }

        /// <summary>
        /// Returns every picklist whose status is below Gepickt, in the order they are stored in
        /// DataProvider.
        /// </summary>
        public Task<List<Pickliste>> GetPicklistenStatusOffenAsync(CancellationToken cancellationToken)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var listen = new List<Pickliste>();
                foreach(var p in DataProvider.Picklisten)
                {
                    if(p.Status < PicklistenStatus.Gepickt)
                    {
                        listen.Add(p);
                    }
                }
                CheckResult(listen);
                return listen;
            });
        }

        /// <summary>
        /// Returns the picklists that are fully picked and were built from a VersandBoxen template.
        /// </summary>
        public Task<List<Pickliste>> GetPicklistenStatusBoxenFertigAsync(CancellationToken cancellationToken)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var listen = new List<Pickliste>();
                foreach(var p in DataProvider.Picklisten)
                {
                    if (p.Status == PicklistenStatus.Gepickt
                    && p.PicklistenVorlagenTyp == PicklistenVorlageTyp.VersandBoxen)
                    {
                        listen.Add(p);
                    }
                }
                CheckResult(listen);
                return listen;
            });
        }

        /// <summary>
        /// Returns template clones. Templates with a QuickSlot above zero come first, each group
        /// ordered by QuickSlot; for example, slots 3, 0, 1 and -1 give 1, 3, -1, 0. A cart id
        /// above zero selects only rolling-picking templates, otherwise only EazyShipping ones.
        /// Clones are used so that setting AuftragKey leaves the stored templates unchanged.
        /// </summary>
        public Task<List<PicklistenVorlage>> GetPicklistenVorlagenAsync(CancellationToken cancellationToken, int kommissionierwagenId = 0, string bestellNumber = null)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                bool roko = kommissionierwagenId > 0;
                var list = new List<PicklistenVorlage>();
                foreach (var v in 
                    DataProvider.PicklistenVorlagen.OrderBy(v => v.QuickSlot <= 0 ? 1 : 0).ThenBy(v => v.QuickSlot))
                {
                    // Nach Typ filtern, da nur Pickliste mit Typ RollendeKommissionierung oder EazyShipping von der Zentrale geholt werden kann
                    var clone = v.Clone();
                    if ((roko && clone.PicklistenVorlagenTyp == PicklistenVorlageTyp.RollendeKommisionierung)
                        || (!roko && clone.PicklistenVorlagenTyp == PicklistenVorlageTyp.EazyShipping))
                    {
                        // The order lookup runs again for each matching template, and all of them
                        // get the same order key.
                        if (bestellNumber != null)
                        {
                            // No order with the given number answers not found.
                            var auftrag = CheckResult(DataProvider.Auftraege.FirstOrDefault(b => b.AuftragsNr == bestellNumber));
                            clone.AuftragKey = auftrag.Key;
                        }
                        list.Add(clone);
                    }
                }
                CheckResult(list);
                return list;
            });
        }

        /// <summary>
        /// Returns the template count data from DataProvider without any further check.
        /// </summary>
        public Task<PicklistenVorlage> GetPicklistenVorlagenAnzahlAsync(CancellationToken cancellationToken, int picklistenVorlageId)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                return DataProvider.GetPicklistenVorlagenAnzahl(picklistenVorlageId);
            });
        }

        /// <summary>
        /// Creates a picklist from a template for an optional order, without a cart, and returns
        /// the first pick. It uses _defaultOptions and the AutoStore port.
        /// </summary>
        public Task<PickDaten> CreatePicklisteAsync(CancellationToken cancellationToken, int picklistenVorlageId, Guid identifier, int auftrag = 0)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.CreatePickliste(picklistenVorlageId, 0, auftrag); // roko Id 0, Roko nicht möglich
                CheckResult(pickliste);
                return DataProvider.PickDatenWithNextPick(pickliste, _defaultOptions, CurrentUserName(), AutoStoreState.PortId);
            });
        }

        /// <summary>
        /// Creates a rolling-picking picklist for a cart and checks both the picklist and its cart.
        /// It uses port 0 and copies the picklist's order count into AnzahlBestellungen.
        /// </summary>
        public Task<PickDaten> CreateRollendeKommissionierungPicklisteAsync(CancellationToken cancellationToken, int picklistenVorlageId, int kommissionierwagenId, Guid identifier)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.CreatePickliste(picklistenVorlageId, kommissionierwagenId, 0);
                CheckResult(pickliste);
                CheckResult(pickliste.Kommissionierwagen);

                var pickData = DataProvider.PickDatenWithNextPick(pickliste, _defaultOptions, CurrentUserName(), 0);
                pickData.AnzahlBestellungen = pickliste.AnzahlAuftrage;
                CheckResult(pickData);
                return pickData;
            });
        }

        /// <summary>
        /// Checks that the picklist exists, then builds the details from the article alone; First
        /// throws if the article key is unknown.
        /// </summary>
        public Task<PickDetails> GetPickDetailsAsync(CancellationToken cancellationToken, int picklisteId, int artikelId, int platzId)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklisteId);
                CheckResult(pickliste);
                var artikel = DataProvider.ArtikelList.First(a => a.Key == artikelId);
                var artikelDetails = DataProvider.GetArtikelDetails(artikel);
                return new PickDetails()
                {
                    ArtikelDetails = artikelDetails
                };
            });
        }

        /// <summary>
        /// Swaps two boxes and stops with the error code if the swap fails. The result goes through
        /// GetDatenWithNextPick, so the picklist status may move forward; with no sort options the
        /// defaults are used.
        /// </summary>
        public Task<PickDaten> BoxenTauschenAsync(CancellationToken cancellationToken, int picklistenId, int firstBoxId, int secondBoxId, PicklistenSortOptions picklistenSortOptions)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklistenId);
                CheckResult(pickliste);
                var result = DataProvider.BoxenTauschen(firstBoxId, secondBoxId);
                if (result.Error != InputErrorCode.None)
                    throw new DataProviderException($"Fehler beim Boxen tauschen: {result.Error}");
                return GetDatenWithNextPick(pickliste, result.ReturnObjekt, picklistenSortOptions ?? _defaultOptions);
            });
        }

        /// <summary>
        /// Repacks one box into another without any picklist, then returns pick data that holds
        /// only the cart's next repacking entry, or nothing when none is left.
        /// </summary>
        public Task<PickDaten> BoxenUmpackenAsync(
            CancellationToken cancellationToken,
            int kommissionierwagenId,
            int sourceBoxId,
            int targetBoxId)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                // The error code from the out parameter is checked before the cart is looked up,
                // so a failed repack never reads the cart.
                DataProvider.BoxenUmpacken(sourceBoxId, targetBoxId, out var error);
                if (error != InputErrorCode.None)
                    throw new DataProviderException($"Fehler beim Boxen umpacken: {error}");

                var kommissionierwagen = DataProvider.Kommissionierwagen.First(k => k.Key == kommissionierwagenId);
                var boxenUmpackenListe = DataProvider.GetBoxUmpackenListe(kommissionierwagen);
                var daten = new PickDaten();
                if (boxenUmpackenListe.Any())
                {
                    daten.BoxenUmpacken = boxenUmpackenListe[0];
                }

                return daten;
            });
        }

        /// <summary>
        /// Removes the pick-by-light entries of the picklist and returns true once the call
        /// completes without an exception.
        /// </summary>
        public Task<bool> DeleteWms2LightAsync(CancellationToken cancellationToken, int picklisteId)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                DataProvider.WmsByLightList.DeletePickByLightForPickliste(picklisteId);
                return true;
            });
        }

        /// <summary>
        /// Returns the overview of the picklist's positions in the order given by the caller's sort
        /// options.
        /// </summary>
        public Task<List<PicklistenPosInUebersicht>> PicklisteOverviewAsync(CancellationToken cancellationToken, int picklisteId, PicklistenSortOptions picklistenSortOptions)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklisteId);
                CheckResult(pickliste);
                return DataProvider.GetPicklistenPosUebersicht(pickliste, picklistenSortOptions);
            });
        }

        /// <summary>
        /// Sets the given status directly. ActiveUser becomes the current user only for
        /// InBearbeitung and is cleared for any other status.
        /// </summary>
        public Task ResetPicklisteStatusAsync(CancellationToken cancellationToken, int picklisteId, PicklistenStatus status, Guid identifier)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklisteId);
                pickliste = CheckResult(pickliste);
                pickliste.ActiveUser = status == PicklistenStatus.InBearbeitung ? GetCurrentUser() : null;
                pickliste.Status = status;
            });
        }

        /// <summary>
        /// Moves a position's pick to one storage location: the picklist is found by searching all
        /// picklists for the position key, and new positions are reserved on that location. When
        /// their quantities add up to the original pick count, the original and its open siblings
        /// are removed. Example: original 10 and new 6 plus 4 removes the original; new 6 alone
        /// keeps both.
        /// </summary>
        public Task<PickDaten> LagerplatzTauschenAsync(
            CancellationToken cancellationToken,
            int picklistePosId,
            int lagerPlatzId,
            PicklistenSortOptions picklistenSortOptions)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Positionen.Any(pos => pos.Key == picklistePosId));
                var position = pickliste?.Positionen.FirstOrDefault(pos => pos.Key == picklistePosId);
                if (position == null)
                {
                    // A missing picklist or position both go to CheckResult with null; the null
                    // return is reached only if that call returns.
                    CheckResult<object>(null);
                    return null;
                }

                var lagerplaetzeListe = DataProvider.Lagerplaetze.Where(p => p.Key == lagerPlatzId);
                var positions = DataProvider.PicklistenPositionNeuReservieren(position, lagerplaetzeListe.ToList());
                if (positions.Sum(p => p.PickAnzahl).IsMengeEqualTo(position.PickAnzahl))
                    RemovePicklistenPositionen(pickliste, position, null);

                // Priority -5 is given to each new position before it is added to the picklist.
                positions.ForEach(p => p.Prio = -5);
                pickliste.Positionen.AddRange(positions);

                return GetDatenWithNextPick(pickliste, null, picklistenSortOptions);
            });
        }

        /// <summary>
        /// Builds the subset order list for a position. Each missing picklist, position, storage
        /// location or article-on-location stops the method with its own message. Candidates are
        /// positions still Angelegt with the same article and location, whose box is unset or
        /// matches the position's box, and whose quantity does not exceed the stock factor.
        /// </summary>
        public Task<List<SubsetAuftrag>> GetPicklistenSubsetsForSubsetAsync(CancellationToken cancellationToken, int picklistenPosId, string subsetNumber)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Positionen.Any(pos => pos.Key == picklistenPosId));
                if (pickliste == null)
                    throw new DataProviderException("Pickliste nicht gefunden!");

                var position = pickliste.Positionen.FirstOrDefault(pos => pos.Key == picklistenPosId);
                if (position == null)
                    throw new DataProviderException("Keine offene Position gefunden!");

                var lagerPlatz = DataProvider.Lagerplaetze.FirstOrDefault(l => l.Key == position.WarenLagerPlatzKey);
                if (lagerPlatz == null)
                    throw new DataProviderException("Lagerplatz nicht gefunden!");

                var artikel = position.Artikel;

                // Item suchen
                var artikelAufLagerPlatz = lagerPlatz.Artikel.FirstOrDefault(a => a.Key == artikel.Key && a.SubsetNumber == subsetNumber);
                if(artikelAufLagerPlatz == null)
                    throw new DataProviderException("Artikel auf Lagerplatz nicht gefunden!");

                // Starts from the current stock of the matching subset on the storage location;
                // each accepted position uses up its share of it.
                decimal menge = artikelAufLagerPlatz.MengeAktuell;

                var apos = pickliste.Positionen.Where(pos =>
                    pos.Status == PicklistenPositionStatus.Angelegt &&
                    pos.Artikel.Key == artikel.Key &&
                    pos.WarenLagerPlatzKey == lagerPlatz.Key &&
                    ((pos.BoxPlatz?.Key ?? 0) == 0 ||
                    (pos.BoxPlatz.Key == (position.BoxPlatz?.Key ?? 0))) &&
                    (pos.PickAnzahl * pos.BestandFactor) <= artikelAufLagerPlatz.BestandsFaktor).ToList();

                var list = new List<SubsetAuftrag>();
                foreach (var pos in apos)
                {
                    var bestandFactor = pos.BestandFactor;
                    var stueckZahl = pos.PickAnzahl * bestandFactor;
                    // Positions are filled greedily in list order. Example: stock 10 and positions
                    // needing 4, 8 and 5 takes 4, leaving 6; skips 8; takes 5, leaving 1.
                    if (stueckZahl <= menge)
                    {
                        list.Add(new SubsetAuftrag
                        {
                            StueckzahlAuftrag = pos.PickAnzahl,
                            BestandFactor = bestandFactor,
                            SubsetDimensionen = pos.SubsetDimension,
                            AuftragPosKey = pos.BestellungPositionKey,
                            PicklistePosKey = pos.Key,
                            AuftragsNummer = pos.Bestellung.AuftragsNr,
                        });
                        menge -= stueckZahl;
                        // The loop stops as soon as the remaining stock reaches zero or less.
                        if (menge <= 0) break;
                    }
                }

                return list;
            });
        }

        /// <summary>
        /// Adds up pick quantities per storage location in the order from GetOrderedPositions with
        /// default-constructed sort options. Locations appear in the order of their first position.
        /// Example: at one location, 3 Angelegt and 2 picked gives PickMenge 5 and PickedMenge 2.
        /// </summary>
        public Task<List<PicklistenPosPlaetze>> PicklistenPosPlaetzeAsync(CancellationToken cancellationToken, int picklisteId)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklisteId);
                CheckResult(pickliste);

                var list = new List<PicklistenPosPlaetze>();
                foreach (var position in DataProvider.GetOrderedPositions(pickliste, new PicklistenSortOptions()))
                {
                    var lagerPlatz = list.FirstOrDefault(p => position.WarenLagerPlatzKey.Equals(p.Key));
                    if (lagerPlatz == null)
                    {
                        lagerPlatz = new PicklistenPosPlaetze()
                        {
                            Key = position.WarenLagerPlatzKey,
                            Name = position.WarenLagerPlatzName,
                        };
                        list.Add(lagerPlatz);
                    }

                    lagerPlatz.PickMenge += position.PickAnzahl;
                    // Any status beyond Angelegt counts as picked for PickedMenge.
                    lagerPlatz.PickedMenge += position.Status > PicklistenPositionStatus.Angelegt ? position.PickAnzahl : 0;
                }
                return list;
            });
        }

        public Task RequestBinAsync(CancellationToken cancellationToken, int picklisteId, int picklistePosId)
        {
            return DelayedTaskAsync(cancellationToken, null);
        }

        /// <summary>
        /// Only a picklist still in Angelegt can be removed; any other status throws
        /// NotFoundException with the status in its message.
        /// </summary>
        public Task DeletePicklisteAsync(CancellationToken cancellationToken, int picklistenId)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Key == picklistenId);
                pickliste = CheckResult(pickliste);

                if (pickliste.Status != PicklistenStatus.Angelegt)
                    throw new NotFoundException($"Picklisten im Status {pickliste.Status} können nicht gelöscht werden");

                DataProvider.Picklisten.Remove(pickliste);
            });
        }

        /// <summary>
        /// The cart lookup comes first, so an unknown cart throws before the picklist is searched.
        /// The first picklist on the cart is taken regardless of its status and must be in Angelegt
        /// to be removed.
        /// </summary>
        public Task DeletePicklisteFromKommissionierwagenAsync(CancellationToken cancellationToken, int kommissionierwagenId)
        {
            return DelayedTaskAsync(cancellationToken, () =>
            {
                var kommissionierwagen = DataProvider.Kommissionierwagen.First(k => k.Key == kommissionierwagenId);
                var pickliste = DataProvider.Picklisten.FirstOrDefault(p => p.Kommissionierwagen?.Key == kommissionierwagenId);
                pickliste = CheckResult(pickliste);

                if (pickliste.Status != PicklistenStatus.Angelegt)
                    throw new NotFoundException($"Picklisten im Status {pickliste.Status} können nicht gelöscht werden");

                DataProvider.Picklisten.Remove(pickliste);

                // After removal, the cart's article quantity is reset to zero and its colour is
                // cleared.
                kommissionierwagen.ArtikelMenge = 0.0m;
                kommissionierwagen.Color = null;
            });
        }
    }
}
