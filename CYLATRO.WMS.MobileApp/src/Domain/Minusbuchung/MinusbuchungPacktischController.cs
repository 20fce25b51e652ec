/*
 * Runs a Minusbuchung for the Packtisch, where the user picks no LagerPlatz. Start fixes
 * LagerPlatz to a WarenLagerPlatz with Key 0. It then opens the Packtisch article selection page
 * as navigation root, and that page shares the Minusbuchung model. The service request's events
 * show or dismiss the progress dialog and forward exceptions. On success they broadcast the
 * result, clear the booking and reload the same page, so the next article can be booked without
 * leaving it.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Minusbuchung.Packtisch;
using System;

namespace CYLATRO.WMS.MobileApp.Domain.Minusbuchung
{
    public class MinusbuchungPacktischController : BuchungProcessController
    {
        #region Constructor
        public MinusbuchungPacktischController(IProcessControllerParams parameters) : base(parameters)
        { }
        #endregion
        #region Model
        public Minusbuchung CurrentMinusbuchung { get; private set; }
        #endregion
        #region Start
        public override void Start()
        {
            base.Start();

            // This controller does not subscribe to OnLagerPlatzSelected, so setting the place
            // here leads to no navigation; it has to happen before an article is assigned, since
            // that starts the booking.
            CurrentMinusbuchung.LagerPlatz = new Model.WarenLagerPlatz.WarenLagerPlatz { Key = 0 };
            NavigateToSelectArtikel();
        }
        #endregion
        #region Model
        protected override void CreateDomainModel()
        {
            CurrentMinusbuchung = DomainModelFactory.CreateDomainModel<Minusbuchung>();
        }
        protected override void DestroyDomainModel()
        {
            CurrentMinusbuchung?.Dispose();
            CurrentMinusbuchung = null;
        }
        #endregion
        #region Events
        protected override void RegisterEvents()
        {
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnSucceeded += MinusbuchungServiceRequest_OnSucceeded;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnThrewException += MinusbuchungServiceRequest_OnThrewException;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnIsRefreshingChanged += MinusbuchungServiceRequest_OnIsRefreshingChanged;
        }
        protected override void UnRegisterEvents()
        {
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnSucceeded -= MinusbuchungServiceRequest_OnSucceeded;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnThrewException -= MinusbuchungServiceRequest_OnThrewException;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnIsRefreshingChanged -= MinusbuchungServiceRequest_OnIsRefreshingChanged;
        }
        #endregion
        #region Navigation

        /// <summary>
        /// Kept so the success handler can reset and reload the page that is already shown.
        /// </summary>
        private SelectArtikelViewModel _selectArtikelViewModel;

        private void NavigateToSelectArtikel()
        {
            _selectArtikelViewModel = ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentMinusbuchung);
            NavigateTo("Minusbuchung.SelectArtikelPacktisch", _selectArtikelViewModel, true);
        }
        #endregion
        private const string ProgressDialogId = "MinusbuchungController";
        private void MinusbuchungServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
                ProgressService.Show(ProgressDialogId, null, null, null);
            else
                ProgressService.Dismiss(ProgressDialogId);
        }

        private void MinusbuchungServiceRequest_OnThrewException(Exception obj)
        {
            ExceptionHandler.HandleException(obj);
        }

        private void MinusbuchungServiceRequest_OnSucceeded()
        {
            // Unlike the other Minusbuchung controller, a null Result is passed on to
            // BroadcastBuchungSuccess rather than ending the handler early.
            BroadcastBuchungSuccess(CurrentMinusbuchung?.MinusbuchungServiceRequest?.Result, CurrentMinusbuchung?.MinusbuchungServiceRequest?.WarenBuchung?.ArtikelInfo?.Stueckzahl ?? 0, "Minusbuchung_Success", "Minusbuchung_Success_Speech");
            ResetCurrentMinusbuchung();

            _selectArtikelViewModel.Reset();
            // Calling OnDisappearing then OnAppearing runs the page lifecycle hooks again without
            // navigating away.
            _selectArtikelViewModel.OnDisappearing();
            _selectArtikelViewModel.OnAppearing();

        }

        /// <summary>
        /// LagerPlatz is kept, unlike in ResetAfterBuchung, so the Key 0 place set in Start stays
        /// in effect for the next article.
        /// </summary>
        private void ResetCurrentMinusbuchung()
        {
            CurrentMinusbuchung.CurrentWarenBuchung = null;
            CurrentMinusbuchung.MinusbuchungServiceRequest.Reset();
            CurrentMinusbuchung.Comment = null;
        }
    }
}
