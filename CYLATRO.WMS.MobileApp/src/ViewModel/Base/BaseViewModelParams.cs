/*
 * Passes the shared services to the shared base parameters and also carries the sound, settings,
 * alert and action sheet services that BaseViewModel copies in its constructor.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    public class BaseViewModelParams : CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModelParams, IBaseViewModelParams
    {
        /// <summary>
        /// Of the sixteen arguments, twelve go to the base in a fixed order. The remaining four,
        /// soundPlayService, settingsData, alertService and actionSheetService, are stored here as
        /// given, without checks.
        /// </summary>
        public BaseViewModelParams(ILocalizationProvider localizationProvider, IDateTimeFormatter dateTimeFormatter,
            IAnalyticsService analyticsTracker, IMainThreadDispatcher mainThreadDispatcher,
            ITextBroadcastService textBroadcastService, IExceptionHandler exceptionHandler,
            IViewModelFactory viewModelFactory, IProgressService progressService, IApplicationInfo applicationInfo,
            ICurrentDateProvider currentDateProvider, ILogger logger, ISoundPlayService soundPlayService,
            ISettingsData settingsData, IMengeFormatter mengeFormatter, IAlertService alertService,
            IActionSheetService actionSheetService)
            : base(localizationProvider, dateTimeFormatter, analyticsTracker, mainThreadDispatcher,
                textBroadcastService, exceptionHandler, viewModelFactory, progressService, applicationInfo,
                currentDateProvider, logger, mengeFormatter)
        {
            SoundPlayService = soundPlayService;
            SettingsData = settingsData;
            AlertService = alertService;
            ActionSheetService = actionSheetService;
        }

        public ISoundPlayService SoundPlayService { get; }
        public ISettingsData SettingsData { get; }
        public IAlertService AlertService { get; }
        public IActionSheetService ActionSheetService { get; }
    }
}
