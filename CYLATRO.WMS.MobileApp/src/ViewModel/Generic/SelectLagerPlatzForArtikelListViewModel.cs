/*
 * A generic base view model for a screen where the user scans or types either an article number or
 * a storage bin name, and the articles booked so far are shown as a list. Article input goes
 * through the embedded ArtikelEingabe sub-view-model; the results are stored in the domain's
 * Artikel list, and this class mirrors that list as row view models through CollectionChanged.
 * Selecting a row swaps the bin input for the article editor, and the editor's OnFinished either
 * replaces the selected article or adds the new one to the domain. Background handlers are
 * attached right before each scan or submit and removed as soon as any of them fires. Input that
 * is not found as an article falls back to auto-store, a bin lookup or a bin named after the
 * input. Subclasses decide how rows are built and what setting a bin does.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    /// TArtikelInfo must have a parameterless constructor, because LagerPlatz_OnSucceeded creates a
    /// new WarenBuchungArtikel from just an article and then fills in its info.
    /// </summary>
    public abstract class SelectLagerPlatzForArtikelListViewModel<TArtikel, TArtikelInfo> : SelectLagerPlatzForArtikelViewModel, ISelectLagerPlatzForArtikelListViewModel, IEditControlsViewModel where TArtikel : Artikel
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        /// <summary>
        /// The selection is stored as the domain booking article rather than as its row view model,
        /// so it survives a rebuild of Artikel. The getter finds the matching row again every time
        /// it is read.
        /// </summary>
        private WarenBuchungArtikel<TArtikel, TArtikelInfo> _selectedWarenBuchungArtikel;
        /// <summary>
        /// Starts as true, so the bin input is shown until a row is selected.
        /// </summary>
        private bool                                        _isLagerPlatzEingabeVisible;

        /// <summary>
        /// When this is false, scans and submits go straight to the base class, and OnAppearing
        /// hides the quantity input.
        /// </summary>
        public bool ArtikelInputEnabled { get; protected set; } = true;

        /// <summary>
        /// Throws ArgumentNullException if artikelListDomain is null. The domain event
        /// subscriptions made here are removed in Dispose.
        /// </summary>
        protected SelectLagerPlatzForArtikelListViewModel(IPageViewModelParams parameters, ILagerPlatzServiceRequest selectLagerPlatz, IArtikelListDomain<TArtikel, TArtikelInfo> artikelListDomain) : base(parameters, selectLagerPlatz)
        {
            if (artikelListDomain == null)
                throw new ArgumentNullException(nameof(artikelListDomain));

            ArtikelListDomain = artikelListDomain;

            Artikel              = new ObservableRangeCollection<WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo>>();
            ArtikelEingabe       = CreateSubViewModel<ArtikelEingabeViewModel<TArtikel, TArtikelInfo>>();
            // The editor is created hidden with editable controls. It only becomes visible when a
            // row is selected or when input is incomplete.
            ArtikelEingabe.AreEditControlsEnabled = true;
            ArtikelEingabe.IsVisible              = false;

            IsDeleteButtonVisible     = true;
            _isLagerPlatzEingabeVisible = true;

            MengenEingabeViewModel = CreateSubViewModel<MengenEingabeViewModel>();
            // Only the manual and locked quantity modes are offered for the list-level quantity.
            MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual, MengenEingabeMode.Locked);

            ArtikelListDomain.OnMengeChanged += ArtikelListDomain_OnMengeChanged;

            // If the domain list is null at this point, no subscription is made, and the rows only
            // fill when the page is pushed.
            if (ArtikelListDomain.Artikel != null)
                ArtikelListDomain.Artikel.CollectionChanged += Artikel_CollectionChanged;

            DesiredFocusIdentifier = "ArtikelOrLagerPlatz";

            // The command parameter is the row to delete (see DeleteArtikel).
            DeleteCommand          = CreateCommand(DeleteArtikel, "DeleteCommand");
        }

        /// <summary>
        /// Called once for every domain article each time UpdateArtikel rebuilds the list.
        /// </summary>
        protected abstract WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> CreateArtikelViewModel(WarenBuchungArtikel<TArtikel, TArtikelInfo> warenBuchungArtikel);

        /// <summary>
        /// Receives either the bin returned by the lookup service or a bin built from the typed
        /// name alone.
        /// </summary>
        protected abstract void SetLagerPlatz(WarenLagerPlatz lagerPlatz);

        public MengenEingabeViewModel MengenEingabeViewModel { get; }

        public string MengeTitle { get; protected set; }

        /// <summary>
        /// UpdateArtikel changes this collection in place through ReplaceRange and Move. It does
        /// not replace the instance.
        /// </summary>
        public ObservableRangeCollection<WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo>> Artikel { get; set; }

        public IArtikelListDomain<TArtikel, TArtikelInfo> ArtikelListDomain { get; }

        public bool IsDeleteButtonVisible { get; }

        public RelayCommand DeleteCommand { get; }

        public ArtikelEingabeViewModel<TArtikel, TArtikelInfo> ArtikelEingabe { get; }

        public IArtikelEingabeViewModel ArtikelEingabeViewModel => ArtikelEingabe;

        /// <summary>
        /// Reads as null when the stored booking article has no matching row, for example after it
        /// was deleted.
        /// </summary>
        public WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> SelectedItemInArtikel
        {
            get => GetCurrentArtikelViewModel();
            set
            {
                // Assigning null clears the selection, and the visibility update below then hides
                // the editor.
                _selectedWarenBuchungArtikel = value?.BuchungArtikel;

                OnPropertyChanged(nameof(SelectedItemInArtikel));

                UpdateEingabeVisibilityAccordingToSelectedArtikel();
            }
        }

        public bool IsLagerPlatzEingabeVisible
        {
            get => _isLagerPlatzEingabeVisible;
            set => Set(ref _isLagerPlatzEingabeVisible, value);
        }

        /// <summary>
        /// Clears the selection without raising a change or updating the editor's visibility.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            _selectedWarenBuchungArtikel = null;
        }

        /// <summary>
        /// While the editor is open, focus tracking is handed to it.
        /// </summary>
        public override string GetCurrentFocusIdentifier()
        {
            if (ArtikelEingabe.IsVisible)
                return ArtikelEingabe.GetCurrentFocusIdentifier();

            return base.GetCurrentFocusIdentifier();
        }

        /// <summary>
        /// Falls back to the base focus target when the editor is hidden or cannot place focus
        /// itself.
        /// </summary>
        public override bool SetFocusToDesiredIdentifier()
        {
            if (ArtikelEingabe.IsVisible && ArtikelEingabe.SetFocusToDesiredIdentifier())
                return true;

            return base.SetFocusToDesiredIdentifier();
        }

        /// <summary>
        /// Removes every handler this class added, then disposes and clears all rows before the
        /// base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //Unsubscribe from all events
            RemoveBackgroundArtikelEingabeEvents();

            if (ArtikelListDomain != null)
            {
                ArtikelListDomain.OnMengeChanged -= ArtikelListDomain_OnMengeChanged;

                if(ArtikelListDomain.Artikel != null)
                    ArtikelListDomain.Artikel.CollectionChanged -= Artikel_CollectionChanged;
            }

            foreach (WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> WBA in Artikel)
                WBA.Dispose();
            
            Artikel.Clear();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Reports the domain's article currently in process, or null when there is none.
        /// </summary>
        protected override WarenBuchungArtikelInfoWithArtikelKey GetCurrentArtikelInfo()
        {
            var wbArtikel = ArtikelListDomain.ArtikelInProcess;
            return wbArtikel?.ArtikelInfo;
        }

        /// <summary>
        /// Editor handlers are added on every appearance and removed in OnDisappearing, so they
        /// never stack up. The rows are only refreshed when the page is newly pushed.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            ArtikelEingabe.OnFinished          += ArtikelEingabe_OnFinished;
            ArtikelEingabe.PropertyChanged     += ArtikelEingabe_PropertyChanged;

            if (isPushed)
            {
                // A Reset action rebuilds the rows only if the counts differ. With equal counts
                // the existing rows are kept.
                UpdateArtikel(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                UpdateEingabeVisibilityAccordingToSelectedArtikel();
            }

            MengenEingabeViewModel.IsMengenEingabeVisible = ArtikelInputEnabled;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // Cancels a pending bin lookup so its result does not arrive after the page has gone.
            LagerPlatzServiceRequest.Cancel();

            ArtikelEingabe.OnFinished          -= ArtikelEingabe_OnFinished;
            ArtikelEingabe.PropertyChanged     -= ArtikelEingabe_PropertyChanged;
        }

        /// <summary>
        /// With article input disabled, the scan is handled by the base class alone.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            if (!ArtikelInputEnabled)
            {
                base.HandleBluetoothInputInMainThread(input);
                return;
            }
            
            //Prevent back-events from happening on the main thread
            RemoveBackgroundArtikelEingabeEvents();

            // Removing the handlers before adding them keeps exactly one subscription, even if the
            // previous input raised none of the background events.
            AddBackgroundArtikelEingabeEvents();
            ArtikelOrLagerPlatz              = input;
            // The list-level quantity is copied into the editor before the scan is processed, so a
            // found article takes that quantity.
            ArtikelEingabe.Stueckzahl        = MengenEingabeViewModel.Menge;
            ArtikelEingabe.HandleBluetoothInputSync(input);
            
            // If the editor stayed closed, the input text and the quantity are copied back from
            // the editor's state.
            if (!ArtikelEingabe.IsVisible)
            {
                ArtikelOrLagerPlatz              = ArtikelEingabe.ArtikelNummer;
                MengenEingabeViewModel.Menge     = ArtikelEingabe.Stueckzahl;
            }
        }

        protected override void ExecuteSubmitArtikelOrLagerPlatzCommand()
        {
            if (!ArtikelInputEnabled)
            {
                base.ExecuteSubmitArtikelOrLagerPlatzCommand();
                return;
            }
            
            //Prevent back-events from happening on the main thread
            RemoveBackgroundArtikelEingabeEvents();
            
            AddBackgroundArtikelEingabeEvents();
            // Same flow as a scan, but the typed text is set as the article number and the
            // editor's submit command is run.
            ArtikelEingabe.SetArtikelNummer(ArtikelOrLagerPlatz);
            ArtikelEingabe.Stueckzahl        = MengenEingabeViewModel.Menge;
            ArtikelEingabe.SubmitArtikelCommand.ExecuteIfCan();
            
            if (!ArtikelEingabe.IsVisible)
            {
                ArtikelOrLagerPlatz          = ArtikelEingabe.ArtikelNummer;
                MengenEingabeViewModel.Menge = ArtikelEingabe.Stueckzahl;
            }
        }

        /// <summary>
        /// If the entered quantity is not 1, the editor is in manual mode, and the article in
        /// process carries no serial numbers, that article is replaced with a copy holding the
        /// entered quantity before the bin is set. For example, entering 5 with an article of
        /// quantity 1 in process produces a copy with 5. A quantity of 1, or a serial-numbered
        /// article, sets the bin directly.
        /// </summary>
        protected override void LagerPlatz_OnSucceeded()
        {
            decimal eingabeMenge = MengenEingabeViewModel.Menge;
            var lagerPlatz = LagerPlatzServiceRequest.Result;
            if (!MengenUtils.IsMengeEqualTo(eingabeMenge, 1) && ArtikelEingabe.MengenEingabeViewModel.CurrentMengenMode == MengenEingabeMode.Manual)
            {
                var currentArtikel = ArtikelListDomain.ArtikelInProcess;
                // Passes when the info is not a serial-number type, or when its Seriennummern is
                // null or empty.
                if(currentArtikel != null && (!(currentArtikel.ArtikelInfo is WarenBuchungArtikelInfoWithSeriennummer serialValue) || !(serialValue.Seriennummern?.Count > 0)))
                {
                    //Adjust Quantity of Artikel 
                    var newArtikel  = new WarenBuchungArtikel<TArtikel, TArtikelInfo>(currentArtikel.Artikel);
                    // All values are taken from the current info first, so only Stueckzahl is
                    // changed afterwards.
                    newArtikel.ArtikelInfo.AssignValuesFromObject(currentArtikel.ArtikelInfo);
                    newArtikel.ArtikelInfo.Stueckzahl = eingabeMenge;
                            
                    // The bin is set once the update has run (it may wait for the user to
                    // confirm); a cancelled update sets none.
                    ArtikelListDomain.UpdateArtikel(currentArtikel, newArtikel, () => SetLagerPlatz(lagerPlatz));
                    return;
                }
            }

            SetLagerPlatz(lagerPlatz);
        }

        /// <summary>
        /// Called when the input is not an article. Auto-store takes priority. With a quantity
        /// other than 1 the name is looked up, and the result arrives in LagerPlatz_OnSucceeded.
        /// Otherwise the bin is set straight from the typed name without a lookup.
        /// </summary>
        protected virtual void HandleArtikelNotFoundInBackground()
        {
            //Handle Output in Main page
            if (ShouldUseAutoStore())
            {
                UseAutoStoreBin(true);
            }
            else if (!MengenUtils.IsMengeEqualTo(MengenEingabeViewModel.Menge, 1.0M))
            {
                //Check if name is a warehouse place
                LagerPlatzServiceRequest.Name = ArtikelOrLagerPlatz;
                LagerPlatzServiceRequest.Refresh();
            }
            else
            {
                SetLagerPlatz(new WarenLagerPlatz { Name = ArtikelOrLagerPlatz });
            }
        }

        private void Artikel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateArtikel(e);
        }

        /// <summary>
        /// A snapshot of the old rows is taken first so the rows that were dropped can be disposed
        /// afterwards.
        /// </summary>
        private void UpdateArtikel(NotifyCollectionChangedEventArgs e)
        {
            var preliminaryArtikel = Artikel.ToList();
            var newObservableCollection = new ObservableCollection<WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo>>();

            if (ArtikelListDomain?.Artikel?.Count > 0)
            {
                // A count mismatch rebuilds every row. For example, with 3 domain articles and 2
                // rows, 3 new view models are created and the 2 old ones are disposed below.
                if(ArtikelListDomain.Artikel.Count != Artikel.Count)
                {
                    foreach (var wbArtikel in ArtikelListDomain.Artikel)
                    {
                        var vm = CreateArtikelViewModel(wbArtikel);
                        newObservableCollection.Add(vm);
                    }

                    Artikel.ReplaceRange(newObservableCollection);
                }
                else if (e.Action == NotifyCollectionChangedAction.Move && e.OldStartingIndex < Artikel.Count
                                                                        && e.NewStartingIndex < Artikel.Count)
                {
                    // With equal counts, only a Move inside bounds is applied. Other actions with
                    // equal counts leave the rows unchanged.
                    Artikel.Move(e.OldStartingIndex, e.NewStartingIndex);
                }
            }
            else
            {
                // An empty or missing domain list clears all rows.
                Artikel.ReplaceRange(newObservableCollection);
            }
            
            // Dispose view models that are no longer in the list
            foreach (var WBA in preliminaryArtikel)
            {
                // A Move keeps the same instances, so nothing is disposed in that case.
                if(!Artikel.Contains(WBA))
                    WBA.Dispose();
            }
        
            OnPropertyChanged(nameof(Artikel));
            // The selection is raised again because its row may now be a new instance.
            OnPropertyChanged(nameof(SelectedItemInArtikel));

            UpdateEingabeVisibilityAccordingToSelectedArtikel();
        }

        /// <summary>
        /// With a row selected, the editor opens loaded with that row's values. Without one, the
        /// editor closes and the bin input returns.
        /// </summary>
        private void UpdateEingabeVisibilityAccordingToSelectedArtikel()
        {
            var selectedArtikelVM = SelectedItemInArtikel;
            if (selectedArtikelVM == null)
            {
                HideArtikelEingabe();
                return;
            }

            ShowArtikelEingabe();
            ArtikelEingabe.SetValuesFromBuchungArtikel(selectedArtikelVM.BuchungArtikel);
        }

        private void ShowArtikelEingabe()
        {
            ArtikelEingabe.IsVisible = true;

            IsLagerPlatzEingabeVisible = false;
            
            SetFocusToDesiredIdentifier();
        }

        private void HideArtikelEingabe()
        {
            ArtikelEingabe.IsVisible = false;

            IsLagerPlatzEingabeVisible = true;
            
            // Closing the editor sets the list-level quantity back to 1.
            MengenEingabeViewModel.HandleMengenSelection(1);

            SetFocusToDesiredIdentifier();
        }

        private WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> GetCurrentArtikelViewModel()
        {
            return GetArtikelViewModel(_selectedWarenBuchungArtikel);
        }

        private WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> GetArtikelViewModel(WarenBuchungArtikel<TArtikel, TArtikelInfo> warenBuchungArtikel)
        {
            // Rows are matched by the booking article's Equals. This returns null when Artikel is
            // null or nothing matches.
            return Artikel?.FirstOrDefault(vm => vm.BuchungArtikel.Equals(warenBuchungArtikel));
        }

        /// <summary>
        /// These handlers only deal with the outcome of a single scan or submit. Every handler
        /// removes all three again as its first step.
        /// </summary>
        private void AddBackgroundArtikelEingabeEvents()
        {
            ArtikelEingabe.OnNotFoundException                  += ArtikelEingabe_Background_OnNotFoundException;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput    += ArtikelEingabe_Background_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.OnStoppedDueToMissingLizenz          += ArtikelEingabe_Background_OnStoppedDueToMissingLizenz;
        }

        private void RemoveBackgroundArtikelEingabeEvents()
        {
            ArtikelEingabe.OnNotFoundException                  -= ArtikelEingabe_Background_OnNotFoundException;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput    -= ArtikelEingabe_Background_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.OnStoppedDueToMissingLizenz          -= ArtikelEingabe_Background_OnStoppedDueToMissingLizenz;
        }

        /// <summary>
        /// Parameters of any other type are ignored. Removing the article from the domain updates
        /// the rows through CollectionChanged.
        /// </summary>
        private void DeleteArtikel(object obj)
        {
            if (obj is WarenBuchungArtikelViewModel<TArtikel, TArtikelInfo> buchungArtikelViewModel)
            {
                ArtikelListDomain.DeleteArtikel(buchungArtikelViewModel.BuchungArtikel);
            }
        }

        private void ArtikelEingabe_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Clearing the article number in the editor drops the selection, which also closes the
            // editor.
            if (e.PropertyName == nameof(ArtikelEingabe.ArtikelNummer) && string.IsNullOrEmpty(ArtikelEingabe.ArtikelNummer))
                SelectedItemInArtikel = null;
        }

        /// <summary>
        /// With no row selected, the result came from a scan or submit and is added to the list.
        /// With a row selected, it replaces that row's article. The editor is reset in both cases.
        /// </summary>
        private void ArtikelEingabe_OnFinished(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            if (SelectedItemInArtikel == null)
            {
                FinishBackgroundArtikelEingabe(buchungArtikel);
            }
            else
            {
                ArtikelListDomain.UpdateArtikel(_selectedWarenBuchungArtikel, buchungArtikel);
            }

            SelectedItemInArtikel = null;

            ArtikelEingabe.Reset();
        }

        /// <summary>
        /// The checks run in order: an identical booking article gets its quantity increased; the
        /// same article with different info is added as an MHD entry; anything else is added as
        /// new, and its quantity is broadcast as a success message.
        /// </summary>
        private void FinishBackgroundArtikelEingabe(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            RemoveBackgroundArtikelEingabeEvents();

            ArtikelOrLagerPlatz    = string.Empty;

            if (ArtikelListDomain.ContainsArtikel(buchungArtikel))
            {
                ArtikelListDomain.AddMengeToArtikel(buchungArtikel);
            }
            else if (ArtikelListDomain.ContainsArtikel(buchungArtikel.Artikel))
            {
                ArtikelListDomain.AddMhdArtikel(buchungArtikel);
            }
            else
            {
                ArtikelListDomain.AddArtikel(buchungArtikel);
                TextBroadcastService.Broadcast(TextBroadcastType.Success, null, $"{buchungArtikel.ArtikelInfo.Stueckzahl}");
            }
        }

        /// <summary>
        /// Broadcasts the new quantity as a success message.
        /// </summary>
        private void ArtikelListDomain_OnMengeChanged(decimal neueMenge, WarenBuchungArtikel<TArtikel, TArtikelInfo> warenBuchungArtikel)
        {
            TextBroadcastService.Broadcast(TextBroadcastType.Success, null, $"{neueMenge}");
        }

        /// <summary>
        /// Incomplete input opens the editor so it can be finished by hand.
        /// </summary>
        private void ArtikelEingabe_Background_OnStoppedDueToWrongOrMissingInput(Artikel artikel)
        {
            RemoveBackgroundArtikelEingabeEvents();

            ArtikelOrLagerPlatz    = string.Empty;
            ShowArtikelEingabe(); // For a correct input the items get added directly
            if (artikel.IsChargeOrMhdArtikel())
            {
                if (artikel is ArtikelAufPlatzMitMhdChargen aufPlatzMitMhdChargen)
                {
                    var list = new List<ArtikelAufWarenLagerPlatzItem>();

                    // For articles with batches or best-before dates on a bin, the quantity
                    // already listed is subtracted from each combination, which is changed in
                    // place. For example, a child holding 10 with a matching row of 4 is left at 6
                    // and is offered. A matching row of 10 leaves 0, and that combination is
                    // dropped.
                    foreach (var aufPlatzItemMit in aufPlatzMitMhdChargen.Children)
                    {
                        var matchingArtikelListItem = Artikel.FirstOrDefault(a =>
                            a.BuchungArtikel.Artikel.Key == aufPlatzItemMit.Key
                            && a.BuchungArtikel.ArtikelInfo.Charge == aufPlatzItemMit.ChargeNummer
                            && a.BuchungArtikel.ArtikelInfo.Mhd == aufPlatzItemMit.Mhd
                            && a.BuchungArtikel.ArtikelInfo.SubsetNumber == aufPlatzItemMit.SubsetNumber);

                        // A child with no matching row keeps its full quantity.
                        aufPlatzItemMit.MengeAktuell -= matchingArtikelListItem?.BuchungArtikel.ArtikelInfo.Stueckzahl ?? 0.0m;

                        if (aufPlatzItemMit.MengeAktuell > 0.0m)
                            list.Add(aufPlatzItemMit);
                    }

                    ArtikelEingabe.ValidMhdChargeCombinations = list;
                }
            }
        }

        /// <summary>
        /// A missing licence only clears the input. No editor is opened.
        /// </summary>
        private void ArtikelEingabe_Background_OnStoppedDueToMissingLizenz()
        {
            RemoveBackgroundArtikelEingabeEvents();

            ArtikelOrLagerPlatz    = string.Empty;
        }

        /// <summary>
        /// Detaches the handlers before falling back, so a later lookup cannot trigger them again.
        /// </summary>
        private void ArtikelEingabe_Background_OnNotFoundException(NotFoundException e)
        {
            RemoveBackgroundArtikelEingabeEvents();
            
            HandleArtikelNotFoundInBackground();
        }
    }
}
