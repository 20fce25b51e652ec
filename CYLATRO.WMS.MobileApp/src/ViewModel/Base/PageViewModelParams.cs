/*
 * Bundles every service a PageViewModel needs into one constructor argument. Shared services go to
 * BaseViewModelParams, and the six page-level ones are stored here as read-only properties.
 * PageViewModel copies those six onto itself in its constructor.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    public class PageViewModelParams : BaseViewModelParams, IPageViewModelParams
    {
        /// <summary>
        /// The base constructor takes its arguments in its own order, which differs from the order
        /// of this parameter list. When adding a service, match the arguments by name rather than
        /// by position.
        /// </summary>
        public PageViewModelParams(
            UserStateViewModel userStateViewModel,
            INavigationService navigationService,
            IAlertService alertService,
            IExceptionHandler exceptionHandler,
            IViewModelFactory viewModelFactory,
            ILocalizationProvider localizationProvider,
            IDateTimeFormatter dateTimeFormatter,
            IAnalyticsService analyticsTracker,
            IMainThreadDispatcher mainThreadDispatcher,
            ITextBroadcastService textBroadcastService,
            IProgressService progressService,
            IApplicationInfo applicationInfo,
            ICurrentDateProvider currentDateProvider,
            ILogger logger,
            ISoundPlayService soundPlayService,
            ISettingsData settingsData,
            IActionSheetService actionSheetService,
            IPopupService popupNavigationService,
            IGetAdditionalOptionsServiceRequest getAdditionalOptionsServiceRequest,
            IAutoStoreDomain autoStoreDomain,
            IPermissionPresenter permissionPresenter,
            IMengeFormatter mengeFormatter)
            : base(
                localizationProvider,
                dateTimeFormatter,
                analyticsTracker,
                mainThreadDispatcher,
                textBroadcastService,
                exceptionHandler,
                viewModelFactory,
                progressService,
                applicationInfo,
                currentDateProvider,
                logger,
                soundPlayService,
                settingsData,
                mengeFormatter,
                alertService,
                actionSheetService)
        {
            // Each page-level service is checked for null here, so a PageViewModel built from this
            // object can use them without its own checks. The shared services passed to the base
            // are not checked here.
            UserStateViewModel = userStateViewModel 
                                 ?? throw new System.ArgumentNullException(nameof(userStateViewModel));
            NavigationService = navigationService
                                ?? throw new System.ArgumentNullException(nameof(navigationService));
            PopupNavigationService = popupNavigationService
                                     ?? throw new System.ArgumentNullException(nameof(popupNavigationService));
            GetAdditionalOptionsServiceRequest = getAdditionalOptionsServiceRequest
                                                 ?? throw new System.ArgumentNullException(nameof(getAdditionalOptionsServiceRequest));
            AutoStoreDomain = autoStoreDomain 
                              ?? throw new System.ArgumentNullException((nameof(autoStoreDomain)));
            PermissionPresenter = permissionPresenter
                                   ?? throw new System.ArgumentNullException(nameof(permissionPresenter));
        }

        public UserStateViewModel UserStateViewModel { get; }
        public INavigationService NavigationService { get; }
        public IPopupService PopupNavigationService { get; }
        public IGetAdditionalOptionsServiceRequest GetAdditionalOptionsServiceRequest { get; }
        public IAutoStoreDomain AutoStoreDomain { get; }
        public IPermissionPresenter PermissionPresenter { get; }
    }
}
