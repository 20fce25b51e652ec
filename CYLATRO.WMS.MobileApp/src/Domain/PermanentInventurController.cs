/*
 * Drives one permanent-inventory run over an IPermanentInventur. Start subscribes to all of the
 * domain's requests and stores the optional AutoStore controller. It then decides the skip flag
 * and refreshes the article check for the given place. The article-check outcome picks the next
 * step. A not-found error or the check-list option opens the CheckLagerPlatz popup. Enough
 * articles end the handling. Otherwise an inventory is created, either directly or after a
 * confirmation alert. Each request's busy state drives its own progress dialog. Failures of
 * AutoStore-bound requests can be retried after a content choice. Finish detaches every handler
 * and closes the popup if this controller opened it.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using IApplicationController = CYLATRO.WMS.MobileApp.Core.IApplicationController;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public sealed class PermanentInventurController : IPermanentInventurController
    {
        /// <summary>
        /// Each request uses its own dialog id, so the progress dialogs of different requests do
        /// not hide one another when shown or hidden.
        /// </summary>
        private const string GetArtikelProgressDialogId = "GetArtikel";
        private const string ResetLagerPlatzProgressDialogId = "ResetLagerPlatzStatus";
        private const string CreateAndCompleteInventurProgressDialogId = "CreateAndCompleteInventur";
        private const string CreateInventurProgressDialogId = "CreateInventur";
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IExceptionHandler _exceptionHandler;
        private readonly IAuthorizationDomain _authorizationDomain;
        private readonly IAlertService _alertService;
        private readonly IProgressService _progressService;
        private readonly IPopupService _popupNavigationService;
        private readonly IApplicationController _applicationController;
        private readonly ILocalizationProvider _localizationProvider;

        /// <summary>
        /// Set only by ShowCheckLagerPlatz and cleared in Finish, so ClosePopup is called only for
        /// a popup this controller displayed, and only once.
        /// </summary>
        private bool _checkLagerPlatzPopupVisible;

        /// <summary>
        /// Replaced on every Start and may be null. Every use goes through null-conditional access,
        /// so without it the AutoStore-specific branches are simply not taken.
        /// </summary>
        private IAutoStoreController _autoStoreController;

        public PermanentInventurController(IViewModelFactory viewModelFactory, IExceptionHandler exceptionHandler, IAuthorizationDomain authorizationDomain, IAlertService alertService, IProgressService progressService, IPopupService popupNavigationService, IApplicationController applicationController, ILocalizationProvider localizationProvider, IPermanentInventur permanentInventur)
        {
            _viewModelFactory = viewModelFactory ?? throw new System.ArgumentNullException(nameof(viewModelFactory));
            _exceptionHandler = exceptionHandler ?? throw new System.ArgumentNullException(nameof(exceptionHandler));
            _authorizationDomain = authorizationDomain ?? throw new System.ArgumentNullException(nameof(authorizationDomain));
            _alertService = alertService ?? throw new System.ArgumentNullException(nameof(alertService));
            _progressService = progressService ?? throw new System.ArgumentNullException(nameof(progressService));
            _popupNavigationService = popupNavigationService ?? throw new System.ArgumentNullException(nameof(popupNavigationService));
            _applicationController = applicationController ?? throw new System.ArgumentNullException(nameof(applicationController));
            _localizationProvider = localizationProvider ?? throw new System.ArgumentNullException(nameof(localizationProvider));
            CurrentDomain = permanentInventur ?? throw new System.ArgumentNullException(nameof(permanentInventur));
        }

        /// <summary>
        /// Detaches the domain handlers when the instance is finalized.
        /// </summary>
        ~PermanentInventurController()
        {
            UnregisterService();
        }

        public IPermanentInventur CurrentDomain { get; }

        /// <summary>
        /// Reached on success of the close-bin and create-and-complete requests, through the
        /// domain's OnFinished, and first thing after a created inventory. Because it unsubscribes
        /// everything, no further event of this run is handled until Start is called again.
        /// </summary>
        private void Finish()
        {
            UnregisterService();

            if (_checkLagerPlatzPopupVisible)
            {
                _popupNavigationService.ClosePopup();
                _checkLagerPlatzPopupVisible = false;
            }
        }

        /// <summary>
        /// The view model is created with the domain, and the flag records that the popup is open
        /// so Finish can close it.
        /// </summary>
        private void ShowCheckLagerPlatz()
        {
            CheckLagerPlatzViewModel viewModel = _viewModelFactory.CreateViewModel<CheckLagerPlatzViewModel>(CurrentDomain);
            _popupNavigationService.DisplayPopup("CheckLagerPlatz", viewModel);
            _checkLagerPlatzPopupVisible = true;
        }

        /// <summary>
        /// The handler list must match UnregisterService one for one, or a handler would stay
        /// attached across runs. Exceptions of the single-inventory request go straight to the
        /// exception handler, so they never get the AutoStore content retry.
        /// </summary>
        private void RegisterService()
        {
            CurrentDomain.GetArtikelServiceRequest.OnSucceeded += GetArtikelServiceRequest_OnSucceeded;
            CurrentDomain.GetArtikelServiceRequest.OnThrewException += GetArtikelServiceRequest_OnThrewException;
            CurrentDomain.GetArtikelServiceRequest.OnIsRefreshingChanged += GetArtikelServiceRequest_OnIsRefreshingChanged;
            CurrentDomain.CloseCurrentAndGetNextBinServiceRequest.OnSucceeded += Finish;
            CurrentDomain.CloseCurrentAndGetNextBinServiceRequest.OnThrewException += ResetLagerPlatzStatusServiceRequest_OnThrewException;
            CurrentDomain.CloseCurrentAndGetNextBinServiceRequest.OnIsRefreshingChanged += ResetLagerPlatzStatusServiceRequest_OnIsRefreshingChanged;
            CurrentDomain.CreateAndCompleteInventurServiceRequest.OnSucceeded += Finish;
            CurrentDomain.CreateAndCompleteInventurServiceRequest.OnThrewException += CreateAndCompleteInventurServiceRequest_OnThrewException;
            CurrentDomain.CreateAndCompleteInventurServiceRequest.OnIsRefreshingChanged += CreateAndCompleteInventurServiceRequest_OnIsRefreshingChanged;
            CurrentDomain.CreateInventurServiceRequest.OnSucceeded += CreateInventurServiceRequest_OnSucceeded;
            CurrentDomain.CreateInventurServiceRequest.OnThrewException += _exceptionHandler.HandleException;
            CurrentDomain.CreateInventurServiceRequest.OnIsRefreshingChanged += CreateInventurServiceRequest_OnIsRefreshingChanged;
            CurrentDomain.OnFinished += Finish;
        }

        /// <summary>
        /// Removing a delegate that is not attached has no effect, so calling this when nothing is
        /// registered is harmless.
        /// </summary>
        private void UnregisterService()
        {
            if (CurrentDomain != null)
            {
                CurrentDomain.GetArtikelServiceRequest.OnSucceeded -= GetArtikelServiceRequest_OnSucceeded;
                CurrentDomain.GetArtikelServiceRequest.OnThrewException -= GetArtikelServiceRequest_OnThrewException;
                CurrentDomain.GetArtikelServiceRequest.OnIsRefreshingChanged -= GetArtikelServiceRequest_OnIsRefreshingChanged;
                CurrentDomain.CloseCurrentAndGetNextBinServiceRequest.OnSucceeded -= Finish;
                CurrentDomain.CloseCurrentAndGetNextBinServiceRequest.OnThrewException -= ResetLagerPlatzStatusServiceRequest_OnThrewException;
                CurrentDomain.CloseCurrentAndGetNextBinServiceRequest.OnIsRefreshingChanged -= ResetLagerPlatzStatusServiceRequest_OnIsRefreshingChanged;
                CurrentDomain.CreateAndCompleteInventurServiceRequest.OnSucceeded -= Finish;
                CurrentDomain.CreateAndCompleteInventurServiceRequest.OnThrewException -= CreateAndCompleteInventurServiceRequest_OnThrewException;
                CurrentDomain.CreateAndCompleteInventurServiceRequest.OnIsRefreshingChanged -= CreateAndCompleteInventurServiceRequest_OnIsRefreshingChanged;
                CurrentDomain.CreateInventurServiceRequest.OnSucceeded -= CreateInventurServiceRequest_OnSucceeded;
                CurrentDomain.CreateInventurServiceRequest.OnThrewException -= _exceptionHandler.HandleException;
                CurrentDomain.CreateInventurServiceRequest.OnIsRefreshingChanged -= CreateInventurServiceRequest_OnIsRefreshingChanged;
                CurrentDomain.OnFinished -= Finish;
            }
        }

        /// <summary>
        /// The exact-type comparison means only NotFoundException itself opens the popup; any
        /// derived exception type goes to the general handler.
        /// </summary>
        private void GetArtikelServiceRequest_OnThrewException(System.Exception exception)
        {
            if (exception.GetType() == typeof(NotFoundException))
            {
                ShowCheckLagerPlatz();
                return;
            }
            _exceptionHandler.HandleException(exception);
        }

        /// <summary>
        /// Example: with Limit 20 and 20 articles returned, nothing further happens. With 5
        /// returned, the check-list option opens the popup, even when skipping is enabled.
        /// Otherwise the skip flag shows an alert whose accept runs CreateInventur and whose cancel
        /// runs DontCreateInventur. Without the flag, an inventory is created directly.
        /// </summary>
        private void GetArtikelServiceRequest_OnSucceeded()
        {
            // falls direkt genug artikel da sind, brauchen wir die Abfrage nicht zumachen.
            if (CurrentDomain.GetArtikelServiceRequest.ArtikelList.Count >= CurrentDomain.GetArtikelServiceRequest.Limit)
            {
                return;
            }

            if (_authorizationDomain.UserState.Options.IstPermanentInventurCheckList)
            {
                ShowCheckLagerPlatz();
            }
            else if (CurrentDomain.SkipPermanentInventurEnabled)
            {
                _alertService.DisplayAlert(_localizationProvider.Localize("PermanentInventur_WithStockAlert_Title"), _localizationProvider.Localize("PermanentInventur_WithStockAlert_Message"), _localizationProvider.Localize("PermanentInventur_WithStockAlert_Accept"), CurrentDomain.CreateInventur, _localizationProvider.Localize("PermanentInventur_WithStockAlert_Cancel"), CurrentDomain.DontCreateInventur);
            }
            else
            {
                CurrentDomain.CreateInventur();
            }
        }

        /// <summary>
        /// Progress is shown only for a fresh load. While appending, the handler returns early, so
        /// no dialog appears.
        /// </summary>
        private void GetArtikelServiceRequest_OnIsRefreshingChanged(bool show)
        {
            // ist nur wichtig wenn wir auf die App warten. wenn wir nachladen dann zeigen wir es indem wir die scrollview disablen
            if (CurrentDomain.GetArtikelServiceRequest.IsAppending)
            {
                return;
            }

            _progressService.Update(show, GetArtikelProgressDialogId, _localizationProvider.Localize("PermanentInventur_LoadArtikelProgess_Title"));
        }

        /// <summary>
        /// The close-bin request is reported under the reset progress id and title.
        /// </summary>
        private void ResetLagerPlatzStatusServiceRequest_OnIsRefreshingChanged(bool show)
        {
            _progressService.Update(show, ResetLagerPlatzProgressDialogId, _localizationProvider.Localize("PermanentInventur_ResetLagerPlatzProgress_Title"));
        }

        private void CreateAndCompleteInventurServiceRequest_OnIsRefreshingChanged(bool show)
        {
            _progressService.Update(show, CreateAndCompleteInventurProgressDialogId, _localizationProvider.Localize("PermanentInventur_CreateAndCompleteInventurProgress_Title"));
        }

        private void CreateInventurServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            _progressService.Update(isRefreshing, CreateInventurProgressDialogId, _localizationProvider.Localize("PermanentInventur_CreateInventurProgress_Title"));
        }

        /// <summary>
        /// Routed through the shared handler, so a missing AutoStore content code leads to a
        /// content choice and a retry of the close-bin request.
        /// </summary>
        private void ResetLagerPlatzStatusServiceRequest_OnThrewException(System.Exception exception)
        {
            ServiceRequest_OnThrewException(exception, CurrentDomain.CloseCurrentAndGetNextBinServiceRequest);
        }

        private void CreateAndCompleteInventurServiceRequest_OnThrewException(System.Exception exception)
        {
            ServiceRequest_OnThrewException(exception, CurrentDomain.CreateAndCompleteInventurServiceRequest);
        }

        /// <summary>
        /// Finish runs before navigation, so the popup is closed and handlers are detached first.
        /// The inventory page opens only when the direct-procedure option is set or the AutoStore
        /// controller has a port id. With a null controller or user state, both checks count as
        /// false and the run just ends.
        /// </summary>
        private void CreateInventurServiceRequest_OnSucceeded()
        {
            Finish();
            if ((_authorizationDomain?.UserState?.Options.IstPermanentInventurProcedureDirekt ?? false)
                || (_autoStoreController?.AutoStoreDomain?.AutoStoreState?.HasPortId ?? false))
            {
                var inventur = CurrentDomain.CreateInventurServiceRequest.Result;
                _applicationController.ShowInventur(inventur, true);
            }
        }

        /// <summary>
        /// When the AutoStore domain reports a missing content code, the user's choice is written
        /// into the request's booking CloseBinOptions and the same request is refreshed. Its
        /// handlers stay attached, so success or another failure is handled again here. Without an
        /// AutoStore controller, every exception goes to the general handler.
        /// </summary>
        private void ServiceRequest_OnThrewException(System.Exception exception, IServiceRequestWithAutoStore serviceRequest)
        {
            if (_autoStoreController?.AutoStoreDomain?.IsContentCodeMissing(exception) ?? false)
            {
                _autoStoreController.ShowContentCapacityChoice(content =>
                {
                    serviceRequest.AutoStoreWarenBuchung.CloseBinOptions.Content = content;
                    serviceRequest.Refresh();
                });
            }
            else
            {
                _exceptionHandler.HandleException(exception);
            }
        }

        /// <summary>
        /// Unsubscribing before subscribing keeps a repeated Start from attaching every handler
        /// twice. Because &amp;&amp; binds tighter than ||, the skip flag is true when the caller
        /// asks for it, or when the user has the skip right and the skip-procedure option is set.
        /// Example: caller false, right true, option false gives false. The PlatzId set here is the
        /// one both inventory-creating methods read later.
        /// </summary>
        public void Start(int platzKey, bool skipInventurIfFilled = false, IAutoStoreController autoStoreController = null)
        {
            UnregisterService();
            RegisterService();
            _autoStoreController = autoStoreController;
            CurrentDomain.SkipPermanentInventurEnabled =
                skipInventurIfFilled
                || (_authorizationDomain.UserState?.HasRight(MobileRechtKey.SkipPermanentInventur) ?? false)
                    && _authorizationDomain.UserState.Options.IstPermanentInventurProcedureSkip;
            CurrentDomain.GetArtikelServiceRequest.PlatzId = platzKey;
            CurrentDomain.GetArtikelServiceRequest.Refresh();
        }
    }
}
