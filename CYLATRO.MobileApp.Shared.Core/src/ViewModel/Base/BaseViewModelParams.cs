/*
 * Bundles the twelve services that BaseViewModel copies in its constructor, so that a view model
 * needs only one argument. Each service is assigned once here and rejected with an
 * ArgumentNullException if it is null.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Base
{
    public class BaseViewModelParams : IBaseViewModelParams
    {
        /// <summary>
        /// These properties are get-only and set only in the constructor, so an instance never
        /// changes after creation. BaseViewModel copies each one into its own property of the same
        /// name and checks only the parameter object itself for null.
        /// </summary>
        public ILocalizationProvider LocalizationProvider { get; }
        public IDateTimeFormatter DateTimeFormatter { get; }
        public IAnalyticsService AnalyticsTracker { get; }
        public IMainThreadDispatcher MainThreadDispatcher { get; }
        public ITextBroadcastService TextBroadcastService { get; }
        public IProgressService ProgressService { get; }
        public IExceptionHandler ExceptionHandler { get; }
        public IViewModelFactory ViewModelFactory { get; }
        public IApplicationInfo ApplicationInfo { get; }
        public ICurrentDateProvider CurrentDateProvider { get; }
        public ILogger Logger { get; }
        public IMengeFormatter MengeFormatter { get; }

        /// <summary>
        /// Arguments are checked in the order of the assignments below, not the order of this
        /// parameter list. For example, if both localizationProvider and dateTimeFormatter are
        /// null, the ArgumentNullException names dateTimeFormatter, because its line runs first.
        /// </summary>
        public BaseViewModelParams(ILocalizationProvider localizationProvider, IDateTimeFormatter dateTimeFormatter,
            IAnalyticsService analyticsTracker, IMainThreadDispatcher mainThreadDispatcher,
            ITextBroadcastService textBroadcastService, IExceptionHandler exceptionHandler,
            IViewModelFactory viewModelFactory, IProgressService progressService, IApplicationInfo applicationInfo,
            ICurrentDateProvider currentDateProvider, ILogger logger, IMengeFormatter mengeFormatter)
        {
            DateTimeFormatter = dateTimeFormatter ?? throw new ArgumentNullException(nameof(dateTimeFormatter));
            LocalizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            AnalyticsTracker = analyticsTracker ?? throw new ArgumentNullException(nameof(analyticsTracker));
            MainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            TextBroadcastService = textBroadcastService ?? throw new ArgumentNullException(nameof(textBroadcastService));
            ExceptionHandler = exceptionHandler ?? throw new ArgumentNullException(nameof(exceptionHandler));
            ViewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
            ProgressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
            ApplicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
            CurrentDateProvider = currentDateProvider ?? throw new ArgumentNullException(nameof(currentDateProvider));
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            MengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
        }
    }
}
