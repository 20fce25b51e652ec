/*
 * Runs a Plusbuchung over two pages. Start opens the article page, and choosing an article opens a
 * storage place page. StartWithArtikel skips the article page and opens a place page for a given
 * article. A selected place triggers PerformPlusbuchung. The service request's events drive a
 * progress dialog, error handling and, on success, a broadcast, a reset and the way back.
 * GetArtikelInfo and PostAnyway serve the base class, which can send the booking again with
 * warnings ignored.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Resources.Strings;
using CYLATRO.WMS.MobileApp.ViewModel.Plusbuchung;

namespace CYLATRO.WMS.MobileApp.Domain.Plusbuchung
{
    public class PlusbuchungController : InboundPostProcessController
    {
        private const string ProgressDialogId = "PlusbuchungController";
        #region members

        private SelectArtikelViewModel _selectArtikelViewModel;
        /// <summary>
        /// Only NavigateToSelectArtikel sets it, so it stays Guid.Empty when the flow began with
        /// StartWithArtikel.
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

        #endregion

        #region public methods

        public void StartWithArtikel(Model.Artikel.Artikel artikel)
        {
            // Calls base.Start, not Start, so the article page is never opened and
            // _selectArtikelViewModel stays null.
            base.Start();
            var viewModel = ViewModelFactory.CreateViewModel<SelectLagerPlatzFromArtikelViewModel>(CurrentPlusbuchung);
            // The article is set before navigating, so the place page opens with it already known.
            viewModel.SetArtikel(artikel);
            NavigateTo("Plusbuchung.SelectLagerPlatzForArtikel", viewModel);
        }

        #endregion

        #region protected override methods

        protected override void CreateDomainModel()
        {
            CurrentPlusbuchung = DomainModelFactory.CreateDomainModel<Plusbuchung>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentPlusbuchung?.Dispose();
            CurrentPlusbuchung = null;
        }

        protected override void RegisterEvents()
        {
            CurrentPlusbuchung.OnArtikelSelected += CurrentPlusbuchung_OnArtikelSelected;
            CurrentPlusbuchung.OnLagerplatzSelected += CurrentPlusbuchung_OnLagerplatzSelected;

            CurrentPlusbuchung.PlusbuchungServiceRequest.OnSucceeded += PlusbuchungServiceRequest_OnSucceeded;
            // Failures of the booking request go to the inherited HandleException.
            CurrentPlusbuchung.PlusbuchungServiceRequest.OnThrewException += HandleException;
            CurrentPlusbuchung.PlusbuchungServiceRequest.OnIsRefreshingChanged += PlusbuchungServiceRequest_OnIsRefreshingChanged;
        }


        protected override void UnRegisterEvents()
        {
            CurrentPlusbuchung.OnArtikelSelected -= CurrentPlusbuchung_OnArtikelSelected;
            CurrentPlusbuchung.OnLagerplatzSelected -= CurrentPlusbuchung_OnLagerplatzSelected;

            CurrentPlusbuchung.PlusbuchungServiceRequest.OnSucceeded -= PlusbuchungServiceRequest_OnSucceeded;
            CurrentPlusbuchung.PlusbuchungServiceRequest.OnThrewException -= HandleException;
            CurrentPlusbuchung.PlusbuchungServiceRequest.OnIsRefreshingChanged -= PlusbuchungServiceRequest_OnIsRefreshingChanged;
        }


        /// <summary>
        /// index is ignored: this booking carries a single article info, returned for every index.
        /// </summary>
        protected override WarenBuchungArtikelInfoWithArtikelKey GetArtikelInfo(int index = 0)
        {
            return CurrentPlusbuchung.PlusbuchungServiceRequest.WarenBuchung.ArtikelInfo;
        }

        protected override void PostAnyway()
        {
            // The flag must be set before Refresh, which sends the same booking again with
            // warnings ignored.
            CurrentPlusbuchung.PlusbuchungServiceRequest.IgnoreWarnings = true;
            CurrentPlusbuchung.PlusbuchungServiceRequest.Refresh();
        }
        #endregion

        #region private methods

        #region event handlers

        private void CurrentPlusbuchung_OnArtikelSelected()
        {
            // Each article choice opens a new place view model bound to the same domain model.
            NavigateToSelectLagerPlatz();
        }

        private void CurrentPlusbuchung_OnLagerplatzSelected()
        {
            CurrentPlusbuchung.PerformPlusbuchung();

        }


        #endregion

        private void NavigateToSelectArtikel()
        {
            _selectArtikelViewModel = ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentPlusbuchung);
            _selectArtikelViewModel.Reset();

            _selectArtikelPageId = NavigateTo("Plusbuchung.SelectArtikel", _selectArtikelViewModel, true);
        }

        private void NavigateToSelectLagerPlatz()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(CurrentPlusbuchung);
            NavigateTo("Plusbuchung.SelectLagerPlatz", viewModel);
        }

        /// <summary>
        /// Show and Dismiss share ProgressDialogId, so the dialog shown when refreshing starts is
        /// the one dismissed when it ends.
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
            if (result == null)
            {
                // Without a result, no broadcast, reset or navigation takes place.
                return;
            }

            // The quantity falls back to 0 when any part of the booking's article info is missing.
            BroadcastBuchungSuccess(result, plusbuchung.PlusbuchungServiceRequest?.WarenBuchung?.ArtikelInfo?.Stueckzahl ?? 0, nameof(Strings.Plusbuchung_Success), nameof(Strings.Plusbuchung_Success_Speech));

            plusbuchung.ResetAfterBuchung();
            // The null check is needed because the article page view model is never created after
            // StartWithArtikel.
            _selectArtikelViewModel?.Reset();

            // When GoBackTo returns false, as can happen after StartWithArtikel with no article
            // page, the whole process is closed instead.
            if (!NavigationService.GoBackTo(_selectArtikelPageId))
            {
                NavigationService.CloseCurrentProcess();
            }

        }


        #endregion

    }
}
