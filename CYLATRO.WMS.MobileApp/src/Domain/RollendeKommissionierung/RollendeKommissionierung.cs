/*
 * Runs rolling picking with a picking cart on top of the shared picking base class. Assigning a
 * cart either creates a new pick list or asks the server for the cart's existing one. Server
 * requests report back through handlers that the constructor subscribes and Dispose removes. A
 * pick takes two steps: PickArtikelFinished stores the entered quantity in PickedMenge and raises
 * an event, then SelectBoxFinished caps it to the chosen box's order quantity and sends it. Each
 * successful pick subtracts the sent amount, and the article info is kept while the position stays
 * pooled. Every server result passes through HandleNewPickDaten, which fills in missing boxes and
 * the list key from the current data before replacing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using IPickArtikelServiceRequest = CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.IPickArtikelServiceRequest;

namespace CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung
{
    public sealed class RollendeKommissionierung : Kommissionierung, IRollendeKommissionierung
    {
        /// <summary>
        /// Backing field for Kommissionierwagen; assigning it through the property, not here, is
        /// what starts loading the cart's pick list.
        /// </summary>
        private Kommissionierwagen _kommissionierwagen;
        public event Action<Exception> OnStartPicklisteThrewException;
        public event Action OnStartPicklisteBoxenNotEmpty;
        public event Action OnStartPicklisteExists;
        public event Action OnPickArtikelFinished;
        public event Action OnBoxenRequested;
        public event Action<BoxPlatzAllInfo, BoxPlatzAllInfo> OnBoxenSelected;
        /// <summary>
        /// Passes the chosen box, the done button's title and icon, and the action to run when
        /// done.
        /// </summary>
        public event Action<BoxPlatz, string, string, Action> OnShowArtikelListSelected;

        public IStartPicklisteServiceRequest StartPicklisteServiceRequest { get; }
        public IDeletePicklisteServiceRequest DeletePicklisteServiceRequest { get; }
        public IBoxenTauschenServiceRequest BoxenTauschenServiceRequest { get; }
        public IBoxenUmpackenServiceRequest BoxenUmpackenServiceRequest { get; }
        /// <summary>
        /// Quantity entered in PickArtikelFinished that still has to be spread over boxes; each
        /// successful pick subtracts what was sent, e.g. 10 entered and 4 sent leaves 6.
        /// </summary>
        public decimal PickedMenge { get; private set; }
        /// <summary>
        /// Kept so SelectBoxFinished can reapply the handling chosen with the entered quantity when
        /// it rebuilds the article info.
        /// </summary>
        public PickArtikelMindermengenHandling MindermengenHandling { get; private set; }
        public PickArtikelFehlmengenHandling FehlmengenHandling { get; private set; }

        public Kommissionierwagen Kommissionierwagen
        {
            get => _kommissionierwagen;
            set
            {
                // A non-null cart immediately loads or creates its pick list; null only clears the
                // field and sends no request.
                Set(ref _kommissionierwagen, value);
                if (value != null)
                    ContinueWithKommissionierwagen();
            }
        }

        public RollendeKommissionierung(
            ILocalizationProvider localizationProvider,
            IActionSheetService actionSheetService,
            IPickArtikelServiceRequest pickArtikelServiceRequest,
            IStartPicklisteServiceRequest startPicklisteServiceRequest,
            IBoxenTauschenServiceRequest boxenTauschenServiceRequest,
            IBoxenUmpackenServiceRequest boxenUmpackenServiceRequest,
            IDeleteWms2LightServiceRequest deleteWms2LightServiceRequest,
            IResetPicklisteStatusServiceRequest resetPicklisteStatusServiceRequest,
            IKommissionierungLagerplatzTauschenServiceRequest lagerplatzTauschenServiceRequest,
            IDeletePicklisteServiceRequest deletePicklisteServiceRequest,
            IUserState userState,
            IAlertService alertService)
            : base(
                localizationProvider: localizationProvider,
                actionSheetService: actionSheetService,
                pickArtikelServiceRequest: pickArtikelServiceRequest,
                deleteWms2LightServiceRequest: deleteWms2LightServiceRequest,
                resetPicklisteStatusServiceRequest: resetPicklisteStatusServiceRequest,
                lagerplatzTauschenServiceRequest: lagerplatzTauschenServiceRequest,
                userState: userState,
                alertService: alertService)
        {
            // Only the four requests owned here are checked for null; the others are handed to the
            // base class.
            StartPicklisteServiceRequest = startPicklisteServiceRequest ?? throw new ArgumentNullException(nameof(startPicklisteServiceRequest));
            DeletePicklisteServiceRequest = deletePicklisteServiceRequest ?? throw new ArgumentNullException(nameof(deletePicklisteServiceRequest));
            BoxenUmpackenServiceRequest = boxenUmpackenServiceRequest ?? throw new ArgumentNullException(nameof(boxenUmpackenServiceRequest));
            BoxenTauschenServiceRequest = boxenTauschenServiceRequest ?? throw new ArgumentNullException(nameof(boxenTauschenServiceRequest));
            // Each subscription here has a matching removal in Dispose, so a new handler needs its
            // removal added there too.
            StartPicklisteServiceRequest.OnThrewException += StartPickliste_OnThrewException;
            StartPicklisteServiceRequest.OnSucceeded += StartPickliste_OnSucceeded;
            PickArtikelServiceRequest.OnSucceeded += PickArtikelServiceRequest_OnSucceeded;
            BoxenTauschenServiceRequest.OnSucceeded += BoxenTauschenServiceRequest_OnSucceeded;
            BoxenUmpackenServiceRequest.OnSucceeded += BoxenUmpackenServiceRequest_OnSucceeded;
            LagerplatzTauschenServiceRequest.OnSucceeded += LagerplatzTauschenServiceRequest_OnSucceeded;
        }

        public bool IsPositionPooled(PicklistenPosition pickDaten)
        {
            // A position counts as pooled only while a picked quantity is pending and at least one
            // of its boxes has a status above Angelegt; a null position is never pooled.
            return PickedMenge > 0 && pickDaten?.BoxPlatz.Any(b => b.Status > PicklistenPositionStatus.Angelegt) == true;
        }

        public override string GetNextLagerPlatzName()
        {
            // Gives null while more has been entered than the current article info sends, e.g.
            // PickedMenge 10 against Stueckzahl 4. With no article info the lifted comparison is
            // false and the base result is returned.
            return PickedMenge > PickArtikelInfo?.Stueckzahl ? null : base.GetNextLagerPlatzName();
        }

        protected override void Dispose(bool disposing)
        {
            // Removes exactly the handlers added in the constructor before the base class
            // disposes, so the requests stop calling into this instance.
            StartPicklisteServiceRequest.OnThrewException -= StartPickliste_OnThrewException;
            StartPicklisteServiceRequest.OnSucceeded -= StartPickliste_OnSucceeded;
            PickArtikelServiceRequest.OnSucceeded -= PickArtikelServiceRequest_OnSucceeded;
            BoxenTauschenServiceRequest.OnSucceeded -= BoxenTauschenServiceRequest_OnSucceeded;
            BoxenUmpackenServiceRequest.OnSucceeded -= BoxenUmpackenServiceRequest_OnSucceeded;
            LagerplatzTauschenServiceRequest.OnSucceeded -= LagerplatzTauschenServiceRequest_OnSucceeded;
            base.Dispose(disposing);
        }

        protected override void PerformPick()
        {
            // A missing article info throws even while a request is running; if one is running,
            // the call is dropped rather than queued.
            var pickArtikelInfo = PickArtikelInfo ?? throw new InvalidOperationException($"{nameof(RollendeKommissionierung)}.{nameof(PerformPick)}: {nameof(PickArtikelInfo)} is null");

            if (PickArtikelServiceRequest.IsRefreshing)
                return;

            // The shared request object is refilled from the current pick data and sort options on
            // every pick.
            PickArtikelServiceRequest.ArtikelInfo = pickArtikelInfo;
            PickArtikelServiceRequest.PicklistenId = PickDaten.PicklisteKey;
            PickArtikelServiceRequest.PicklistenSortOptions = SortOptions;
            PickArtikelServiceRequest.Refresh();
        }

        protected override MobileRechtKey GetNichtReservierenBerechtigung()
        {
            return MobileRechtKey.RollendeKommissionierungMengeNichtReservieren;
        }

        protected override MobileRechtKey GetAusbuchenBerechtigung()
        {
            return MobileRechtKey.RollendeKommissionierungFehlbestandAusbuchen;
        }

        private void StartPickliste_OnThrewException(Exception e)
        {
            // Only an exception of exactly type NotFoundException is handled here; derived types
            // go to OnStartPicklisteThrewException. A new list is created only if the cart has a
            // free box, otherwise OnStartPicklisteBoxenNotEmpty is raised.
            if (e.GetType() == typeof(NotFoundException))
            {
                if (Kommissionierwagen.FreieBoxen > 0)
                    CreatePickliste();
                else
                    OnStartPicklisteBoxenNotEmpty?.Invoke();
            }
            else
                OnStartPicklisteThrewException?.Invoke(e);
        }

        private void StartPickliste_OnSucceeded()
        {
            // A success without a result leaves the current pick data unchanged and raises
            // nothing.
            if (StartPicklisteServiceRequest?.Result == null)
                return;

            SetPickDaten(StartPicklisteServiceRequest.Result);
            OnStartPicklisteExists?.Invoke();
        }

        private void PickArtikelServiceRequest_OnSucceeded()
        {
            var picklistenDaten = PickArtikelServiceRequest?.Result;
            if (picklistenDaten == null)
                return;
            
            // Only the first position of the returned list decides whether the article info is
            // kept.
            var pickPos = picklistenDaten.PicklistenPos?.FirstOrDefault();
            
            // PickedMenge is reduced before IsPositionPooled runs, so the check sees the
            // remainder: 10 entered and 10 sent leaves 0 and resets the article info; 4 sent
            // leaves 6 and keeps it if a box of that position has a status above Angelegt.
            var currentMenge = PickArtikelInfo?.Stueckzahl;
            if (currentMenge > 0)
            {
                PickedMenge -= currentMenge.Value;
            }

            HandleNewPickDaten(picklistenDaten, resetArtikelInfo: !IsPositionPooled(pickPos));
        }

        private void BoxenTauschenServiceRequest_OnSucceeded()
        {
            // Box swaps and repacking keep the article info so picking can continue with the same
            // article.
            HandleNewPickDaten(BoxenTauschenServiceRequest.Result, false);
        }

        private void BoxenUmpackenServiceRequest_OnSucceeded()
        {
            HandleNewPickDaten(BoxenUmpackenServiceRequest.Result, false);
        }

        private void LagerplatzTauschenServiceRequest_OnSucceeded()
        {
            // Unlike box swaps and repacking, a storage-location swap clears the article info.
            HandleNewPickDaten(LagerplatzTauschenServiceRequest.Result, true);
        }

        /// <summary>
        /// Results may omit boxes or the list key. A null or empty box list is replaced by the
        /// current one, and a key of 0 by the current key, which stays 0 without current data. The
        /// incoming object is changed in place.
        /// </summary>
        private void HandleNewPickDaten(PickDaten daten, bool resetArtikelInfo)
        {
            if (daten == null)
                return;
            
            // Read before PickDaten is replaced, since the assignment below overwrites the source.
            var currentBoxen = PickDaten?.Boxen;
            if (daten.Boxen == null || daten.Boxen.Count == 0)
                daten.Boxen = currentBoxen;
            
            if (daten.PicklisteKey == 0)
                daten.PicklisteKey = PickDaten?.PicklisteKey ?? 0;

            if (resetArtikelInfo)
                PickArtikelInfo = null;

            // Assigned last, so the object is complete and the article info already cleared when
            // PickDaten changes.
            PickDaten = daten;
        }

        private void ContinueWithKommissionierwagen()
        {
            // This check matters for calls from ReloadPickliste, which bypass the setter.
            if (Kommissionierwagen == null)
                return;

            // With no occupied boxes a new list is created without asking the server. Otherwise
            // the server is asked for the cart's list, and a not-found answer falls back to
            // creation in StartPickliste_OnThrewException.
            if (Kommissionierwagen.BelegteBoxen == 0)
            {
                CreatePickliste();
            }
            else
            {
                StartPicklisteServiceRequest.KommissionierwagenId = Kommissionierwagen.Key;
                StartPicklisteServiceRequest.PicklistenSortOptions = SortOptions;
                StartPicklisteServiceRequest.Refresh();
            }
        }

        public override void PickArtikelFinished()
        {
            // A positive quantity is only stored and announced here; SelectBoxFinished sends it
            // once a box is chosen. A quantity of zero or less either requests another location
            // for re-reservation handling or is sent straight away.
            var pickArtikelInfo = PickArtikelInfo ?? throw new InvalidOperationException($"{nameof(RollendeKommissionierung)}.{nameof(PickArtikelFinished)}: {nameof(PickArtikelInfo)} is null");

            if (pickArtikelInfo.Stueckzahl > 0)
            {
                PickedMenge = pickArtikelInfo.Stueckzahl;
                MindermengenHandling = pickArtikelInfo.MindermengenHandling;
                FehlmengenHandling = pickArtikelInfo.FehlmengenHandling;
                OnPickArtikelFinished?.Invoke();
            }
            else if (PickArtikelInfo.FehlmengenHandling == PickArtikelFehlmengenHandling.NeuReservierenListe)
            {
                AndererLagerplatzRequested?.Invoke();
            }
            else
            {
                PerformPick();
            }
        }

        public override void ReloadPickliste()
        {
            // Repeats the cart logic with the current cart, so it may create a new list when no
            // box is occupied.
            ContinueWithKommissionierwagen();
        }

        public void SelectBoxFinished(int boxPlatzKey)
        {
            // A box selection without a pending article info is ignored.
            if (PickArtikelInfo == null)
                return;
            
            // The box is looked up by key in the current position, falling back to its first box.
            // With no position or boxes the order quantity is 0, so 0 is sent.
            var auftragMenge = (CurrendPickPos?.BoxPlatz?.FirstOrDefault(b => b.Key == boxPlatzKey) ?? CurrendPickPos?.BoxPlatz?.FirstOrDefault())?.AuftragMenge ?? 0;
            // Sends at most the box's order quantity. PickedMenge 10 with AuftragMenge 4 gives 4,
            // and both handlings fall back to their defaults. PickedMenge 3 with AuftragMenge 4
            // gives 3 with the stored handlings.
            var newMenge = Math.Min(PickedMenge, auftragMenge);
            
            PickArtikelInfo.Stueckzahl = newMenge;
            PickArtikelInfo.MindermengenHandling = PickedMenge <= auftragMenge ? MindermengenHandling : default(PickArtikelMindermengenHandling);
            PickArtikelInfo.FehlmengenHandling = PickedMenge <= auftragMenge ? FehlmengenHandling : default(PickArtikelFehlmengenHandling);
            PickArtikelInfo.BoxPlatzKey = boxPlatzKey;

            if (CurrendPickPos != null)
                PickArtikelInfo.PicklistePosKey = CurrendPickPos.Key;

            // This check uses the handling just set, so it only fires when the whole entered
            // quantity fits the box.
            if (PickArtikelInfo.FehlmengenHandling == PickArtikelFehlmengenHandling.NeuReservierenListe)
            {
                AndererLagerplatzRequested?.Invoke();
            }
            else
            {
                PerformPick();
            }
        }

        public void BoxenRequested()
        {
            // Only forwards to OnBoxenRequested; no request is sent.
            OnBoxenRequested?.Invoke();
        }

        public void SwapBoxes(BoxPlatz firstBox, BoxPlatz secondBox)
        {
            // Expects loaded pick data; the result returns through
            // BoxenTauschenServiceRequest_OnSucceeded and keeps the article info.
            BoxenTauschenServiceRequest.PicklistenId = PickDaten.PicklisteKey;
            BoxenTauschenServiceRequest.PicklistenSortOptions = SortOptions;
            BoxenTauschenServiceRequest.FirstBoxId = firstBox.Key;
            BoxenTauschenServiceRequest.SecondBoxId = secondBox.Key;
            BoxenTauschenServiceRequest.Refresh();
        }

        public void BoxenUmpacken()
        {
            // Source and target come from the repack suggestion in the current pick data, so
            // PickDaten.BoxenUmpacken with both boxes and a current cart must be set.
            BoxenUmpackenServiceRequest.KommissionierwagenId = Kommissionierwagen.Key;
            BoxenUmpackenServiceRequest.SourceBoxId = PickDaten.BoxenUmpacken.QuellBox.Key;
            BoxenUmpackenServiceRequest.TargetBoxId = PickDaten.BoxenUmpacken.ZielBox.Key;
            BoxenUmpackenServiceRequest.Refresh();
        }

        public void BoxenSelected(List<BoxPlatzAllInfo> markedBoxes)
        {
            // Listeners are raised only for exactly two marked boxes; any other count, e.g. one or
            // three, is ignored.
            if (markedBoxes.Count == 2)
                OnBoxenSelected?.Invoke(markedBoxes[0], markedBoxes[1]);
        }

        public void ShowArtikelList(BoxPlatz selectedBox, string doneButtonTitle, string doneIcon, Action doneCommand)
        {
            // Only forwards the selection and the done button's settings to listeners; nothing is
            // loaded here.
            OnShowArtikelListSelected?.Invoke(selectedBox, doneButtonTitle, doneIcon, doneCommand);
        }

        public void DeletePickliste(Kommissionierwagen kommissionierwagen)
        {
            // Uses the cart passed in rather than the current one; no handler here subscribes to
            // this request's result.
            DeletePicklisteServiceRequest.KommissionierwagenId = kommissionierwagen.Key;
            DeletePicklisteServiceRequest.Refresh();
        }
    }
}
