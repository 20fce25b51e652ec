/*
 * Runs the Minusbuchung flow on top of one Minusbuchung model. Start opens the LagerPlatz
 * selection page as navigation root. When the model raises OnLagerPlatzSelected, the article
 * selection page follows, and it shares the same model instance. StartWithArtikel instead opens a
 * page that picks a place for an article already given. The service request's events drive a
 * progress dialog and exception handling. On success they also trigger a broadcast, a reset and a
 * return to the place page, optionally followed by PermanentInventurController.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Minusbuchung;
using System;

namespace CYLATRO.WMS.MobileApp.Domain.Minusbuchung
{
    public class MinusbuchungController : BuchungProcessController
    {
        #region Constructor
        public MinusbuchungController(IProcessControllerParams parameters) : base(parameters)
        { }
        #endregion

        #region Model
        public Minusbuchung CurrentMinusbuchung { get; private set; }
        #endregion

        #region Start
        public override void Start()
        {
            base.Start();

            NavigateToSelectLagerPlatz();
        }

        public void StartWithArtikel(Model.Artikel.Artikel artikel)
        {
            base.Start();

            // This path never assigns _selectLagerPageId or _selectLagerPlatzViewModel, so the
            // success handler's GoBackTo and Reset work with whatever those fields already hold.
            var viewModel = ViewModelFactory.CreateViewModel<SelectLagerPlatzFromArtikelViewModel>(CurrentMinusbuchung);
            viewModel.SetArtikel(artikel);
            NavigateTo("Minusbuchung.SelectLagerPlatzForArtikel", viewModel, root: false);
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
        /// <summary>
        /// Both methods dereference CurrentMinusbuchung, so they need CreateDomainModel to have
        /// run; each removal mirrors one subscription.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentMinusbuchung.OnLagerPlatzSelected += CurrentMinusbuchung_OnLagerPlatzSelected;

            CurrentMinusbuchung.MinusbuchungServiceRequest.OnSucceeded += MinusbuchungServiceRequest_OnSucceeded;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnThrewException += MinusbuchungServiceRequest_OnThrewException;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnIsRefreshingChanged += MinusbuchungServiceRequest_OnIsRefreshingChanged;
        }
        protected override void UnRegisterEvents()
        {
            CurrentMinusbuchung.OnLagerPlatzSelected -= CurrentMinusbuchung_OnLagerPlatzSelected;

            CurrentMinusbuchung.MinusbuchungServiceRequest.OnSucceeded -= MinusbuchungServiceRequest_OnSucceeded;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnThrewException -= MinusbuchungServiceRequest_OnThrewException;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnIsRefreshingChanged -= MinusbuchungServiceRequest_OnIsRefreshingChanged;
        }
        private void CurrentMinusbuchung_OnLagerPlatzSelected()
        {
            NavigateToSelectArtikel();
        }
        #endregion


        #region Navigation
        private void NavigateToSelectArtikel()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentMinusbuchung);
            NavigateTo("Minusbuchung.SelectArtikel", viewModel, root: false);
        }
        #endregion

        private Guid _selectLagerPageId;
        private SelectLagerPlatzViewModel _selectLagerPlatzViewModel;

        private void NavigateToSelectLagerPlatz()
        {
            _selectLagerPlatzViewModel = ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(CurrentMinusbuchung);
            // The id returned by NavigateTo is kept so the success handler can return to this page
            // after each booking.
            _selectLagerPlatzViewModel.Reset();
            _selectLagerPageId = NavigateTo("Minusbuchung.SelectLagerPlatz", _selectLagerPlatzViewModel, root: true);
        }

        /// <summary>
        /// The Packtisch controller uses this same dialog id string.
        /// </summary>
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
            var minusbuchungServiceRequest = CurrentMinusbuchung?.MinusbuchungServiceRequest;
            // Result and Stueckzahl are read before ResetAfterBuchung resets the request; with no
            // result, nothing is broadcast, reset or navigated.
            var buchungsResult = minusbuchungServiceRequest?.Result;

            if (buchungsResult == null)
                return;

            // A missing WarenBuchung, ArtikelInfo or Stueckzahl is passed as 0.
            BroadcastBuchungSuccess(buchungsResult, minusbuchungServiceRequest.WarenBuchung?.ArtikelInfo?.Stueckzahl ?? 0, "Minusbuchung_Success", "Minusbuchung_Success_Speech");
            CurrentMinusbuchung.ResetAfterBuchung();
            _selectLagerPlatzViewModel?.Reset();

            // If GoBackTo reports false, the whole process is closed instead of staying on the
            // current page.
            if (!NavigationService.GoBackTo(_selectLagerPageId))
                NavigationService.CloseCurrentProcess();

            // Runs after the navigation above and uses the WarenLagerPlatzKey from the booking
            // result.
            if(buchungsResult?.PermanentInventurPossible == true)
                PermanentInventurController.Start(buchungsResult.WarenLagerPlatzKey, false);
        }
    }
}
