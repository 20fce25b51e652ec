/*
 * Runs a replenishment workflow on top of the collective-relocation flow in its base controller.
 * The user picks a list type, the controller loads that type's articles through a service request,
 * and each article is first booked onto a relocation place and then onto a target place.
 * RegisterEvents wires the domain model's events and the service request's events, and
 * UnRegisterEvents removes them again after cancelling any pending load. A running moved quantity
 * on the model rises with bookings onto the relocation place and falls with bookings onto the
 * target place. Page ids saved when pages are opened let later steps jump back with GoBackTo.
 */
using System;
using CYLATRO.WMS.MobileApp.Service.Requests.Nachschub;
using CYLATRO.WMS.MobileApp.ViewModel.Nachschub;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Utils;


namespace CYLATRO.WMS.MobileApp.Domain.Nachschub
{
    public class NachschubController : SammelUmlagerungController
    {
        private readonly IGetAllArtikelAufNachschublisteServiceRequest _allArtikelAufNachschublisteServiceRequest;
        private Nachschub _currentNachschub;

        /// <summary>
        /// Page ids returned by NavigateTo and later used as GoBackTo targets; each stays
        /// Guid.Empty until its page has been shown once.
        /// </summary>
        private Guid _nachschubTypePageId;
        private Guid _selectedArtikelPageId;
        /// <summary>
        /// View model of the article page; null before that page exists and after a new list type
        /// is chosen, so the Mode checks below see null as neither Frei nor Konfiguriert.
        /// </summary>
        private SelectNachschubModeViewModel _selectArtikel;
        /// <summary>
        /// One fixed id so that Show and Dismiss address the same progress dialog.
        /// </summary>
        private const string ProgressDialogId = nameof(NachschubController);

        public NachschubController(IProcessControllerParams parameters,
            IGetAllArtikelAufNachschublisteServiceRequest allArtikelAufNachschublisteServiceRequest) : base(parameters)
        {
            _allArtikelAufNachschublisteServiceRequest = allArtikelAufNachschublisteServiceRequest ?? throw new ArgumentNullException(nameof(allArtikelAufNachschublisteServiceRequest));
        }

        public Nachschub CurrentNachschub
        {
            get => _currentNachschub;
            // Also assigns the base CurrentSammelUmlagerung, so the base flow and this controller
            // always work on the same object.
            private set
            {
                _currentNachschub = value;
                CurrentSammelUmlagerung = value;
            }
        }

        protected override void NavigateToStart()
        {
            // The start always builds a fresh type page as the new root instead of returning to an
            // existing one.
            NavigateToSelectNachschubtype(true);
        }

        protected override void CreateDomainModel()
        {
            CurrentNachschub = DomainModelFactory.CreateDomainModel<Nachschub>();
        }

        protected override void DestroyDomainModel()
        {
            // Null-conditional because destroy can run when no model was created.
            CurrentNachschub?.Dispose();
            CurrentNachschub = null;
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            CurrentNachschub.OnNachschubTypeSelected += OnNachschubTypeSelected;
            CurrentNachschub.OnCurrendArtikelChanged += OnCurrendArtikelChanged;

            _allArtikelAufNachschublisteServiceRequest.OnSucceeded += AllArtikelAufNachschublisteServiceRequest_OnSucceeded;
            _allArtikelAufNachschublisteServiceRequest.OnThrewException += AllArtikelAufNachschublisteServiceRequest_OnThrewException;
            _allArtikelAufNachschublisteServiceRequest.OnIsRefreshingChanged += AllArtikelAufNachschublisteServiceRequest_OnIsRefreshingChanged;
        }

        protected override void UnRegisterEvents()
        {
            base.UnRegisterEvents();

            CurrentNachschub.OnNachschubTypeSelected -= OnNachschubTypeSelected;
            CurrentNachschub.OnCurrendArtikelChanged -= OnCurrendArtikelChanged;

            // Any load still running is cancelled before its handlers are detached.
            _allArtikelAufNachschublisteServiceRequest.Cancel();
            _allArtikelAufNachschublisteServiceRequest.OnSucceeded -= AllArtikelAufNachschublisteServiceRequest_OnSucceeded;
            _allArtikelAufNachschublisteServiceRequest.OnThrewException -= AllArtikelAufNachschublisteServiceRequest_OnThrewException;
            _allArtikelAufNachschublisteServiceRequest.OnIsRefreshingChanged -= AllArtikelAufNachschublisteServiceRequest_OnIsRefreshingChanged;
        }

        protected override void CurrentSammelUmlagerung_OnUmlagerungsPlatzSelected()
        {
            // Seeds the moved quantity with the total already on the chosen relocation place;
            // later bookings add to or subtract from this amount.
            CurrentNachschub.UmgelagerteMenge = CurrentNachschub.UmlagerungsPlatz.MengeGesamt;
            if (CurrentNachschub.CurrendArtikel != null)
                NavigateToSelectArtikel();
            else
                NachschublisteEmpty(LocalizationProvider.Localize("Nachschub_ArtikelListEmpty"));
        }

        protected override void CurrentSammelUmlagerung_OnQuellPlatzSelected()
        {
            // Source-place selection reaches the base flow only in free mode; in configured mode,
            // or before any article page exists, it is ignored.
            if (_selectArtikel?.Mode == NachschubSelectArtikelMode.Frei)
                base.CurrentSammelUmlagerung_OnQuellPlatzSelected();
        }

        protected override void OnUmlagerungAufUmlagerungsPlatzSucceeded()
        {
            // Without a source place nothing was moved, so quantity and navigation stay untouched.
            if (CurrentSammelUmlagerung.UmlagerungAufUmlagerungsPlatz.QuellLagerPlatz == null)
                return;

            var mode = _selectArtikel?.Mode;
            // In configured mode the list is reloaded with the current article's storage place as
            // StartPlatz; the success handler then replaces the list and advances the article.
            if (mode == NachschubSelectArtikelMode.Konfiguriert)
            {
                _allArtikelAufNachschublisteServiceRequest.StartPlatz = CurrentNachschub.CurrendArtikel.WarenLagerPlatzKey;
                _allArtikelAufNachschublisteServiceRequest.Refresh();
            }

            var result = CurrentSammelUmlagerung?.UmlagerungAufUmlagerungsPlatz?.UmlagerungServiceRequest?.Result;
            if (result == null)
                return;

            // Example: 10 units already on the relocation place plus 5 booked gives 15.
            CurrentNachschub.UmgelagerteMenge += result.ErfolgreichGebuchteMenge;

            // Lets the target-place command re-check whether it can run with the new quantity.
            _selectArtikel?.ZielplatzCommand.OnCanExecuteChanged();

            base.OnUmlagerungAufUmlagerungsPlatzSucceeded();

            // In free mode it returns to the article page only when the error list exists and is
            // empty; a null list makes the comparison false, so the user stays on the current
            // page.
            if (mode == NachschubSelectArtikelMode.Frei)
                if (result.FehlerBeiArtikelEingabe?.Count == 0)
                    NavigationService.GoBackTo(_selectedArtikelPageId);
        }

        protected override void OnPlatzUmlagerungAufUmlagerungsPlatzSucceeded()
        {
            if (CurrentSammelUmlagerung.UmlagerungAufUmlagerungsPlatz.QuellLagerPlatz == null)
                return;

            var result = CurrentSammelUmlagerung?.UmlagerungAufUmlagerungsPlatz?.PlatzUmlagerungServiceRequest?.Result;
            if (result == null)
                return;

            // A whole-place relocation adds the booked Menge and, unlike the per-article case,
            // always returns to the article page.
            CurrentNachschub.UmgelagerteMenge += result.Menge;

            _selectArtikel?.ZielplatzCommand.OnCanExecuteChanged();

            base.OnPlatzUmlagerungAufUmlagerungsPlatzSucceeded();
            NavigationService.GoBackTo(_selectedArtikelPageId);
        }

        protected override void OnUmlagerungAufZielPlatzSucceeded()
        {
            if (CurrentSammelUmlagerung.UmlagerungAufZielPlatz.QuellLagerPlatz == null)
                return;

            var result = CurrentSammelUmlagerung?.UmlagerungAufZielPlatz?.UmlagerungServiceRequest?.Result;
            if (result == null)
                return;
            // Example: 15 on the relocation place minus 15 booked to the target leaves 0, which
            // triggers the navigation below.
            CurrentNachschub.UmgelagerteMenge -= result.ErfolgreichGebuchteMenge;

            _selectArtikel?.ZielplatzCommand.OnCanExecuteChanged();

            base.OnUmlagerungAufZielPlatzSucceeded();
            // Navigates back only when the remaining quantity counts as zero; while units are left
            // the user stays to book more.
            if (MengenUtils.IsZero(_currentNachschub.UmgelagerteMenge))
                NavigateBackToSelectArtikelOrStart();
        }

        protected override void OnPlatzUmlagerungAufZielPlatzSucceeded()
        {
            if (CurrentSammelUmlagerung.UmlagerungAufZielPlatz.QuellLagerPlatz == null)
                return;

            var result = CurrentSammelUmlagerung?.UmlagerungAufZielPlatz?.PlatzUmlagerungServiceRequest?.Result;
            if (result == null)
                return;

            CurrentNachschub.UmgelagerteMenge -= result.Menge;

            _selectArtikel?.ZielplatzCommand.OnCanExecuteChanged();

            base.OnPlatzUmlagerungAufZielPlatzSucceeded();
            // Unlike the per-article booking, a whole-place booking returns right away, whatever
            // quantity remains.
            NavigateBackToSelectArtikelOrStart();
        }

        private void NavigateBackToSelectArtikelOrStart()
        {
            // With no current article left, the list is exhausted and the type page is the target;
            // otherwise it is the article page.
            NavigationService.GoBackTo(CurrentNachschub.CurrendArtikel == null ? _nachschubTypePageId : _selectedArtikelPageId);
        }

        private void AllArtikelAufNachschublisteServiceRequest_OnSucceeded()
        {
            // No relocation place yet means this is the first load after a type was chosen.
            // Skipped articles are cleared, and the user is sent to pick a place before the list
            // is stored.
            if (CurrentNachschub.UmlagerungsPlatz == null)
            {
                CurrentNachschub.ClearSkippedArtikel();
                NavigateToSelectUmlagerungsPlatz(false);
            }

            // The list is stored first so that SetNextArtikel picks from the new results.
            CurrentNachschub.Nachschubliste = _allArtikelAufNachschublisteServiceRequest.ResultList;
            CurrentNachschub.SetNextArtikel();
        }

        private void AllArtikelAufNachschublisteServiceRequest_OnThrewException(Exception exception)
        {
            // The exact type is compared, so subclasses of NotFoundException go to the general
            // handler. A not-found result keeps the current list and only advances the article.
            if (exception.GetType() == typeof(CYLATRO.MobileApp.Shared.Core.Data.Exceptions.NotFoundException))
            {
                CurrentNachschub.SetNextArtikel();
                return;
            }

            ExceptionHandler.HandleException(exception);
        }

        private void AllArtikelAufNachschublisteServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                // The hint names the next storage place when one is known; otherwise the dialog is
                // shown with a null message.
                var message = CurrentNachschub.GetNextLagerPlatzName();
                string localizedMessage = null;
                if (message != null) localizedMessage = LocalizationProvider.Localize("Nachschub_NextLagerPlatz_Hint", message);
                ProgressService.Show(ProgressDialogId, localizedMessage);
            }

            else
                ProgressService.Dismiss(ProgressDialogId);
        }

        private void NachschublisteEmpty(string message, CYLATRO.MobileApp.Shared.Core.TextBroadcastType broadcastType = CYLATRO.MobileApp.Shared.Core.TextBroadcastType.Warning)
        {
            // If the target-place command can run, it is executed; otherwise the user returns to
            // the type page. The message is broadcast in both cases.
            if (_selectArtikel?.ZielplatzCommand != null && _selectArtikel.ZielplatzCommand.CanExecute(null))
                _selectArtikel.ZielplatzCommand.Execute(null);
            else
                NavigateToSelectNachschubtype(false);
            TextBroadcastService.Broadcast(broadcastType, message);
        }

        private void OnNachschubTypeSelected()
        {
            // Drops the old article page so its Mode is not applied to the new list.
            _selectArtikel = null;

            _allArtikelAufNachschublisteServiceRequest.Type = CurrentNachschub.SelectedNachschublisteType.Type;
            // A fresh load starts at 0, unlike the configured-mode reload, which passes the
            // current article's place key.
            _allArtikelAufNachschublisteServiceRequest.StartPlatz = 0;
            // Sorting, direction and the FiFo and Mhd filters come from the settings each time a
            // type is chosen.
            _allArtikelAufNachschublisteServiceRequest.Sortierung = SettingsData.NachschubSortierung;
            _allArtikelAufNachschublisteServiceRequest.Direction = SettingsData.NachschubSortierungReihenfolge;
            _allArtikelAufNachschublisteServiceRequest.FiFo = SettingsData.NachschubPlatzSortEinlagerungsdatumEnabled;
            _allArtikelAufNachschublisteServiceRequest.Mhd = SettingsData.NachschubMhdEnabled;
            _allArtikelAufNachschublisteServiceRequest.Refresh();
        }

        private void OnCurrendArtikelChanged()
        {
            // With an article present, only the page's article data is refreshed. A null article
            // means the list is finished and is reported as information, not as a warning.
            if (CurrentNachschub.CurrendArtikel != null)
                _selectArtikel?.PickArtikelSubViewModel?.UpdateArtikelDatenValues();
            else
                NachschublisteEmpty(LocalizationProvider.Localize("Nachschub_ArtikelListDone"), CYLATRO.MobileApp.Shared.Core.TextBroadcastType.Information);
        }

        private void NavigateToSelectNachschubtype(bool replaceRoot)
        {
            // With replaceRoot false, it first tries to return to an existing type page and builds
            // a new one only if GoBackTo returns false.
            if (!replaceRoot && NavigationService.GoBackTo(_nachschubTypePageId))
                return;

            var viewModel = ViewModelFactory.CreateViewModel<SelectNachschubTypeViewModel>(CurrentNachschub);
            _nachschubTypePageId = NavigateTo("Nachschub.SelectNachschubtype", viewModel, true);
        }

        private void NavigateToSelectArtikel()
        {
            _selectArtikel = null;
            _selectArtikel = ViewModelFactory.CreateViewModel<SelectNachschubModeViewModel>(CurrentNachschub);
            _selectedArtikelPageId = NavigateTo("Nachschub.SelectArtikel", _selectArtikel);
        }
    }
}
