/*
 * Runs a Plusbuchung from a single article page. Start opens that page. Choosing an article sets a
 * storage place with key 0 at once, and a selected place triggers PerformPlusbuchung. The service
 * request's events show or hide a progress dialog. On success they broadcast the result, reset
 * model and page and return to the article page, whose id is kept for that purpose. The domain
 * model and its event wiring are created and torn down through the base class overrides.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Resources.Strings;
using CYLATRO.WMS.MobileApp.ViewModel.Plusbuchung.Packtisch;

namespace CYLATRO.WMS.MobileApp.Domain.Plusbuchung.Packtisch
{
    public class PlusbuchungController : BuchungProcessController
    {
        /// <summary>
        /// Show and Dismiss use the same id, so each refresh cycle closes the dialog it opened.
        /// </summary>
        private const string ProgressDialogId = "PlusbuchungController";
        #region members

        private SelectArtikelViewModel _selectArtikelViewModel;
        /// <summary>
        /// Page id returned by NavigateTo; GoBackTo uses it after each booking so the next article
        /// can be booked.
        /// </summary>
        private Guid _selectArtikelPageId;
        #endregion
        #region constructor

        public PlusbuchungController(IProcessControllerParams parameters) : base(parameters)
        {
        }

        #endregion

        public Plusbuchung CurrentPlusbuchung { get; private set; }

        #region public override methods

        public override void Start()
        {
            base.Start();
            NavigateToSelectArtikel();
        }

        public override void Terminate()
        {
            base.Terminate();
            _selectArtikelViewModel = null;
            // Guid.Empty marks that no article page is known any more.
            _selectArtikelPageId = Guid.Empty;
        }
        #endregion

        #region protected override methods

        protected override void CreateDomainModel()
        {
            CurrentPlusbuchung = DomainModelFactory.CreateDomainModel<Plusbuchung>();
        }

        protected override void DestroyDomainModel()
        {
            // Dispose runs before the reference is cleared; with no model, nothing happens.
            CurrentPlusbuchung?.Dispose();
            CurrentPlusbuchung = null;
        }

        protected override void RegisterEvents()
        {
            // Each handler added here is removed in UnRegisterEvents; a handler added twice would
            // run twice per event.
            CurrentPlusbuchung.OnArtikelSelected += CurrentPlusbuchung_OnArtikelSelected;
            CurrentPlusbuchung.OnLagerplatzSelected += CurrentPlusbuchung_OnLagerplatzSelected;

            CurrentPlusbuchung.PlusbuchungServiceRequest.OnSucceeded += PlusbuchungServiceRequest_OnSucceeded;
            CurrentPlusbuchung.PlusbuchungServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            CurrentPlusbuchung.PlusbuchungServiceRequest.OnIsRefreshingChanged += PlusbuchungServiceRequest_OnIsRefreshingChanged;
        }

        protected override void UnRegisterEvents()
        {
            CurrentPlusbuchung.OnArtikelSelected -= CurrentPlusbuchung_OnArtikelSelected;
            CurrentPlusbuchung.OnLagerplatzSelected -= CurrentPlusbuchung_OnLagerplatzSelected;

            CurrentPlusbuchung.PlusbuchungServiceRequest.OnSucceeded -= PlusbuchungServiceRequest_OnSucceeded;
            CurrentPlusbuchung.PlusbuchungServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            CurrentPlusbuchung.PlusbuchungServiceRequest.OnIsRefreshingChanged -= PlusbuchungServiceRequest_OnIsRefreshingChanged;
        }

        #endregion

        #region private methods

        #region event handlers

        private void CurrentPlusbuchung_OnArtikelSelected()
        {
            // No storage place page is shown in this flow: once the article is chosen, a place
            // with Key 0 is assigned directly.
            CurrentPlusbuchung.LagerPlatz = new WarenLagerPlatz
            {
                Key = 0
            };
        }

        #endregion
        private void NavigateToSelectArtikel()
        {
            _selectArtikelViewModel = ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentPlusbuchung);
            _selectArtikelViewModel.Reset();

            _selectArtikelPageId = NavigateTo("Plusbuchung.SelectArtikelPacktisch", _selectArtikelViewModel, true);
        }

        private void CurrentPlusbuchung_OnLagerplatzSelected()
        {
            CurrentPlusbuchung.PerformPlusbuchung();

        }

        /// <summary>
        /// The dialog follows the request: shown when refreshing starts, dismissed when it ends.
        /// </summary>
        private void PlusbuchungServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(ProgressDialogId);
                return;
            }
            ProgressService.Dismiss(ProgressDialogId);
        }

        private void PlusbuchungServiceRequest_OnSucceeded()
        {
            var plusbuchung = CurrentPlusbuchung;
            var result = plusbuchung?.PlusbuchungServiceRequest?.Result;
            // Without a result there is nothing to report, so model, page and navigation stay
            // unchanged.
            if (result == null)
            {
                return;
            }

            // The quantity falls back to 0 when any part of the booking's article info is missing.
            BroadcastBuchungSuccess(result, plusbuchung.PlusbuchungServiceRequest?.WarenBuchung?.ArtikelInfo?.Stueckzahl ?? 0, nameof(Strings.Plusbuchung_Success), nameof(Strings.Plusbuchung_Success_Speech));

            // Both resets run before going back, so the article page opens empty for the next
            // booking.
            plusbuchung.ResetAfterBuchung();
            _selectArtikelViewModel.Reset();

            // Returns to the stored article page instead of starting a new process.
            NavigationService.GoBackTo(_selectArtikelPageId);
        }


        #endregion
    }
}
