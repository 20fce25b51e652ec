using System;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.ViewModel.Inventur.Packtisch;

namespace CYLATRO.WMS.MobileApp.Domain.Inventur
{
    /// <summary>
    /// Packing-station variant of the stock count: it skips location search, takes the first
    /// location from the start request and keeps a single count-item page on the navigation stack.
    /// </summary>
    public class InventurPacktischController : InventurController
    {
        public InventurPacktischController(IProcessControllerParams parameters) : base(parameters)
        {
        }

        private Guid _countArtikelPageId;

        /// <summary>
        /// Takes no navigation step itself; setting new count data is what moves the flow on. If
        /// the start request returned no location, nothing is set and the flow stays where it is.
        /// </summary>
        protected override void NavigateToSelectLagerPlatz()
        {
            // Display count platz as soon as there is a platz set
            var platz = CurrentInventur.StartInventurServiceRequest.Result;
            if (platz != null)
            { // Here, we are not using search feature, but we set the first platz
                CurrentInventur.SetNewInventurDaten(new LagerPlatzInventurDaten
                {
                    WarenLagerPlatzKey = platz.WarenLagerPlatzKey,
                    WarenLagerPlatzName = platz.WarenLagerPlatzName,
                    GezaehlteArtikelAufPlatz = platz.GezaehlteArtikelAufPlatz
                });
            }
        }

        protected override void NavigateToCountArtikel()
        {
            // There is no way from Packtisch count artikel page to Platz page
            // that's why we mark all prior changes saved in local DB
            CurrentInventur.AllChangesSaved = true;

            // It is good to keep only one instance of count artikel page
            if (NavigationService.GoBackTo(_countArtikelPageId))
                return;
            // Remember the page id so later calls return to this page instead of stacking another
            // one.
            _countArtikelPageId = NavigateTo(
                "Inventur.CountArtikel",
                ViewModelFactory.CreateViewModel<CountArtikelViewModel>(CurrentInventur),
                false);
        }

        /// <summary>
        /// The finished prompt is shown before the save result is applied, so the user answers it
        /// while the location's remaining items are loaded behind it.
        /// </summary>
        protected override void CurrentInventur_OnCountArtikelDone(bool lastPlatzGezaehlt)
        {
            DisplayGezahltInventurAlert();

            var result = CurrentInventur.SaveArtikelServiceRequest.Result;
            if (result != null)
            { // after saving displayed Artikel, update platz with the rest of the Artikel to display
                // The false argument is passed on to SetNewInventurDaten on every refresh after a
                // save, unlike the first load.
                CurrentInventur.SetNewInventurDaten(new LagerPlatzInventurDaten
                {
                    WarenLagerPlatzKey = result.WarenLagerPlatzKey,
                    WarenLagerPlatzName = result.WarenLagerPlatzName,
                    GezaehlteArtikelAufPlatz = result.GezaehlteArtikelAufPlatz
                }, false);
            }
        }

        private void DisplayGezahltInventurAlert()
        {
            var title = LocalizationProvider.Localize("Inventur_GezaehltAlertPacktisch_Title");
            var message = LocalizationProvider.Localize("Inventur_GezaehltAlert_Message");
            var accept = LocalizationProvider.Localize("Inventur_GezaehltAlert_Accept");
            var cancel = LocalizationProvider.Localize("Inventur_GezaehltAlert_Cancel");

            // Only the accept button marks the count as finished; cancel keeps counting on the
            // same page.
            AlertService.DisplayAlert(title, message, accept, CurrentInventur.SetInventurGezaehlt, cancel);
        }
    }
}
