/*
 * Bundles into one get-only parameter object the services a process controller takes: view model
 * and domain model factories, navigation, popups, localization, text broadcasts, alerts, progress,
 * action sheets, exception handling, logging and the MengeFormatter.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;

namespace CYLATRO.MobileApp.Shared.Core.Domain
{
    public interface IProcessControllerParams
    {
        IViewModelFactory ViewModelFactory { get; }
        IDomainModelFactory DomainModelFactory { get; }
        INavigationService NavigationService { get; }
        /// <summary>
        /// Popups have their own IPopupService, separate from NavigationService.
        /// </summary>
        IPopupService PopupNavigationService { get; }
        ILocalizationProvider LocalizationProvider { get; }
        ITextBroadcastService TextBroadcastService { get; }
        IAlertService AlertService { get; }
        IExceptionHandler ExceptionHandler { get; }
        IProgressService ProgressService { get; }
        IActionSheetService ActionSheetService { get; }
        ILogger Logger { get; }
        IMengeFormatter MengeFormatter { get; }
    }
}
