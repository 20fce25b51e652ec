/*
 * Drives the replenishment picking page for the article that the INachschub process currently
 * points to. UpdateArtikelDatenValues copies that article into the display properties and into the
 * ArtikelEingabe input. When the input reports a finished booking, ArtikelEingabeOnOnFinished
 * checks the article key and hands the booking to Nachschub.ArtikelAufUmlagerungsplatzUmlagern;
 * Skip moves on with NextArtikel. SetQuellWarenlagerplatz keeps the source storage place held in
 * Nachschub in step with the PlatzId of the article search request. Three expanders load the
 * storage place, the article details and the position list through their own refresh callbacks,
 * and the first two also have a change check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Nachschub;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Settings;
using IApplicationController = CYLATRO.WMS.MobileApp.Core.IApplicationController;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    public class PickArtikelSubViewModel : PageViewModel, IPickArtikelViewModel
    {
        private readonly IApplicationController _applicationController;
        private readonly IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest _findArtikelByArtikelSpeicherServiceRequest;
        private readonly IMengeFormatter _mengeFormatter;
        /// <summary>
        /// Backing field for LagerPlatzViewModel, replaced on each RefreshLagerViewModel call
        /// through Set so that bindings are notified.
        /// </summary>
        private LagerPlatzViewModel _lagerPlatzViewModel;

        public PickArtikelSubViewModel(IPageViewModelParams parameters,
            INachschub nachschub,
            IMengeFormatter mengeFormatter,
            IApplicationController applicationController,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest findArtikelByArtikelSpeicherServiceRequest,
            IArtikelSpeicherTypeFormatter artikelSpeicherTypeFormatter) : base(parameters)
        {
            Nachschub = nachschub ?? throw new ArgumentNullException("nachschub");
            
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException("mengeFormatter");
            _applicationController = applicationController ?? throw new ArgumentNullException("applicationController");
            _findArtikelByArtikelSpeicherServiceRequest = findArtikelByArtikelSpeicherServiceRequest ?? throw new ArgumentNullException("findArtikelByArtikelSpeicherServiceRequest");
            
            // No command is assigned for clearing or keeping stock, for boxes or for quick
            // buttons; these properties remain null.
            ClearStockCommand = null;
            KeepStockCommand = null;
            BoxenCommand = null;
            QuickButtonCommand = null;

            ArtikelEingabe = CreateSubViewModel<ArtikelEingabeViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>>();
            // Configured before any article values are written, so the mode list, the disabled
            // resets and the search request are already in place when UpdateArtikelDatenValues
            // runs.
            ConfigureArtikelEingabe(ArtikelEingabe);

            ArtikelImageViewModel = CreateSubViewModel<ArtikelImageViewModel>();
            ArtikelImageViewModel.ShowArtikelImageAsDetail = true;

            PickDetailListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<ArtikelDetail,ArtikelDetailViewModel, IFindArtikelDetails>>();
            ArtikelSpeicherListViewModel = new ObservableRangeCollection<PickDetailItemViewModel>();
            Positions = CreateSubViewModel<ArtikelAufNachschublisteListViewModel>();

            var barcodeVM = CreateViewModel<PickDetailItemViewModel>();
            barcodeVM.Key = artikelSpeicherTypeFormatter.FormatEnum(ArtikelSpeicherType.EAN);

            var nameVM = CreateViewModel<PickDetailItemViewModel>();
            nameVM.Key = artikelSpeicherTypeFormatter.FormatEnum(ArtikelSpeicherType.Name);

            // Name is added before barcode, so index 0 holds the name and index 1 the barcode;
            // UpdateArtikelDatenValues writes to these two indexes.
            ArtikelSpeicherListViewModel.Add(nameVM);
            ArtikelSpeicherListViewModel.Add(barcodeVM);
            
            LagerPlatzLabelTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_LagerPlatzLabel_Title");
            FirstHandleLabelTitle = artikelSpeicherTypeFormatter.FormatEnum(ArtikelSpeicherType.Artikelnummer);
            ArtikelInfoTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_ArtikelInfo_Button_Title");
            ClearStockTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Mindermenge_Ausbuchen");
            KeepStockTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Mindermenge_Nicht_Ausbuchen");
            SkipButtonTitle = LocalizationProvider.Localize("Nachschub_PickArtikel_Skip_Button_Title");
            BoxenButtonTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Boxen_Button_Title");
            Title = LocalizationProvider.Localize("Nachschub_SelectArtikel_Title");
            
            // LagerPlatzExpander and ArtikelInfoExpander get a change check next to their refresh
            // callback; PositionExpander gets only a refresh callback.
            LagerPlatzExpander = new ExpanderViewModel(RefreshLagerViewModel, hasChanged: LagerPlatzViewModelHasChanged);
            ArtikelInfoExpander = new ExpanderViewModel(RefreshPickDetails, hasChanged: PickDetailsHasChanged);
            PositionExpander = new ExpanderViewModel(RefreshPositions);
            
            // Fills the display from the current article at once, or returns without changes if
            // there is none.
            UpdateArtikelDatenValues();

            IsBoxenButtonVisible = false;

            SkipCommand = CreateCommand(Skip);
            ArtikelInfoCommand = CreateCommand(ShowArtikelInformationen);
        }

        public INachschub Nachschub { get; }

        public ArtikelEingabeViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> ArtikelEingabe { get; }

        public ArtikelImageViewModel ArtikelImageViewModel { get; set; }

        public ServiceListRequestListViewModel<ArtikelDetail,ArtikelDetailViewModel,IFindArtikelDetails> PickDetailListViewModel  { get; }
        public ObservableRangeCollection<PickDetailItemViewModel> ArtikelSpeicherListViewModel { get; }
        public ArtikelAufNachschublisteListViewModel Positions { get; }

        public string LagerPlatz { get; private set; }
        public string LagerPlatzLabelTitle { get; }
        public string FirstHandle { get; private set; }
        public string FirstHandleLabelTitle { get; }
        public string Menge { get; private set; }
        public string ArtikelInfoTitle { get; }

        public string ClearStockTitle { get; }
        public string KeepStockTitle { get; }
        public string SkipButtonTitle { get; }
        public string BoxenButtonTitle { get; }

        public bool IsBoxenButtonVisible { get; }
        public bool IsMoreButtonVisible => true;
        public bool IsArtikelInfoSeparatorVisible => true;
        public bool IsBoxenSeparatorVisible => false;
        
        public RelayCommand QuickButtonCommand { get; }
        public RelayCommand ClearStockCommand { get; }
        public RelayCommand KeepStockCommand { get; }
        public RelayCommand SkipCommand { get; }
        public RelayCommand BoxenCommand { get; }
        public RelayCommand ArtikelInfoCommand { get; }

        public string ProgressText { get; private set; }

        public ExpanderViewModel LagerPlatzExpander { get; }
        public ExpanderViewModel ArtikelInfoExpander { get; }
        public ExpanderViewModel PositionExpander { get; }
        
        public LagerPlatzViewModel LagerPlatzViewModel
        {
            get => _lagerPlatzViewModel;
            private set => Set(ref _lagerPlatzViewModel, value);
        }

        public IArtikelEingabeViewModel ArtikelEingabeViewModel => ArtikelEingabe;

        public bool IsMengeBestaetigungspflichtig => false;

        /// <summary>
        /// Returns a new empty list on every read, so no quick buttons are offered.
        /// </summary>
        public List<QuickButtonViewModel> QuickButtonItems => new List<QuickButtonViewModel>();

        /// <summary>
        /// Call again whenever Nachschub.CurrendArtikel changes. It resets the input, reloads the
        /// quantity, the MHD and batch rules and the image, syncs the source place and refreshes
        /// any visible expander.
        /// </summary>
        public void UpdateArtikelDatenValues()
        {
            var currentArtikel = Nachschub.CurrendArtikel;
            if (currentArtikel == null)
            {
                return;
            }
            LagerPlatz = currentArtikel.WarenlagerPlatzName;
            FirstHandle = currentArtikel.Nummer;
            ArtikelSpeicherListViewModel[0].Value = currentArtikel.Name;
            ArtikelSpeicherListViewModel[1].Value = currentArtikel.Barcode;
            ProgressText = LocalizationProvider.Localize("Nachschub_SelectArtikel_Progress_Text",
                MengeFormatter.FormatMenge(Nachschub.UmgelagerteMenge));

            // Reset comes first, so values left over from the previous article do not mix with the
            // new ones set below.
            ArtikelEingabe.Reset();
            ArtikelEingabe.SetValuesFromArtikel(currentArtikel, false);
            
            var nachzulagernd = currentArtikel.Menge;
            // Shows the quantity still to replenish against the quantity on the place: 5 to
            // replenish and 12 on the place give "5/12", in the formatter's notation.
            Menge = $"{_mengeFormatter.FormatMenge(nachzulagernd)}/{_mengeFormatter.FormatMenge(currentArtikel.MengeAufLagerplatz)}";
            ArtikelEingabe.MengenEingabeViewModel.HandleMengenSelection(nachzulagernd,currentArtikel.MengeAufLagerplatz);

            // In no-scan mode the article number is prefilled, so the user need not scan it;
            // otherwise null is passed and the number must come from input.
            var ohneScan = UserStateViewModel.UserState.Options.IstNachschubOhneScan;
            
            ArtikelEingabe.SetArtikelNummer(ohneScan ? currentArtikel.Nummer : null);

            ArtikelEingabe.RequiresMhdInput = currentArtikel.IsMhdArtikel;
            ArtikelEingabe.RequiresChargeInput = currentArtikel.IsChargeArtikel;
            
            // Allowed combinations are set only for articles that track MHD or batch; each child
            // of the article becomes one combination.
            if (currentArtikel.IsMhdArtikel || currentArtikel.IsChargeArtikel)
            {
                ArtikelEingabe.ValidMhdChargeCombinations = currentArtikel.Children.Select(e => (ArtikelAufWarenLagerPlatzItem)e).ToList();

                // With exactly two combination view models, the second one is preselected; with
                // any other count nothing is selected here.
                if (ArtikelEingabe.ValidMhdChargeCombinationViewModels.Count == 2)
                {
                    ArtikelEingabe.SelectedMhdChargeCombination = ArtikelEingabe.ValidMhdChargeCombinationViewModels[1];
                }
            }

            ArtikelImageViewModel.Artikel = currentArtikel;
            
            SetQuellWarenlagerplatz();

            // These properties have plain private setters with no change notification, so the
            // bindings are told explicitly.
            OnPropertyChanged("LagerPlatz");
            OnPropertyChanged("FirstHandle");
            OnPropertyChanged("ArtikelSpeicherListViewModel");
            OnPropertyChanged("Menge");
            OnPropertyChanged("ProgressText");
            
            // Only expanders that are currently shown reload here; hidden ones are left as they
            // are.
            LagerPlatzExpander.RefreshDataIfVisible();
            ArtikelInfoExpander.RefreshDataIfVisible();
            PositionExpander.RefreshDataIfVisible();
        }

        /// <summary>
        /// Resyncs the source place and the progress text without touching the input fields.
        /// </summary>
        public override void Reset()
        {
            SetQuellWarenlagerplatz();
            UpdateProgress();
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            
            // Added here and removed in OnDisappearing, so finished bookings are handled only
            // while the page is shown and the handler is not attached twice.
            ArtikelEingabe.OnFinished += ArtikelEingabeOnOnFinished;
			
            // Without a source place yet, the search request is limited to the current article's
            // place, or to 0 when there is no article.
            if(Nachschub.QuellLagerPlatz == null)
            {
                _findArtikelByArtikelSpeicherServiceRequest.PlatzId = Nachschub.CurrendArtikel?.WarenLagerPlatzKey ?? 0;
                UpdateProgress();
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            
            ArtikelEingabe.OnFinished -= ArtikelEingabeOnOnFinished;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            ArtikelEingabe.HandleBluetoothInput(input);
        }
        
        private void ArtikelEingabeOnOnFinished(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> warenBuchungArtikel)
        {
            // Both keys must be present; a booking without an article, or with no current article,
            // is ignored without a message.
            var artikelKey = warenBuchungArtikel?.Artikel?.Key;
            var currArtikelKey = Nachschub.CurrendArtikel?.Key;

            if (!artikelKey.HasValue || !currArtikelKey.HasValue)
            {
                return;
            }

            if (artikelKey == currArtikelKey)
            {
                // If the source place is still missing, it is set on the first matching booking,
                // before the stock is moved.
                if(Nachschub.QuellLagerPlatz == null)
                {
                    SetQuellWarenlagerplatz();
                }
                
                Nachschub.ArtikelAufUmlagerungsplatzUmlagern(warenBuchungArtikel);
            }
            else
            {
                // An article other than the current one is rejected with a warning, and nothing is
                // booked.
                TextBroadcastService.Broadcast(TextBroadcastType.Warn, "Falscher Artikel");
            }
        }
        private void ConfigureArtikelEingabe(ArtikelEingabeViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> artikelEingabe)
        {
            // Only manual, locked and list quantity entry are offered.
            artikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual, MengenEingabeMode.Locked, MengenEingabeMode.List);
            artikelEingabe.DoCheckForMhdLizenz = false;
            // With these resets off, SetArtikelNummer in UpdateArtikelDatenValues does not undo
            // the quantity selection made just before it.
            artikelEingabe.ResetValidMhdChargeCombinationsWhenArtikelNummerChanged = false;
            artikelEingabe.ResetEnableMengenEingabeWhenArtikelNummerChanged = false;
            // SetQuellWarenlagerplatz and OnAppearing set this request's PlatzId, so article
            // lookups from the input use the current storage place.
            artikelEingabe.FindArtikelServiceRequest = _findArtikelByArtikelSpeicherServiceRequest;
        }

        /// <summary>
        /// Moves on without booking the current article.
        /// </summary>
        private void Skip()
        {
            Nachschub.NextArtikel();
        }

        private void ShowArtikelInformationen()
        {
            _applicationController.ShowArtikelInformationen(Nachschub.CurrendArtikel);
        }
        
        /// <summary>
        /// Creates a new place object only when the key differs, so an existing one with the same
        /// key is kept. PlatzId is updated on every call that has a current article; without one,
        /// nothing changes.
        /// </summary>
        private void SetQuellWarenlagerplatz()
        {
            var currendArtikel = Nachschub.CurrendArtikel;
            if (currendArtikel != null)
            {
                if (Nachschub.QuellLagerPlatz?.Key != currendArtikel.WarenLagerPlatzKey)
                {
                    Nachschub.QuellLagerPlatz = new Model.WarenLagerPlatz.WarenLagerPlatz
                    {
                        Key = currendArtikel.WarenLagerPlatzKey,
                        Name = currendArtikel.WarenlagerPlatzName
                    };
                }
                _findArtikelByArtikelSpeicherServiceRequest.PlatzId = currendArtikel.WarenLagerPlatzKey;
            }
        }
        /// <summary>
        /// Same text as in UpdateArtikelDatenValues, but raises the change notification itself, so
        /// it can be used alone from Reset and OnAppearing.
        /// </summary>
        private void UpdateProgress()
        {
            ProgressText = LocalizationProvider.Localize("Nachschub_SelectArtikel_Progress_Text", MengeFormatter.FormatMenge(Nachschub.UmgelagerteMenge));
            OnPropertyChanged(nameof(ProgressText));
        }

        /// <summary>
        /// A new sub view model is created from the key alone, with key 0 when there is no current
        /// article.
        /// </summary>
        private void RefreshLagerViewModel()
        {
            var artikelLagerPlatzKey = Nachschub.CurrendArtikel?.WarenLagerPlatzKey ?? 0;
            LagerPlatzViewModel = CreateSubViewModel<LagerPlatzViewModel>(new Model.WarenLagerPlatz.WarenLagerPlatz
            {
                Key = artikelLagerPlatzKey
            });
        }

        /// <summary>
        /// With a positive key, a missing sub view model or a different place name counts as
        /// changed. With no article or key 0 it never does.
        /// </summary>
        private bool LagerPlatzViewModelHasChanged()
        {
            var artikelLagerPlatzKey = Nachschub.CurrendArtikel?.WarenLagerPlatzKey ?? 0;
            var artikelLagerPlatzName = Nachschub.CurrendArtikel?.WarenlagerPlatzName ?? String.Empty;
            
            if (artikelLagerPlatzKey > 0)
            {
                return LagerPlatzViewModel?.Name != artikelLagerPlatzName;
            }

            return false;
        }

        private void RefreshPickDetails()
        {
            PickDetailListViewModel.ServiceListRequest.ArtikelId = Nachschub.CurrendArtikel?.Key ?? 0;
            // Name, barcode and article number are filtered out because the page already shows
            // them in ArtikelSpeicherListViewModel and FirstHandle.
            PickDetailListViewModel.ItemFilter = info => info.Detail.Name != "cName" && info.Detail.Name != "cBarcode" && info.Detail.Name != "cArtNr";
            PickDetailListViewModel.Refresh();
        }

        /// <summary>
        /// Reports a change whenever the requested article id differs from the current article key,
        /// for example after Skip moved to another article.
        /// </summary>
        private bool PickDetailsHasChanged()
        {
            var artikelLagerPlatzKey = Nachschub.CurrendArtikel?.Key;
            var pickDetailListViewNewtArtikelKey = PickDetailListViewModel?.ServiceListRequest.ArtikelId;
            
            return artikelLagerPlatzKey != pickDetailListViewNewtArtikelKey;
            
        }

        /// <summary>
        /// Builds one row per entry in Nachschub.Nachschubliste and swaps the whole list with one
        /// ReplaceRange call instead of adding rows one at a time.
        /// </summary>
        private void RefreshPositions()
        {
            var artikelAufNachschublisteInOverview = new List<NachschublisteInOverviewViewModel>();
            foreach (var artikelAufNachschubliste in Nachschub.Nachschubliste)
            {
                var viewModel = CreateViewModel<NachschublisteInOverviewViewModel>(artikelAufNachschubliste);
                artikelAufNachschublisteInOverview.Add(viewModel);
            }
            Positions.FilteredItems.ReplaceRange(artikelAufNachschublisteInOverview);
        }
    }
}
