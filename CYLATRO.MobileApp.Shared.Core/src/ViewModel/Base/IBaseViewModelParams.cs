/*
 * Bundles the shared services a base view model takes as get-only properties: localization, date
 * and Menge formatting, analytics, main-thread dispatch, text broadcasts, progress, exception
 * handling, view model creation, application info, current date and logging.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Base
{
    public interface IBaseViewModelParams
    {
        ILocalizationProvider LocalizationProvider { get; }
        IDateTimeFormatter DateTimeFormatter { get; }
        IAnalyticsService AnalyticsTracker { get; }
        IMainThreadDispatcher MainThreadDispatcher { get; }
        ITextBroadcastService TextBroadcastService { get; }
        IProgressService ProgressService { get; }
        IExceptionHandler ExceptionHandler { get; }
        IViewModelFactory ViewModelFactory { get; }
        IApplicationInfo ApplicationInfo { get; }
        ICurrentDateProvider CurrentDateProvider { get; }
        ILogger Logger { get; }
        IMengeFormatter MengeFormatter { get; }
    }
}
