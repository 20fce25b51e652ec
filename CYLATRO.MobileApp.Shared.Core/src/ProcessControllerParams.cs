/*
 * Gathers twelve services into one object passed as IProcessControllerParams, so a consumer takes
 * a single dependency instead of twelve. The constructor checks every argument for null and stores
 * it, and the properties then expose each one read-only.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Logging;

namespace CYLATRO.MobileApp.Shared.Core
{
    public class ProcessControllerParams : IProcessControllerParams
    {
        /// <summary>
        /// Checks run in parameter order, so with several null arguments the ArgumentNullException
        /// names the first one; for example, with both navigationService and logger null it reports
        /// navigationService, and no instance is returned.
        /// </summary>
        public ProcessControllerParams(
            IViewModelFactory viewModelFactory,
            IDomainModelFactory domainModelFactory,
            INavigationService navigationService,
            IPopupService popupNavigationService,
            ILocalizationProvider localizationProvider,
            ITextBroadcastService textBroadcastService,
            IAlertService alertService,
            IExceptionHandler exceptionHandler,
            IProgressService progressService,
            IActionSheetService actionSheetService,
            ILogger logger,
            IMengeFormatter mengeFormatter)
        {
            ViewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
            DomainModelFactory = domainModelFactory ?? throw new ArgumentNullException(nameof(domainModelFactory));
            NavigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            // The popupNavigationService argument, of type IPopupService, backs the
            // PopupNavigationService property; the parameter and property names differ from the
            // interface name.
            PopupNavigationService = popupNavigationService ?? throw new ArgumentNullException(nameof(popupNavigationService));
            LocalizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            TextBroadcastService = textBroadcastService ?? throw new ArgumentNullException(nameof(textBroadcastService));
            AlertService = alertService ?? throw new ArgumentNullException(nameof(alertService));
            ExceptionHandler = exceptionHandler ?? throw new ArgumentNullException(nameof(exceptionHandler));
            ProgressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
            ActionSheetService = actionSheetService ?? throw new ArgumentNullException(nameof(actionSheetService));
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            MengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
        }

        /// <summary>
        /// Every property is get-only and assigned only in the constructor, so after construction
        /// none is null and none can be swapped.
        /// </summary>
        public IViewModelFactory ViewModelFactory { get; }

        public IDomainModelFactory DomainModelFactory { get; }

        public INavigationService NavigationService { get; }

        public IPopupService PopupNavigationService { get; }

        public ILocalizationProvider LocalizationProvider { get; }

        public ITextBroadcastService TextBroadcastService { get; }

        public IAlertService AlertService { get; }

        public IExceptionHandler ExceptionHandler { get; }

        public IProgressService ProgressService { get; }

        public IActionSheetService ActionSheetService { get; }

        public ILogger Logger { get; }

        /// <summary>
        /// IMengeFormatter is held like the other services; this class only passes it on.
        /// </summary>
        public IMengeFormatter MengeFormatter { get; }
    }
}
