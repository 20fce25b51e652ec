/*
 * Drives the Retoure screens as a chain of navigations triggered by RetoureDomain events.
 * Selecting an Auftrag leads to article selection. Selecting an article leads to whichever of
 * return reason or condition is still missing. A chosen condition leads to the storage-location
 * step, and setting a location makes the domain post the booking. The controller also listens to
 * the three Retoure service requests: it shows a shared progress dialog while any of them runs,
 * broadcasts localized result messages, and after a successful booking resets the domain and
 * returns to the article page. The base class calls CreateDomainModel, RegisterEvents,
 * UnRegisterEvents and DestroyDomainModel.
 */
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Retoure;
using CYLATRO.WMS.MobileApp.ViewModel.Retoure;
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;

using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Domain.Retoure
{
    public class RetoureController : InboundPostProcessController
    {
        /// <summary>
        /// One dialog id is shared by all three requests, so whichever request stops refreshing
        /// dismisses the same dialog.
        /// </summary>
        private const string ProgressDialogId = nameof(RetoureController);

        /// <summary>
        /// Set only by NavigateToSelectArtikel. The success handler calls Reset on it directly, so
        /// a booking must not succeed before the article page has been opened.
        /// </summary>
        private SelectArtikelViewModel _selectArtikelViewModel = null;
        /// <summary>
        /// Page handle returned by NavigateTo for the article page. After each successful booking,
        /// navigation goes back to it, dropping the reason, condition and location pages.
        /// </summary>
        private Guid _selectArtikelPage = Guid.Empty;

        public RetoureDomain CurrentRetoureDomain { get; private set; } = null;

        public RetoureController(IProcessControllerParams parameters)
                : base(parameters)
        {
        }

        public override void Start()
        {
            base.Start();

            NavigateToSelectAuftrag();
        }

        protected override void CreateDomainModel()
        {
            CurrentRetoureDomain = DomainModelFactory.CreateDomainModel<RetoureDomain>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentRetoureDomain?.Dispose();
            CurrentRetoureDomain = null;
        }

        /// <summary>
        /// Assumes CurrentRetoureDomain already exists. The main booking request sends exceptions
        /// to the inherited HandleException, while the delete and reset requests send them straight
        /// to ExceptionHandler.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentRetoureDomain.OnAuftragSelected += NavigateToSelectArtikel;
            CurrentRetoureDomain.OnArtikelSelected += CurrentRetoureDomain_OnArtikelSelected;
            CurrentRetoureDomain.OnReturnReasonSelected += CurrentRetoureDomain_OnReturnReasonSelected;
            CurrentRetoureDomain.OnZustandSelected += CurrentRetoureDomain_OnZustandSelected;

            CurrentRetoureDomain.RetoureServiceRequest.OnIsRefreshingChanged += RetoureServiceRequest_OnIsRefreshingChanged;
            CurrentRetoureDomain.RetoureServiceRequest.OnSucceeded += RetoureServiceRequest_OnSucceeded;
            CurrentRetoureDomain.RetoureServiceRequest.OnThrewException += HandleException;

            CurrentRetoureDomain.DeleteRetoureServiceRequest.OnIsRefreshingChanged += RetoureServiceRequest_OnIsRefreshingChanged;
            CurrentRetoureDomain.DeleteRetoureServiceRequest.OnSucceeded += DeleteRetoureServiceRequest_OnSucceeded;
            CurrentRetoureDomain.DeleteRetoureServiceRequest.OnThrewException += RetoureServiceRequest_OnThrewException;

            CurrentRetoureDomain.ResetRetoureServiceRequest.OnIsRefreshingChanged += RetoureServiceRequest_OnIsRefreshingChanged;
            CurrentRetoureDomain.ResetRetoureServiceRequest.OnSucceeded += ResetRetoureServiceRequest_OnSucceeded;
            CurrentRetoureDomain.ResetRetoureServiceRequest.OnThrewException += RetoureServiceRequest_OnThrewException;
        }



        protected override void UnRegisterEvents()
        {
            // Guards against being called when no domain was created or after DestroyDomainModel
            // cleared it.
            if (CurrentRetoureDomain == null)
                return;

            CurrentRetoureDomain.OnAuftragSelected -= NavigateToSelectArtikel;
            CurrentRetoureDomain.OnArtikelSelected -= CurrentRetoureDomain_OnArtikelSelected;
            CurrentRetoureDomain.OnReturnReasonSelected -= CurrentRetoureDomain_OnReturnReasonSelected;
            CurrentRetoureDomain.OnZustandSelected -= CurrentRetoureDomain_OnZustandSelected;

            CurrentRetoureDomain.RetoureServiceRequest.OnIsRefreshingChanged -= RetoureServiceRequest_OnIsRefreshingChanged;
            CurrentRetoureDomain.RetoureServiceRequest.OnSucceeded -= RetoureServiceRequest_OnSucceeded;
            CurrentRetoureDomain.RetoureServiceRequest.OnThrewException -= HandleException;

            CurrentRetoureDomain.DeleteRetoureServiceRequest.OnIsRefreshingChanged -= RetoureServiceRequest_OnIsRefreshingChanged;
            CurrentRetoureDomain.DeleteRetoureServiceRequest.OnSucceeded -= DeleteRetoureServiceRequest_OnSucceeded;
            CurrentRetoureDomain.DeleteRetoureServiceRequest.OnThrewException -= RetoureServiceRequest_OnThrewException;

            CurrentRetoureDomain.ResetRetoureServiceRequest.OnIsRefreshingChanged -= RetoureServiceRequest_OnIsRefreshingChanged;
            CurrentRetoureDomain.ResetRetoureServiceRequest.OnSucceeded -= ResetRetoureServiceRequest_OnSucceeded;
            CurrentRetoureDomain.ResetRetoureServiceRequest.OnThrewException -= RetoureServiceRequest_OnThrewException;
        }



        /// <summary>
        /// Returns the article info of the single booking currently on the retoure request.
        /// </summary>
        protected override WarenBuchungArtikelInfoWithArtikelKey GetArtikelInfo(int index = 0) => CurrentRetoureDomain.RetoureServiceRequest.WarenBuchung.ArtikelInfo;

        protected override void PostAnyway()
        {
            // Resends the same booking with warnings ignored. PerformRetoure sets IgnoreWarnings
            // back to false for the next new booking.
            CurrentRetoureDomain.RetoureServiceRequest.IgnoreWarnings = true;
            CurrentRetoureDomain.RetoureServiceRequest.Refresh();
        }


        private void RetoureServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(ProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(ProgressDialogId);
            }
        }



        private void RetoureServiceRequest_OnThrewException(Exception obj)
        {
            ExceptionHandler.HandleException(obj);
        }

        private void RetoureServiceRequest_OnSucceeded()
        {
            // Broadcasting runs first so it reads the request's Result and booking quantity before
            // ResetAfterBuchung calls Reset on the request.
            BroadcastRetoureSuccess();
            // Passes the returned Retoure to the domain, so later bookings in the same Auftrag
            // carry its key as RetoureId instead of 0.
            CurrentRetoureDomain.ResetAfterBuchung(CurrentRetoureDomain?.RetoureServiceRequest?.Result?.Retoure);
            _selectArtikelViewModel.Reset();
            NavigationService.GoBackTo(_selectArtikelPage);
        }

        private void BroadcastRetoureSuccess()
        {
            RetoureWarenBuchungSuccessfull result = CurrentRetoureDomain?.RetoureServiceRequest?.Result;
            if (result == null)
                return;

            // A positive location key gets the standard booking success message with the booked
            // quantity, which falls back to 0 if any link in the chain is null. A key of 0 or less
            // gets the message for a return without stock booking.
            if (result.WarenLagerPlatzKey > 0)
                BroadcastBuchungSuccess(result, CurrentRetoureDomain?.RetoureServiceRequest?.WarenBuchung?.ArtikelInfo?.Stueckzahl ?? 0m, "Retoure_Success", "Retoure_Success_Speech");
            else
            {
                string message = LocalizationProvider.Localize("Retoure_WithoutBuchung_Success");
                string speech = LocalizationProvider.Localize("Retoure_WithoutBuchung_Success_Speech");
                TextBroadcastService.Broadcast(TextBroadcastType.Success, message, speech);
            }
        }

        private void DeleteRetoureServiceRequest_OnSucceeded()
        {
            // AusgebuchteMenge decides the message in RetourePositionChanged: negative means
            // failure, positive means success with an outbound quantity, and zero means plain
            // success.
            DeleteRetoureResult result = CurrentRetoureDomain.DeleteRetoureServiceRequest.Result;
            RetourePositionChanged(result.AusgebuchteMenge, "Retoure_Delete_failed", "Retoure_Delete_SuccessWithOutbound", "Retoure_Delete_Success");

            // The current Retoure is dropped if it is the one deleted. It is also dropped whenever
            // the server does not support the DeleteRetoureResult feature, because then
            // DeletedRetoureKey cannot be relied on to identify it.
            if (CurrentRetoureDomain.Retoure.Key == result.DeletedRetoureKey || !AuthorizationDomain.UserState.CanServerSupportFeature(FeatureFlags.DeleteRetoureResult))
                CurrentRetoureDomain.Retoure = null;

            // A positive deleted key removes that Retoure from the Auftrag's children and restarts
            // at Auftrag selection.
            if (result.DeletedRetoureKey > 0)
            {
                CurrentRetoureDomain.Auftrag.Children.RemoveAll(r => r.Key == result.DeletedRetoureKey);
                NavigateToSelectAuftrag();
            }
        }

        private void ResetRetoureServiceRequest_OnSucceeded()
        {
            // A null request or result counts as 0 and yields the plain success message.
            var result = CurrentRetoureDomain?.ResetRetoureServiceRequest?.Result ?? 0;
            RetourePositionChanged(result, "Retoure_Reset_failed", "Retoure_Reset_SuccessWithOutbound", "Retoure_Reset_Success");
        }

        /// <summary>
        /// Picks one of three resource keys from the sign of result. For example, -1 broadcasts the
        /// failed error, 2.5 broadcasts the outbound success with the formatted 2.5, and 0
        /// broadcasts plain success. In all three cases the article list is refreshed afterwards if
        /// the article page exists.
        /// </summary>
        private void RetourePositionChanged(decimal result, string failedResourceKey, string successWithOutboundResourceKey, string successResourceKey)
        {
            if (result < 0)
            {
                string message = LocalizationProvider.Localize(failedResourceKey);
                TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
            }
            else if (result > 0)
            {
                string ausgebuchteMenge = MengeFormatter.FormatMenge(result);
                string message = LocalizationProvider.Localize(successWithOutboundResourceKey, ausgebuchteMenge);
                TextBroadcastService.Broadcast(TextBroadcastType.Success, message);
            }
            else
            {
                string message = LocalizationProvider.Localize(successResourceKey);
                TextBroadcastService.Broadcast(TextBroadcastType.Success, message);
            }
            _selectArtikelViewModel?.ArtikelListViewModel.Refresh();
        }

        private void CurrentRetoureDomain_OnArtikelSelected()
        {
            // A return reason already set, for example by SetArtikelAttribute, skips the reason
            // page. If both reason and condition are set, no page is opened.
            if (CurrentRetoureDomain.ReturnReason == null)
            {
                NavigateToSelectRückgabegrund();
            }
            else if (CurrentRetoureDomain.ArtikelZustand == null)
            {
                NavigateToSelectArtikelzustand();
            }
        }

        private void CurrentRetoureDomain_OnReturnReasonSelected()
        {
            // Reaching this handler with no article selected opens nothing.
            if (CurrentRetoureDomain.Artikel != null)
            {
                NavigateToSelectArtikelzustand();
            }
        }

        private void CurrentRetoureDomain_OnZustandSelected()
        {
            if (CurrentRetoureDomain.Artikel != null)
            {
                NavigateToSelectLagerPlatz();
            }
        }

        private void NavigateToSelectAuftrag()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectAuftragViewModel>(CurrentRetoureDomain);

            NavigateTo("Retoure.SelectAuftrag", viewModel, true);
        }

        private void NavigateToSelectArtikel()
        {
            _selectArtikelViewModel = ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentRetoureDomain);

            _selectArtikelPage = NavigateTo("Retoure.SelectArtikel", _selectArtikelViewModel);
        }

        private void NavigateToSelectRückgabegrund()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectReturnReasonViewModel>(CurrentRetoureDomain);

            NavigateTo("Retoure.SelectReturnReason", viewModel);
        }

        private void NavigateToSelectArtikelzustand()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectZustandViewModel>(CurrentRetoureDomain);

            NavigateTo("Retoure.SelectZustand", viewModel);
        }


        /// <summary>
        /// Each of the three branches ends with a location. Setting a non-null LagerPlatz on the
        /// domain immediately posts the booking, so the first two branches post without showing a
        /// page.
        /// </summary>
        private void NavigateToSelectLagerPlatz()
        {
            // A condition without stock keeping, or a non-WMS warehouse, posts with location key
            // 0.
            if (!CurrentRetoureDomain.ArtikelZustand.IsBestandsfuehrung || !IsWmsLager)
            {
                CurrentRetoureDomain.LagerPlatz = new WarenLagerPlatz { Key = 0 };
                return;
            }

            // A null AuthorizationDomain or UserState makes the lifted comparison false, so the
            // code falls through to the selection page. A positive configured location is used
            // without asking.
            if (AuthorizationDomain?.UserState?.Options.RetourenWarenLagerPlatz > 0)
            {
                CurrentRetoureDomain.LagerPlatz = new WarenLagerPlatz { Key = AuthorizationDomain.UserState.Options.RetourenWarenLagerPlatz };
                return;
            }

            SelectLagerPlatzViewModel viewModel = ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(CurrentRetoureDomain);
            NavigateTo("Retoure.SelectLagerPlatz", viewModel);
        }
    }
}
