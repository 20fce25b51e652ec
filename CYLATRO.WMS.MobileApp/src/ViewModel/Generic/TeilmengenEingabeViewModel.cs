/*
 * Lets the user enter a quantity for an article subset and see the resulting total. On appearing,
 * it subscribes to the quantity input and the definition sub view model, seeds the quantity from
 * the caller, and requests the article's subset definition. When the definition loads or an item
 * value changes, the formula service turns the definition and subset values into a stock factor,
 * and the total is quantity times factor. Confirmation packs quantity, factor, generated
 * dimensions and subset values into a result handed back to the caller. Handlers are attached in
 * OnAppearing and detached in OnDisappearing, so they are active only while the page is shown.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class TeilmengenEingabeViewModel : PageViewModel
    {
        /// <summary>
        /// Caller that supplies the article id and the starting quantity and receives the finished
        /// subset result.
        /// </summary>
        private readonly ISubsetInputViewModel _artikelEingabe;
        private readonly IFormulaService _formulaService;
        private readonly IMengeFormatter _mengeFormatter;

        /// <summary>
        /// Formatted strings bound to the view; the decimal keeps the unformatted total.
        /// </summary>
        private String _gesamtmenge;
        private String _bestandsfaktor;
        private Decimal _gesamtmengeValue;

        /// <summary>
        /// Starts at one so that, before any formula result exists, the total equals the entered
        /// quantity.
        /// </summary>
        private Decimal _bestandsfaktorValue = Decimal.One;

        public TeilmengenEingabeViewModel(ISubsetInputViewModel artikelEingabe,
                                          IPageViewModelParams parameters,
                                          IFormulaService formulaService,
                                          IMengeFormatter mengeFormatter)
            : base(parameters)
        {
            _artikelEingabe = artikelEingabe ?? throw new ArgumentNullException(nameof(artikelEingabe));
            _formulaService = formulaService ?? throw new ArgumentNullException(nameof(formulaService));
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));

            DoPlayReadySoundOnAppearing = true;

            MengenEingabeViewModel = CreateSubViewModel<MengenEingabeViewModel>();
            MengenEingabeViewModel.SetAvailableMengenModes(new[]
                                                           {
                                                               MengenEingabeMode.Manual,
                                                               MengenEingabeMode.Locked,
                                                           });
            DefinitionViewModel = CreateSubViewModel<ArtikelSubsetPositionDefinitionViewModel>();

            Title = LocalizationProvider.Localize("TeilmengenEingabe_Title");
            MengeTitle = LocalizationProvider.Localize("TeilmengenEingabe_Menge_Title");
            BestandsfaktorTitle = LocalizationProvider.Localize("TeilmengenEingabe_Bestandsfaktor_Title");
            GesamtmengeTitle = LocalizationProvider.Localize("TeilmengenEingabe_Gesamtmenge_Title");
            ConfirmationButtonTitle = LocalizationProvider.Localize("TeilmengenEingabe_Confirmation_Button_Title");

            // Confirmation is gated by CanConfirm, which depends on the definition result. The
            // request handlers raise OnCanExecuteChanged so the button follows the load outcome.
            ConfirmationCommand = CreateCommand(Confirmation, CanConfirm);
            CalculateCommand = CreateCommand(CalculateTeilmengenValues);
        }

        public ArtikelSubsetPositionDefinitionViewModel DefinitionViewModel { get; }
        public String MengeTitle { get; }
        public String BestandsfaktorTitle { get; }
        public String GesamtmengeTitle { get; }
        public String ConfirmationButtonTitle { get; }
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

        public MengenEingabeViewModel MengenEingabeViewModel { get; }
        public RelayCommand ConfirmationCommand { get; }
        public RelayCommand CalculateCommand { get; }

        protected override void OnAppearing(Boolean isPushed)
        {
            base.OnAppearing(isPushed);

            // Handlers are attached before InitializeValues, so events raised by the reset, the
            // new Menge or the refreshed request can reach them.
            MengenEingabeViewModel.OnMengeChanged += MengenEingabeViewModel_OnMengeChanged;
            DefinitionViewModel.OnItemMengeChanged += DefinitionViewModel_OnItemMengeChanged;
            DefinitionViewModel.ServiceRequest.OnSucceeded += DefinitionServiceRequest_OnSucceeded;
            DefinitionViewModel.ServiceRequest.OnThrewException += DefinitionServiceRequest_OnThrewException;
            InitializeValues();
        }

        protected override void OnDisappearing(Boolean isPopped)
        {
            base.OnDisappearing(isPopped);
            
            MengenEingabeViewModel.OnMengeChanged -= MengenEingabeViewModel_OnMengeChanged;
            DefinitionViewModel.OnItemMengeChanged -= DefinitionViewModel_OnItemMengeChanged;
            DefinitionViewModel.ServiceRequest.OnSucceeded -= DefinitionServiceRequest_OnSucceeded;
            DefinitionViewModel.ServiceRequest.OnThrewException -= DefinitionServiceRequest_OnThrewException;
        }

        protected override void HandleBluetoothInputInMainThread(String input)
        {
            MengenEingabeViewModel.HandleBluetoothInput(input);
        }
        
        /// <summary>
        /// Any change to a definition item's value recalculates the factor, and through it the
        /// total, if the command can currently execute.
        /// </summary>
        private void DefinitionViewModel_OnItemMengeChanged()
        {
            CalculateCommand.ExecuteIfCan();
        }

        private void MengenEingabeViewModel_OnMengeChanged(Decimal menge)
        {
            UpdateGesamtmenge();
        }

        /// <summary>
        /// Example: a quantity of 4 with a factor of 2.5 gives 10, which is then formatted by the
        /// Menge formatter for display.
        /// </summary>
        private void UpdateGesamtmenge()
        {
            _gesamtmengeValue = MengenEingabeViewModel.Menge * _bestandsfaktorValue;
            Gesamtmenge = _mengeFormatter.FormatMenge(_gesamtmengeValue);
        }

        private void DefinitionServiceRequest_OnSucceeded()
        {
            ConfirmationCommand.OnCanExecuteChanged();

            // The null-conditional chain leaves the title null when no definition result is
            // present.
            DefinitionViewModel.Title = DefinitionViewModel?.DefinitionServiceRequest?.Result?.DisplayName;

            // Calculated once the definition arrives so that factor and total reflect the loaded
            // definition instead of the initial factor of one.
            CalculateTeilmengenValues();
        }

        private void DefinitionServiceRequest_OnThrewException(Exception exception)
        {
            ConfirmationCommand.OnCanExecuteChanged();

            ExceptionHandler.HandleException(exception);
        }
        
        /// <summary>
        /// Uses the current quantity and the last computed factor. The dimensions are built from
        /// the same definition and the same kind of generated subset values the formula used.
        /// </summary>
        private void Confirmation()
        {
            var definition = DefinitionViewModel.DefinitionServiceRequest.Result;
            var subsetValues = DefinitionViewModel.GenerateSubsetValues();

            var dimension = TeilmengenUtils.GenerateDimensionen(definition, subsetValues);
            var subsetInputResult = new Model.WarenBuchung.SubsetInputResult(MengenEingabeViewModel.Menge, _bestandsfaktorValue, dimension, subsetValues);

            _artikelEingabe.SubsetInputFinished(subsetInputResult);
        }

        private void InitializeValues()
        {
            MengenEingabeViewModel.Reset();
            // The reset clears earlier input before the caller's Stueckzahl becomes the starting
            // quantity.
            MengenEingabeViewModel.Menge = _artikelEingabe.Stueckzahl;

            // ArtikelId is set before Refresh so the definition request loads for this article.
            DefinitionViewModel.DefinitionServiceRequest.ArtikelId = _artikelEingabe.ArtikelId;
            DefinitionViewModel.Refresh();
        }

        private void CalculateTeilmengenValues()
        {
            var definition = DefinitionViewModel.DefinitionServiceRequest.Result;
            var subsetValues = DefinitionViewModel.GenerateSubsetValues();

            // If Calculate throws, the handler reports the exception and the factor becomes zero,
            // so the total shown also becomes zero.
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
            // The factor is shown with the default decimal string format, not through the Menge
            // formatter.
            Bestandsfaktor = $"{_bestandsfaktorValue}";

            UpdateGesamtmenge();
        }

        /// <summary>
        /// Confirming is possible only once the definition view model holds a non-empty result.
        /// </summary>
        private Boolean CanConfirm()
        {
            return DefinitionViewModel.IsResultEmpty == false;
        }
    }
}
