using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain.Inventur;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    /// <summary>
    /// Stellt die Basisklasse für die Zählung eines Artikels an einem bestimmten Lagerplatz dar
    /// </summary>
    public abstract class BaseCountArtikelViewModel : SelectArtikelViewModel<Artikel, Model.WarenBuchung.WarenBuchungArtikelInfoWithArtikelKey>, IEditControlsViewModel
    {
        /// <summary>
        ///     Der Identifikator, mit welchem der Progress-Dialog, beim Suchen des vollständigen Artikels über die Artikelnummer, angezeigt wird.
        /// </summary>
        private const string ProgressDialogId = nameof(CountArtikelViewModel) + ".FindArtikel";

        /// <summary>
        /// Searches the article at the storage location on the server when a local match is
        /// ambiguous and the first candidate has no number; its results are handed to the saved
        /// _callback.
        /// </summary>
        private readonly IFindArtikelByArtikelSpeicherServiceRequest<Artikel> _artikelByArtikelSpeicherServiceRequest;

        /// <summary>
        /// Gibt an, ob nicht gespeicherte Änderungen von der Datenbank gelöscht werden sollen.
        /// </summary>
        private bool _deleteUnsavedChanges;

        private string _doneButtonTitle;
        private string _instruction;

        /// <summary>
        /// Callback captured when the server search starts, so the later OnSucceeded handler can
        /// pass the candidates to the same caller.
        /// </summary>
        private Action<Artikel> _callback;

        private bool _saveButtonVisible;

        /// <summary>
        /// Anzahl der Domain-Artikel, die bereits in der Liste angezeigt werden.
        /// </summary>
        private int _shownArtikelCount;

        /// <summary>
        /// Instanziiert eine neue Instanz der <see cref="BaseCountArtikelViewModel"/>-Klasse.
        /// </summary>
        /// <param name="parameters">Die Abhängigkeitseigenschaften</param>
        /// <param name="inventurDomain">Die Inventur-Domain</param>
        /// <param name="artikelByArtikelSpeicherServiceRequest">Der Servicerequest um einen Artikel an einem Lagerplatz zu suchen.</param>
        /// <param name="artikelForInventurServiceRequest">Der ServiceRequest weler einen Artikel ohne Inventur-Prozess sucht.</param>
        protected BaseCountArtikelViewModel(
            IPageViewModelParams parameters,
            IInventurDomain inventurDomain,
            IFindArtikelByArtikelSpeicherServiceRequest<Artikel> artikelByArtikelSpeicherServiceRequest,
            IFindArtikelForInventurServiceRequest artikelForInventurServiceRequest,
            VorlagensetTyp[] druckVorlagensetTyp = null)
            : base(parameters, druckVorlagensetTyp)
        {

            // Stored before the base constructor's dependents use it; a null request throws at
            // construction rather than on the first ambiguous scan.
            _artikelByArtikelSpeicherServiceRequest =
                artikelByArtikelSpeicherServiceRequest ?? throw new ArgumentNullException(nameof(artikelByArtikelSpeicherServiceRequest));

            InventurDomain = inventurDomain ?? throw new ArgumentNullException(nameof(inventurDomain));

            ArtikelList = new ObservableRangeCollection<WarenBuchungArtikelViewModel>();

            ArtikelEingabe.AreEditControlsEnabled = true;
            ArtikelEingabe.LoadedArtikelContainer = inventurDomain.LoadedArtikelContainer;
            // With the option to count without preloading, article lookup goes through the
            // inventory search request instead of the default one.
            if (UserStateViewModel?.UserState?.Options?.IstMobileInventurOhneVorladen ?? false)
            {
                ArtikelEingabe.FindArtikelServiceRequest = artikelForInventurServiceRequest;
            }

            IsDeleteButtonVisible = true;
            AppendListCommand = CreateCommand(AppendList, IsAppendListEnabled, nameof(AppendListCommand));
            DeleteCommand = CreateCommand(DeleteArtikel, nameof(DeleteCommand));
        }

        /// <summary>
        /// Ruft den Command zum Beenden der Inventur an einem Lagerplatz ab.
        /// </summary>
        public RelayCommand DoneCommand { get; protected set; }

        /// <summary>
        /// Ruft den Titel des Buttons zum Speichern eines Artikels ab
        /// </summary>
        public string SaveButtonTitle { get; protected set; }

        /// <summary>
        /// Ruft den Command zum Speichern der Eingabe eines Artikels ab.
        /// </summary>
        public RelayCommand SaveCommand { get; protected set; }

        /// <summary>
        /// Ruft die Hinweise an den Benutzer ab.
        /// </summary>
        public string Instruction
        {
            get => _instruction;
            set => Set(ref _instruction, value);
        }

        /// <summary>
        /// Ruft die Liste der auf dem Lagerplatz zu prüfenden Artikel ab.
        /// </summary>
        public ObservableRangeCollection<WarenBuchungArtikelViewModel> ArtikelList { get; }

        /// <summary>
        /// Ruft den Titel des Buttons zum Beenden der Inventur ab.
        /// </summary>
        public string DoneButtonTitle
        {
            get => _doneButtonTitle;
            set => Set(ref _doneButtonTitle, value);
        }

        /// <summary>
        /// Ruft die Sichtbarkeit des SaveButtons ab oder legt diese fest.
        /// </summary>
        public bool SaveButtonVisible
        {
            get => _saveButtonVisible;
            set => Set(ref _saveButtonVisible, value);
        }

        /// <summary>
        /// Ruft die Sichtbarkeit des Löschen-Buttons ab.
        /// </summary>
        public bool IsDeleteButtonVisible
        { get; }
        
        /// <summary>
        /// Ruft den aktuellen ausgewählten Artikel ab.
        /// </summary>
        public WarenBuchungArtikelViewModel SelectedItemInArtikelList
        {
            // Not cached: the view model is looked up from InventurDomain.SelectedArtikel each
            // time, so it is null whenever the selected article is not among the loaded items of
            // ArtikelList.
            get => GetCurrentArtikelViewModel();
            set
            {
                // The domain holds the selection; the setter only forwards it, raises the change
                // and then loads the item into the input fields.
                InventurDomain.SelectedArtikel = value?.DefinedModel;
                OnPropertyChanged();
                EditSelectedItem();
            }
        }

        public RelayCommand DeleteCommand { get; }

        /// <summary>
        /// Ruft die Inventur-Domain ab.
        /// </summary>
        public IInventurDomain InventurDomain { get; }

        /// <summary>
        /// Ruft den Command zum Anhängen der nächsten 5 Artikel in der Liste ab.
        /// </summary>
        public RelayCommand AppendListCommand { get; protected set; }

        /// <summary>
        /// Ruft das ViewModel zum angegebenen Artikel ab.
        /// </summary>
        /// <param name="warenBuchungArtikel">Der Artikel.</param>
        /// <returns>Das passende Artikel-ViewModel.</returns>
        protected abstract WarenBuchungArtikelViewModel GetArtikelViewModel(ArtikelInventur warenBuchungArtikel);

        /// <inheritdoc />
        public override void Reset()
        {
            base.Reset();

            // Clears the domain selection and, through EditSelectedItem, also resets the article
            // input.
            SelectedItemInArtikelList = null;
        }

        /// <inheritdoc />
        public override bool CanDisposeViewModel()
        {
            // After logout the page may always close, so the unsaved-changes prompt never blocks
            // navigation away from an expired session.
            if (!UserStateViewModel.IsLoggedIn)
            {
                return true;
            }

            // Closing is allowed only if everything is saved or the user already confirmed
            // discarding through DeleteChanges.
            var canDispose = _deleteUnsavedChanges || InventurDomain.AllChangesSaved;
            if (!canDispose)
            {
                AlertService.DisplayAlert
                (
                    LocalizationProvider.Localize("Inventur_CountArtikel_UnsavedChanges_Title"),
                    LocalizationProvider.Localize("Inventur_CountArtikel_UnsavedChanges_Message"),
                    LocalizationProvider.Localize("Inventur_CountArtikel_UnsavedChanges_Accept"),
                    DeleteChanges,
                    LocalizationProvider.Localize("Inventur_CountArtikel_UnsavedChanges_Cancel")
                );
            }
            else
            {
                // The discard flag is one-shot: it is cleared once it has let the page close, so
                // the next visit prompts again.
                _deleteUnsavedChanges = false;
            }

            return canDispose;
        }

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Handlers are attached only while the page is visible and detached in OnDisappearing;
            // attach and detach must stay paired or events fire twice or leak the page.
            InventurDomain.PropertyChanged += InventurDomain_PropertyChanged;
            InventurDomain.ArtikelList.CollectionChanged += ArtikelList_CollectionChanged; 
            _artikelByArtikelSpeicherServiceRequest.OnSucceeded += ArtikelByArtikelSpeicherServiceRequestOnSucceeded;
            _artikelByArtikelSpeicherServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            _artikelByArtikelSpeicherServiceRequest.OnIsRefreshingChanged += ArtikelByArtikelSpeicherServiceRequestOnIsRefreshingChanged;

            // Rebuilds the list on every appearance because the domain list may have changed while
            // the page was hidden.
            UpdateArtikelList();
        }

        /// <inheritdoc />
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            InventurDomain.PropertyChanged -= InventurDomain_PropertyChanged;
            InventurDomain.ArtikelList.CollectionChanged -= ArtikelList_CollectionChanged;
            _artikelByArtikelSpeicherServiceRequest.OnSucceeded -= ArtikelByArtikelSpeicherServiceRequestOnSucceeded;
            _artikelByArtikelSpeicherServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            _artikelByArtikelSpeicherServiceRequest.OnIsRefreshingChanged -= ArtikelByArtikelSpeicherServiceRequestOnIsRefreshingChanged;
        }

        /// <summary>
        /// Beendet den Prüfung des Lagerplatzes
        /// </summary>
        protected void Done()
        {
            // true finishes the count at the location, whereas Save passes false to only store it.
            InventurDomain.SaveArtikel(true);
        }

        private void ArtikelByArtikelSpeicherServiceRequestOnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(ProgressDialogId, null, null);
            }
            else
            {
                ProgressService.Dismiss(ProgressDialogId);
            }
        }

        /// <summary>
        /// Fragt den Artikel aus der ServiceQuery ab.
        /// </summary>
        private void ArtikelByArtikelSpeicherServiceRequestOnSucceeded()
        {
            // Server results are converted to ArtikelInventur so the base selection dialog works
            // with the same type as the local list.
            var candidates = _artikelByArtikelSpeicherServiceRequest.ResultList.Select(a =>
            {
                var artikelInventur = new ArtikelInventur();
                artikelInventur.AssignValuesFrom(a);
                return artikelInventur;
            });
            // Calls the base version directly; the override would start another server search for
            // candidates without a number.
            base.ArtikelEingabeViewModel_OnStoppedDueToNotDistinctArtikel(candidates, _callback);
        }

        /// <summary>
        /// Aktualisiert die View. 
        /// </summary>
        /// <param name="sender">Objekt, dass den Event ausgelöst hat.</param>
        /// <param name="e">Die EventArgs.</param>
        private void InventurDomain_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change of the domain selection, including one made elsewhere, is pushed to the
            // bound list selection.
            if (e.PropertyName.Equals(nameof(IInventurDomain.SelectedArtikel)))
            {
                OnPropertyChanged(nameof(SelectedItemInArtikelList));
            }
        }

        /// <summary>
        /// Aktualisiert die Summe der Ist-Menge der Artikel in UI.
        /// </summary>
        /// <param name="sender"> Objekt, dass den Event ausgelöst hat.</param>
        /// <param name="e">Die NotifyCollectionChangedEventArgs.</param>
        private void ArtikelList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateArtikelList();
        }

        /// <summary>
        /// Ruft die aktuelle Artikel-ViewModel ab.
        /// </summary>
        /// <returns>Das aktuelle Artikel-ViewModel.</returns>
        private WarenBuchungArtikelViewModel GetCurrentArtikelViewModel()
        {
            return GetArtikelViewModel(InventurDomain.SelectedArtikel);
        }

        /// <summary>
        /// Bearbeitet das WarenbuchungsArtikel-ViewModel.
        /// </summary>
        private void EditSelectedItem()
        {
            EditSelectedWarenBuchungArtikelViewModel(SelectedItemInArtikelList);
        }

        /// <summary>
        /// Gibt den ausgewählten Artikel frei.
        /// </summary>
        /// <param name="buchungArtikelViewModel">Das ausgewählte Artikel-ViewModel.</param>
        private void EditSelectedWarenBuchungArtikelViewModel(WarenBuchungArtikelViewModel buchungArtikelViewModel)
        {
            var warenBuchungArtikel = buchungArtikelViewModel?.DefinedModel;
            // Batch or best-before articles are loaded into the input only when a concrete batch
            // row is chosen; choosing their summary row or nothing clears the input and the
            // selection.
            if (warenBuchungArtikel != null
                && (
                    !warenBuchungArtikel.IsChargeOrMhdArtikel() || !buchungArtikelViewModel.IsDefaultArtikel)
            )
            {
                ArtikelEingabe.SetValuesFromBuchungArtikel(warenBuchungArtikel.ToWarenBuchungArtikel(), false, true);
            }
            else
            {
                ArtikelEingabe.Reset();
                InventurDomain.SelectedArtikel = null;
            }
        }

        /// <summary>
        /// Verwirft die nicht gespeicherten Änderungen und navigiert zurück.
        /// </summary>
        private void DeleteChanges()
        {
            _deleteUnsavedChanges = true;
            NavigationService.GoBack(1, false);
        }

        /// <summary>
        /// Gibt an, ob noch weitere Artikel an die Liste angehängt werden können.
        /// </summary>
        /// <returns>True, wenn noch nicht alle Artikel angezeigt werden.</returns>
        private bool IsAppendListEnabled()
        {
            // More can be appended while the domain holds more articles than are shown; e.g. 23 in
            // the domain and 20 shown enables the command.
            return InventurDomain.ArtikelList.Count > _shownArtikelCount;
        }

        /// <summary>
        /// Hängt die nächsten 5 Artikel an die Liste an.
        /// </summary>
        private void AppendList()
        {
            // Continues after the domain articles already shown; batch summary rows are not
            // counted.
            var count = _shownArtikelCount;
            var artikelList = new ObservableCollection<WarenBuchungArtikelViewModel>();

            foreach (var artikel in InventurDomain.ArtikelList.Skip(count).Take(5))
            {
                AddWarenBuchungArtikelViewModel(artikel, artikelList);
                _shownArtikelCount++;
            }

            ArtikelList.AddRange(artikelList, NotifyCollectionChangedAction.Add);
            OnPropertyChanged(nameof(ArtikelList));
        }

        /// <summary>
        /// Erzeugt das ViewModel für den Artikel und fügt es der Ergebnisliste hinzu.
        /// </summary>
        /// <param name="warenBuchungArtikel">Der Artikel.</param>
        /// <param name="result">Die Ergebnisliste.</param>
        private void AddWarenBuchungArtikelViewModel(ArtikelInventur warenBuchungArtikel, ICollection<WarenBuchungArtikelViewModel> result)
        {
            // Batch or best-before articles are shown as one summary row per article key followed
            // by their batch rows.
            if (warenBuchungArtikel.IsChargeOrMhdArtikel())
            {
                if (!warenBuchungArtikel.IsDefaultMhdChargeArtikel())
                {
                    // Only rows in the list being built are searched, so the same key in another
                    // page of the list gets its own summary row.
                    var defaultArtikel = result.FirstOrDefault(vm => vm.DefinedModel.Key == warenBuchungArtikel.Key)?.DefinedModel;
                    if (defaultArtikel == null)
                    {
                        // The summary row copies the article but has no batch, no date and no
                        // subset, and is marked not counted.
                        defaultArtikel = new ArtikelInventur();
                        defaultArtikel.AssignValuesFrom(warenBuchungArtikel);
                        defaultArtikel.ChargeNummer = string.Empty;
                        defaultArtikel.Mhd = DateTime.MinValue;
                        defaultArtikel.SubsetValues = null;
                        defaultArtikel.SubsetDimensionen = string.Empty;
                        defaultArtikel.InvGezaehlt = false;
                        var defaultViewModel = CreateViewModel<WarenBuchungArtikelViewModel>(defaultArtikel);
                        result.Add(defaultViewModel);
                    }
                    else
                    {
                        // Later batches of the same key add their quantities to the summary; e.g.
                        // batches with 3 and 5 counted show 8 on the summary.
                        defaultArtikel.MengeAktuell += warenBuchungArtikel.MengeAktuell;
                        defaultArtikel.MengeSoll += warenBuchungArtikel.MengeSoll;
                    }
                }
                else
                {
                    // An article already flagged as the default batch row counts nothing; its
                    // target is set to 0, or to -1 if it was negative.
                    warenBuchungArtikel.MengeAktuell = decimal.Zero;
                    warenBuchungArtikel.MengeSoll = warenBuchungArtikel.MengeSoll >= decimal.Zero ? 0 : -1;
                }
            }

            var viewModel = CreateViewModel<WarenBuchungArtikelViewModel>(warenBuchungArtikel);
            // The server resource text is used if present; otherwise the plain error text is
            // shown.
            viewModel.ErrorText = LocalizationProvider.LocalizeServerWithDefault(warenBuchungArtikel.ErrorRessource, warenBuchungArtikel.ErrorText);
            result.Add(viewModel);
        }

        #region Commands

        protected virtual void UpdateArtikelList()
        {
            var artikelList =  new ObservableCollection<WarenBuchungArtikelViewModel>();

            var currentArtikel = InventurDomain.ArtikelList;
            _shownArtikelCount = 0;

            if (currentArtikel?.Count > 0)
            {
                // Only the first 20 domain articles are built here; the remainder is added five at
                // a time through AppendListCommand.
                var count = Math.Min(currentArtikel.Count, 20);
                _shownArtikelCount = count;
                for (var index = 0; index < count; index++)
                {
                    AddWarenBuchungArtikelViewModel(currentArtikel[index], artikelList);
                }
            }

            // Replaces the whole shown list, which also throws away items appended earlier.
            ArtikelList.ReplaceRange(artikelList, true);
            OnPropertyChanged(nameof(ArtikelList));
            OnPropertyChanged(nameof(SelectedItemInArtikelList));
        }
        
        /// <summary>
        /// Löscht den Artikel.
        /// </summary>
        protected virtual void DeleteArtikel(object obj)
        {
            if (obj is WarenBuchungArtikelViewModel buchungArtikelViewModel)
            {
                InventurDomain.DeleteArtikel(buchungArtikelViewModel.DefinedModel);
            }
        }

        #endregion
        /// <inheritdoc />
        /// <summary>
        /// Stellt sicher: WENN der angegebenen Artikel lokal nicht gefunden wird,
        /// DANN wird der korrekte Artikel am Server gesucht.
        /// 
        /// Die Suche am Server ist, wegen dem speziellen ServiceRequest, in der ViewModel implementiert. 
        /// </summary>
        /// <param name="candidates">Die Liste der Kandidaten.</param>
        /// <param name="callback">Die änderungs-CallbackMethode für den Artikel.</param>
        protected override void ArtikelEingabeViewModel_OnStoppedDueToNotDistinctArtikel(IEnumerable<Artikel> candidates, Action<Artikel> callback)
        {
            var candidateList = candidates as Artikel[] ?? candidates.ToArray();
            // A first candidate without a number means the local data cannot tell the articles
            // apart, so the server is asked by the entered article number.
            if (string.IsNullOrEmpty(candidateList.First().Nummer))
            {
                // Kept for ArtikelByArtikelSpeicherServiceRequestOnSucceeded, which runs after
                // Refresh completes.
                _callback = callback;
                _artikelByArtikelSpeicherServiceRequest.SearchKeyword = ArtikelEingabe.ArtikelNummer;
                _artikelByArtikelSpeicherServiceRequest.Refresh();
            }
            else
            {
                base.ArtikelEingabeViewModel_OnStoppedDueToNotDistinctArtikel(candidateList, callback);
            }
        }
    }
}
