/*
 * Shows the log file path and the log's text on a settings page. Each time the page appears, the
 * path is set at once and the content is read one second later through the log manager. A loading
 * flag is raised during the read so the view can show progress.
 */
using System;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class LogViewModel :
        PageViewModel
    {
        private string _logContent;
        private string _logFileName;
        private bool _isLogContentLoading;

        public LogViewModel(
            IPageViewModelParams parameters,
            ILogManager logManager)
            : base(parameters)
        {
            // A null log manager fails construction at once, not at the first appearance of the
            // page.
            LogManager = logManager ?? throw new ArgumentNullException(nameof(logManager));
            Title = LocalizationProvider.Localize("Log_Title");
        }

        public ILogManager LogManager { get; set; }

        public string LogFileName
        {
            get
            {
                return _logFileName;
            }
            set
            {
                Set(ref this._logFileName, value);
            }
        }

        public string LogContent
        {
            get
            {
                return _logContent;
            }
            set
            {
                Set(ref this._logContent, value);
            }
        }

        public bool IsLogContentLoading
        {
            get
            {
                return _isLogContentLoading;
            }
            set
            {
                Set(ref this._isLogContentLoading, value);
            }
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            LogFileName = LogManager.GetLogFilePath();

            // The continuation runs on the scheduler that is current when the page appears. The
            // returned task is not awaited; it is handed to FireAndForget with the page's
            // exception handler.
            var billing = Task.Delay(1000).ContinueWith(async t =>
            {
                await LoadLogFileAsync();
            }, TaskScheduler.Current);

            billing.FireAndForget(ExceptionHandler);
        }

        private async Task LoadLogFileAsync()
        {
            // Clearing the content first means that on a repeated appearance the previous text is
            // not shown while the new read runs. The flag is set after the clear, and reset only
            // once the awaited read has returned.
            LogContent = null;
            IsLogContentLoading = true;
            LogContent = await LogManager.GetLogFileContentAsync();
            IsLogContentLoading = false;
        }
    }
}
