/*
 * Drives the splitting of an article subset stored on a storage location. On appearing, it
 * subscribes to the quantity input and stock sub view models, sets the count to one, and loads
 * stock for the domain's article, location and subset number. A count change recomputes every
 * listed item's rest and the total. An item change recomputes the rests and re-evaluates the
 * formula for a stock factor; the total is count times factor. Confirmation builds a SubsetSplit
 * from the active stock item and the domain's article and hands it to the domain.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class TeilmengenZuschnittViewModel : PageViewModel
    {
        private readonly ITeilmengenZuschnittDomain _teilmengenZuschnittDomain;
        private readonly IFormulaService _formulaService;
        private readonly IMengeFormatter _mengeFormatter;

        private String _gesamtmenge;
        private String _bestandsfaktor;
        private Decimal _gesamtmengeValue;
        /// <summary>
        /// Bound to the view toggle and copied into the split as StockOutRest on confirmation.
        /// </summary>
        private Boolean _stockOutRest;

        /// <summary>
        /// Starts at one. A successful stock load does not recalculate it, so it stays one until an
        /// item value changes.
        /// </summary>
        private Decimal _bestandsfaktorValue = Decimal.One;

        public TeilmengenZuschnittViewModel(ITeilmengenZuschnittDomain teilmengenZuschnittDomain,
                                            IPageViewModelParams parameters,
                                            IFormulaService formulaService,
                                            IMengeFormatter mengeFormatter)
            : base(parameters)
        {
            _teilmengenZuschnittDomain = teilmengenZuschnittDomain ?? throw new ArgumentNullException(nameof(teilmengenZuschnittDomain));
            _formulaService = formulaService ?? throw new ArgumentNullException(nameof(formulaService));
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));

            DoPlayReadySoundOnAppearing = true;

            MengenEingabeViewModel = CreateSubViewModel<MengenEingabeViewModel>();
            MengenEingabeViewModel.SetAvailableMengenModes(new[]
                                                           {
                                                               MengenEingabeMode.Manual,
                                                               MengenEingabeMode.Locked,
                                                           });

            BestandViewModel = CreateSubViewModel<ArtikelSubsetStockViewModel>();

            Title = LocalizationProvider.Localize("TeilmengenZuschnitt_Title");
            MengeTitle = LocalizationProvider.Localize("TeilmengenZuschnitt_Menge_Title");
            BestandsfaktorTitle = LocalizationProvider.Localize("TeilmengenZuschnitt_Bestandsfaktor_Title");
            GesamtmengeTitle = LocalizationProvider.Localize("TeilmengenZuschnitt_Gesamtmenge_Title");
            ConfirmationButtonTitle = LocalizationProvider.Localize("TeilmengenZuschnitt_Confirmation_Button_Title");
            StockOutRestTitle = LocalizationProvider.Localize("TeilmengenZuschnitt_StockOutRest_Title");

            ConfirmationCommand = CreateCommand(Confirmation, CanConfirm);
            CalculateCommand = CreateCommand(CalculateTeilmengenValues);
        }
        
        public ArtikelSubsetStockViewModel BestandViewModel { get; }
        public String MengeTitle { get; }
        public String BestandsfaktorTitle { get; }
        public String GesamtmengeTitle { get; }
        public String ConfirmationButtonTitle { get; }
        public String StockOutRestTitle { get; }
        public String Lagerplatz { get; set; }
        public String Gesamtmenge
        {
            get => _gesamtmenge;
            private set => Set(ref _gesamtmenge, value);
        }

        public String Bestandsfaktor
        {
            get => _bestandsfaktor;
            private set => Set(ref _bestandsfaktor, value);
        }

        public Boolean StockOutRest
        {
            get => _stockOutRest;
            set => Set(ref _stockOutRest, value);
        }
        
        public MengenEingabeViewModel MengenEingabeViewModel { get; }
        public RelayCommand ConfirmationCommand { get; }
        public RelayCommand CalculateCommand { get; }

        protected override void OnAppearing(Boolean isPushed)
        {
            base.OnAppearing(isPushed);

            // Handlers are attached before InitializeValues, so the refreshed stock request can
            // reach its success and failure handlers.
            MengenEingabeViewModel.OnMengeChanged += MengenEingabeViewModel_OnMengeChanged;
            BestandViewModel.OnItemMengeChanged += BestandViewModel_OnItemMengeChanged;
            BestandViewModel.BestandServiceRequest.OnSucceeded += BestandServiceRequest_OnSucceeded;
            BestandViewModel.BestandServiceRequest.OnThrewException += BestandServiceRequest_OnThrewException;
            InitializeValues();
        }

        protected override void OnDisappearing(Boolean isPopped)
        {
            base.OnDisappearing(isPopped);

            MengenEingabeViewModel.OnMengeChanged -= MengenEingabeViewModel_OnMengeChanged;
            BestandViewModel.OnItemMengeChanged -= BestandViewModel_OnItemMengeChanged;
            BestandViewModel.BestandServiceRequest.OnSucceeded -= BestandServiceRequest_OnSucceeded;
            BestandViewModel.BestandServiceRequest.OnThrewException -= BestandServiceRequest_OnThrewException;
        }

        protected override void HandleBluetoothInputInMainThread(String input)
        {
            MengenEingabeViewModel.HandleBluetoothInput(input);
        }
        
        /// <summary>
        /// Rests are updated first, then the factor is recalculated, then the confirm button
        /// re-evaluates, because the active item may have changed.
        /// </summary>
        private void BestandViewModel_OnItemMengeChanged()
        {
            UpdateRestmenge();
            
            CalculateCommand.ExecuteIfCan();
            ConfirmationCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Only the filtered items get their rest recomputed from the entered count; items outside
        /// the filter keep their previous rest.
        /// </summary>
        private void UpdateRestmenge()
        {
            foreach(var itemViewModel in BestandViewModel.FilteredItems)
            {
                itemViewModel.UpdateRestWithAnzahl(MengenEingabeViewModel.Menge);
            }
        }

        /// <summary>
        /// A new count affects both every filtered item's rest and the total.
        /// </summary>
        private void MengenEingabeViewModel_OnMengeChanged(Decimal menge)
        {
            UpdateRestmenge();
            UpdateGesamtmenge();
        }

        private void UpdateGesamtmenge()
        {
            _gesamtmengeValue = MengenEingabeViewModel.Menge * _bestandsfaktorValue;
            Gesamtmenge = _mengeFormatter.FormatMenge(_gesamtmengeValue);
        }

        private void BestandServiceRequest_OnSucceeded()
        {
            ConfirmationCommand.OnCanExecuteChanged();

            // The null-conditional chain leaves the title null when the stock result is missing.
            BestandViewModel.Title = BestandViewModel?.BestandServiceRequest?.Result?.DisplayName;
        }

        private void BestandServiceRequest_OnThrewException(Exception exception)
        {
            ConfirmationCommand.OnCanExecuteChanged();

            ExceptionHandler.HandleException(exception);
        }

        private void Confirmation()
        {
            var itemViewModel = BestandViewModel.GetActiveItemViewModel();
            // Without an active stock item there is nothing to split, so confirmation returns
            // without calling the domain.
            if(itemViewModel is null)
            {
                return;
            }

            // Value is the active item's own entered quantity, while TargetQuantity is the page
            // count cast to Int32, which drops any fraction: 2.7 becomes 2.
            var subsetSplit = new SubsetSplit
                              {
                                  DimensionKey = itemViewModel.StockValue.DimensionKey,
                                  Value = itemViewModel.MengenEingabeViewModel.Menge,
                                  TargetQuantity = (Int32) MengenEingabeViewModel.Menge,
                                  MeasurementUnitKey = itemViewModel.SelectedMeasurementUnit.MeasurementUnit.Key,
                                  ArtikelKey = _teilmengenZuschnittDomain.ArtikelAufPlatz.Key,
                                  SubsetNumber = _teilmengenZuschnittDomain.ArtikelAufPlatz.SubsetNumber,
                                  StockOutRest = _stockOutRest
                              };
            _teilmengenZuschnittDomain.TeilmengeZuschneiden(subsetSplit);
        }

        private void InitializeValues()
        {
            var artikelItem = _teilmengenZuschnittDomain.ArtikelAufPlatz;
            var lagerplatz = _teilmengenZuschnittDomain.Lagerplatz;
            // Without an article or location no request parameters can be set, so nothing is reset
            // or loaded, although the handlers stay subscribed.
            if(artikelItem is null || lagerplatz is null)
            {
                return;
            }

            MengenEingabeViewModel.Reset();
            // The count starts at one and the total is computed right away from the current
            // factor.
            MengenEingabeViewModel.Menge = Decimal.One;
            UpdateGesamtmenge();

            // Shows the factor before any formula has run, normally as one.
            Bestandsfaktor = $"{_bestandsfaktorValue}";

            // All three request parameters are set before Refresh so the stock loads for this
            // article, location and subset number.
            BestandViewModel.BestandServiceRequest.ArtikelId = artikelItem.Key;
            BestandViewModel.BestandServiceRequest.LagerPlatzId = lagerplatz.Key;
            BestandViewModel.BestandServiceRequest.TeilmengenNummer = artikelItem.SubsetNumber;
            
            BestandViewModel.BestandServiceRequest.Refresh();
        }

        private void CalculateTeilmengenValues()
        {
            // The loaded stock result serves as the formula definition. If Calculate throws, the
            // handler reports it and the factor becomes zero, so the total does too.
            var definition = BestandViewModel.BestandServiceRequest.Result;
            var subsetValues = BestandViewModel.GenerateSubsetValues();

            var formulaValue = default(Decimal);
            try
            {
                formulaValue = _formulaService.Calculate(definition, subsetValues);
            }
            catch(Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }

            _bestandsfaktorValue = formulaValue;
            Bestandsfaktor = $"{_bestandsfaktorValue}";

            UpdateGesamtmenge();
        }

        /// <summary>
        /// Requires a loaded, non-empty stock result and an active item; the empty property pattern
        /// is a non-null check.
        /// </summary>
        private Boolean CanConfirm()
        {
            return BestandViewModel.IsResultEmpty == false
                && BestandViewModel.GetActiveItemViewModel() is { };
        }
    }
}
