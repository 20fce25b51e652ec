/*
 * Drives the page where the source storage place for a collective transfer is scanned, and where
 * articles from that place are booked onto the transfer place held in the shared
 * ISammelUmlagerung. One input field, ArtikelOrLagerPlatz, serves both steps. Until
 * QuellLagerPlatz is set, a submit resolves a storage place through the base class. After that,
 * the input is first tried as an article on that place through the ArtikelEingabe sub view model,
 * and only a NotFoundException turns it back into a place lookup. Finished articles go to
 * ArtikelAufUmlagerungsplatzUmlagern, and each successful transfer reloads the list of articles
 * already on the transfer place; that list decides whether the Zielplatz and AnderesLager commands
 * can run. Subscriptions are made in OnAppearing and removed in OnDisappearing, except the
 * background lookup handlers, which last for one submit.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Umlagerung;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    /// <summary>
    /// Takes its storage-place input and LagerPlatzServiceRequest from SelectLagerPlatzViewModel
    /// and adds article entry, quantity input and the transfer-place article list on top.
    /// </summary>
    public class SelectQuellLagerPlatzViewModel : SelectLagerPlatzViewModel, IEditControlsViewModel
    {
        /// <summary>
        /// Loads the articles lying on the transfer place; its PlatzId is set to the
        /// UmlagerungsPlatz key on every appearing.
        /// </summary>
        private readonly IGetAllArtikelAufWarenLagerPlatzServiceRequest _getAllArtikelAufWarenLagerPlatzServiceRequest;
        /// <summary>
        /// Keyword article search used by ArtikelEingabe; its PlatzId follows the source place and
        /// is 0 while no source place is chosen.
        /// </summary>
        private readonly IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest _getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest;
        private string _instruction;

        /// <summary>
        /// After ShowArtikelEingabe or HideArtikelEingabe, this is always the opposite of
        /// ArtikelEingabe.IsVisible, so only one of the two inputs is shown.
        /// </summary>
        private bool _isLagerPlatzEingabeVisible;
        private bool _isAnderesLagerButtonVisible;

        public SelectQuellLagerPlatzViewModel(
            IPageViewModelParams parameters,
            ILagerPlatzMitBestandServiceRequest selectLagerPlatz,
            ISammelUmlagerung sammelUmlagerung,
            IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest
                getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest) : base(
            parameters, selectLagerPlatz)
        {
            SammelUmlagerung = sammelUmlagerung ?? throw new ArgumentNullException(nameof(sammelUmlagerung));
            _getAllArtikelAufWarenLagerPlatzServiceRequest = getAllArtikelAufWarenLagerPlatzServiceRequest ??
                                                             throw new ArgumentNullException(
                                                                 nameof(
                                                                     getAllArtikelAufWarenLagerPlatzServiceRequest));
            _getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest =
                getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest ??
                throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest));

            ArtikelEingabe = CreateSubViewModel<ArtikelEingabeViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>>();
            // Article search runs through the keyword request whose PlatzId tracks the source
            // place, so a scanned number is searched on that place.
            ArtikelEingabe.FindArtikelServiceRequest = getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest;
            ArtikelEingabe.AreEditControlsEnabled = true;
            IsDeleteButtonVisible = true;
            ArtikelEingabe.ProofMhdChargeIsAvailable = true;

            MengenEingabeViewModel = CreateSubViewModel<MengenEingabeViewModel>();
            // The quantity input offers only the manual and locked modes.
            MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual, MengenEingabeMode.Locked);

            // The list is built on the request targeting the transfer place, not on the keyword
            // request used for scanning.
            ArtikelAufPlatzListViewModel = CreateSubViewModel<ArtikelPreviewMitMhdChargenListViewModel<ArtikelAufPlatzMitMhdChargen>>(getAllArtikelAufWarenLagerPlatzServiceRequest);

            // Zielplatz can run only once the transfer-place list holds at least one item;
            // ArtikelAufPlatz_Items_Changed re-evaluates this.
            ZielPlatzCommand = CreateCommand(Zielplatz, AreThereLoadedArtikelAufPlatz);
            AnderesLagerCommand = CreateCommand(AnderesLager, CanAnderesLagerCommandBeExecuted);

            DeleteCommand = CreateCommand(DeleteArtikel);

            IsZielplatzButtonVisible = true;

            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_Title");
            Instruction = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_Instruction");
            LagerPlatzTitle = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_LagerPlatz");
            SubmitButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_Submit_Button_Title");
            MengeTitle = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_Menge");
            // The list title names the transfer place; with no transfer place, null is passed as
            // the format argument.
            ArtikelAufPlatzListViewModel.Title = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_ArtikelAufPlatz_Title", sammelUmlagerung.UmlagerungsPlatz?.Name);
            ZielplatzButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_Zielplatz_Button_Title");
            AnderesLagerButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_AnderesLager_Button_Title");
        }

        public ArtikelEingabeViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> ArtikelEingabe { get; }
        public MengenEingabeViewModel MengenEingabeViewModel { get; }
        public string MengeTitle { get; protected set; }

        public ArtikelPreviewMitMhdChargenListViewModel<ArtikelAufPlatzMitMhdChargen> ArtikelAufPlatzListViewModel { get; }

        public bool IsDeleteButtonVisible { get; }
        public RelayCommand DeleteCommand { get; }

        public string ZielplatzButtonText { get; }
        public RelayCommand ZielPlatzCommand { get; }

        public string AnderesLagerButtonText { get; }
        public RelayCommand AnderesLagerCommand { get; }

        public bool IsZielplatzButtonVisible { get; set; }

        public ISammelUmlagerung SammelUmlagerung { get; }

        public bool IsLagerPlatzEingabeVisible
        {
            get => _isLagerPlatzEingabeVisible;
            set => Set(ref _isLagerPlatzEingabeVisible, value);
        }


        public string Instruction
        {
            get => _instruction;
            set => Set(ref _instruction, value);
        }

        public bool IsAnderesLagerButtonVisible
        {
            get => _isAnderesLagerButtonVisible;
            protected set => Set(ref _isAnderesLagerButtonVisible, value);
        }

        #region Base Members
        /// <summary>
        /// While the article form is visible, focus reporting goes to it; otherwise the base
        /// storage-place input is used.
        /// </summary>
        public override string GetCurrentFocusIdentifier()
        {
            if (ArtikelEingabe.IsVisible)
            {
                return ArtikelEingabe.GetCurrentFocusIdentifier();
            }

            return base.GetCurrentFocusIdentifier();
        }

        /// <summary>
        /// Falls back to the base input when the form is hidden or cannot place focus itself.
        /// </summary>
        public override bool SetFocusToDesiredIdentifier()
        {
            if (ArtikelEingabe.IsVisible && ArtikelEingabe.SetFocusToDesiredIdentifier())
            {
                return true;
            }

            return base.SetFocusToDesiredIdentifier();
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Background lookup handlers can still be attached if a submit never reached one of its
        /// outcome events, so they are detached before the base disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            RemoveBackgroundArtikelEingabeEvents();
            base.Dispose(disposing);
        }
        #endregion

        #region Page Events

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Instruction, quantity visibility and the AnderesLager right are recomputed on each
            // appearing, since they depend on the shared transfer state.
            UpdateInstruction();
            UpdateMengenEingabeVisibility();
            UpdateAnderesLagerButtonVisibility();

            SammelUmlagerung.UmlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnSucceeded += OnUmlagerungSucceeded;
            ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
            ArtikelEingabe.PropertyChanged += ArtikelEingabe_PropertyChanged;
            HideArtikelEingabe();

            // The list request targets the transfer place and the keyword request the source
            // place; a missing place yields key 0.
            _getAllArtikelAufWarenLagerPlatzServiceRequest.PlatzId = SammelUmlagerung?.UmlagerungsPlatz?.Key ?? 0;
            _getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = SammelUmlagerung?.QuellLagerPlatz?.Key ?? 0;

            // The subscriptions are made before Refresh so that the first load already
            // re-evaluates the commands and routes load errors to HandleOptionalListException.
            ArtikelAufPlatzListViewModel.ServiceListRequest.OnThrewException += HandleOptionalListException;
            ArtikelAufPlatzListViewModel.Items.CollectionChanged += ArtikelAufPlatz_Items_Changed;
            ArtikelAufPlatzListViewModel.Refresh();
        }

        /// <summary>
        /// Undoes each subscription from OnAppearing and cancels a running list load, so a hidden
        /// page reacts to no transfer or list events.
        /// </summary>
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            SammelUmlagerung.UmlagerungAufUmlagerungsPlatz.UmlagerungServiceRequest.OnSucceeded -= OnUmlagerungSucceeded;
            ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
            ArtikelEingabe.PropertyChanged -= ArtikelEingabe_PropertyChanged;

            ArtikelAufPlatzListViewModel.Cancel();

            ArtikelAufPlatzListViewModel.ServiceListRequest.OnThrewException -= HandleOptionalListException;
            ArtikelAufPlatzListViewModel.Items.CollectionChanged -= ArtikelAufPlatz_Items_Changed;
        }
        #endregion

        #region Protected Members
        protected override void ExecuteSubmitArtikelOrLagerPlatzCommand()
        {
            // Without a source place, the input is always treated as a storage place by the base
            // class.
            if (SammelUmlagerung.QuellLagerPlatz == null)
            {
                base.ExecuteSubmitArtikelOrLagerPlatzCommand();

                return;
            }

            // Removing before adding keeps each background handler attached at most once, even if
            // an earlier submit left them subscribed; removing a handler that is not attached does
            // nothing.
            RemoveBackgroundArtikelEingabeEvents();
            AddBackgroundArtikelEingabeEvents();

            // The scanned text and the current quantity are handed to the article form, which runs
            // its own submit; its outcome arrives through OnFinished or one of the background
            // events.
            ArtikelEingabe.SetArtikelNummer(ArtikelOrLagerPlatz);
            ArtikelEingabe.Stueckzahl = MengenEingabeViewModel.Menge;
            ArtikelEingabe.SubmitArtikelCommand.ExecuteIfCan(null, true);

            // If the form stayed hidden, the field and quantity are copied back from the form so
            // the page shows what the form now holds.
            if (!ArtikelEingabe.IsVisible)
            {
                ArtikelOrLagerPlatz = ArtikelEingabe.ArtikelNummer;
                MengenEingabeViewModel.Menge = ArtikelEingabe.Stueckzahl;
            }
        }

        /// <summary>
        /// The resolved place becomes the source place, and the keyword search is pointed at it so
        /// later scans find articles there; the instruction and quantity input then switch to the
        /// selected state.
        /// </summary>
        protected override void LagerPlatz_OnSucceeded()
        {
            SammelUmlagerung.QuellLagerPlatz = LagerPlatzServiceRequest.Result;
            _getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = SammelUmlagerung.QuellLagerPlatz?.Key ?? 0;
            UpdateInstruction();
            UpdateMengenEingabeVisibility();
        }

        /// <summary>
        /// Only the exact type NotFoundException gets the localized not-found message; derived
        /// types and all other errors go to ExceptionHandler.
        /// </summary>
        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            if (e.GetType() == typeof(NotFoundException))
            {
                var message = LocalizationProvider.Localize("SammelUmlagerung_SelectQuellLagerPlatz_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, message);

                return;
            }

            ExceptionHandler.HandleException(e);
        }

        /// <summary>
        /// The button is shown when the user holds either of the two rights.
        /// CanAnderesLagerCommandBeExecuted also reads this value, but the command's CanExecute is
        /// only re-raised when list items change.
        /// </summary>
        protected virtual void UpdateAnderesLagerButtonVisibility()
        {
            IsAnderesLagerButtonVisible = UserStateViewModel.UserState.HasRight(
                MobileRechtKey.SammelUmlagerungLagerDirekt)
                                          || UserStateViewModel.UserState.HasRight(
                                              MobileRechtKey.SammelUmlagerungLagerStrecke);
        }

        protected void UpdateInstruction()
        {
            // Once a source place exists, the instruction names it; otherwise the empty-state text
            // is shown.
            if (SammelUmlagerung.QuellLagerPlatz != null)
            {
                Instruction =
                    LocalizationProvider.Localize(
                        "SammelUmlagerung_SelectQuellLagerPlatz_Selected_Instruction",
                        SammelUmlagerung.QuellLagerPlatz.Name);
            }
            else
            {
                Instruction = LocalizationProvider.Localize(
                    "SammelUmlagerung_SelectQuellLagerPlatz_Empty_Instruction");
            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// A finished transfer changes what lies on the transfer place, so the list is reloaded;
        /// any resulting item change re-evaluates both commands.
        /// </summary>
        private void OnUmlagerungSucceeded()
        {
            ArtikelAufPlatzListViewModel.Refresh();
        }

        /// <summary>
        /// Zielplatz and AnderesLager only forward the request to the shared ISammelUmlagerung
        /// object.
        /// </summary>
        private void Zielplatz()
        {
            SammelUmlagerung?.ZielplatzRequested();
        }

        private void AnderesLager()
        {
            SammelUmlagerung?.AnderesLagerRequested();
        }

        /// <summary>
        /// Quantity can be entered only once a source place exists, which matches the branch in
        /// ExecuteSubmitArtikelOrLagerPlatzCommand.
        /// </summary>
        private void UpdateMengenEingabeVisibility()
        {
            MengenEingabeViewModel.IsMengenEingabeVisible = SammelUmlagerung.QuellLagerPlatz != null;
        }

        private void ShowArtikelEingabe()
        {
            ArtikelEingabe.IsVisible = true;
            IsLagerPlatzEingabeVisible = false;

            SetFocusToDesiredIdentifier();
        }

        /// <summary>
        /// Returns to the storage-place input, passes 1 to HandleMengenSelection and then moves
        /// focus to the input that is now visible.
        /// </summary>
        private void HideArtikelEingabe()
        {
            ArtikelEingabe.IsVisible = false;
            IsLagerPlatzEingabeVisible = true;
            MengenEingabeViewModel.HandleMengenSelection(1);

            SetFocusToDesiredIdentifier();
        }

        /// <summary>
        /// Handlers for a single background article lookup; each of them detaches all three when it
        /// fires, and OnFinished does the same.
        /// </summary>
        private void AddBackgroundArtikelEingabeEvents()
        {
            ArtikelEingabe.OnNotFoundException += ArtikelEingabe_Background_OnNotFoundException;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput += ArtikelEingabe_Background_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.OnStoppedDueToMissingLizenz += ArtikelEingabe_Background_OnStoppedDueToMissingLizenz;
        }

        private void RemoveBackgroundArtikelEingabeEvents()
        {
            ArtikelEingabe.OnNotFoundException -= ArtikelEingabe_Background_OnNotFoundException;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_Background_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.OnStoppedDueToMissingLizenz -= ArtikelEingabe_Background_OnStoppedDueToMissingLizenz;
        }

        /// <summary>
        /// Deleting only discards the open article form; nothing is booked.
        /// </summary>
        private void DeleteArtikel(object obj)
        {
            HideArtikelEingabe();
        }

        /// <summary>
        /// Clearing the article number inside the form closes the form and returns to the place
        /// input.
        /// </summary>
        private void ArtikelEingabe_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ArtikelEingabe.ArtikelNummer) &&
                string.IsNullOrEmpty(ArtikelEingabe.ArtikelNummer))
            {
                HideArtikelEingabe();
            }
        }

        /// <summary>
        /// Background handlers are detached and the field is cleared first, then the article is
        /// handed to the transfer; the form is hidden and reset afterwards so it starts empty for
        /// the next scan.
        /// </summary>
        private void ArtikelEingabe_OnFinished(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            RemoveBackgroundArtikelEingabeEvents();
            ArtikelOrLagerPlatz = string.Empty;

            SammelUmlagerung.ArtikelAufUmlagerungsplatzUmlagern(buchungArtikel);

            HideArtikelEingabe();
            ArtikelEingabe.Reset();
        }

        /// <summary>
        /// The lookup stopped on wrong or missing input, so the full article form opens for the
        /// user to complete it.
        /// </summary>
        private void ArtikelEingabe_Background_OnStoppedDueToWrongOrMissingInput(CYLATRO.WMS.MobileApp.Model.Artikel.Artikel artikel)
        {
            RemoveBackgroundArtikelEingabeEvents();
            ArtikelOrLagerPlatz = string.Empty;

            ShowArtikelEingabe();
        }

        /// <summary>
        /// A missing license only ends the lookup and clears the field; the form stays hidden.
        /// </summary>
        private void ArtikelEingabe_Background_OnStoppedDueToMissingLizenz()
        {
            RemoveBackgroundArtikelEingabeEvents();
            ArtikelOrLagerPlatz = string.Empty;
        }

        /// <summary>
        /// An unknown article number is taken as a storage place name. The field has not been
        /// cleared yet, so its text goes to LagerPlatzServiceRequest, and on success
        /// LagerPlatz_OnSucceeded replaces the source place.
        /// </summary>
        private void ArtikelEingabe_Background_OnNotFoundException(NotFoundException e)
        {
            RemoveBackgroundArtikelEingabeEvents();
            LagerPlatzServiceRequest.Name = ArtikelOrLagerPlatz;
            LagerPlatzServiceRequest.Refresh();
        }

        /// <summary>
        /// Both commands depend on the item count, so each list change re-raises their CanExecute.
        /// </summary>
        private void ArtikelAufPlatz_Items_Changed(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            ZielPlatzCommand.OnCanExecuteChanged();
            AnderesLagerCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// With 0 items both commands are disabled; the first loaded item enables Zielplatz, and it
        /// enables AnderesLager too if the right-based button is visible.
        /// </summary>
        private bool AreThereLoadedArtikelAufPlatz()
        {
            return ArtikelAufPlatzListViewModel.Items.Any();
        }

        private bool CanAnderesLagerCommandBeExecuted()
        {
            return IsAnderesLagerButtonVisible && AreThereLoadedArtikelAufPlatz();
        }
        #endregion
    }
}
