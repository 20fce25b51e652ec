/*
 * Forwards alert requests to a presenter on the main thread, logging each one first. Both
 * DisplayAlert overloads return at once, because the presenter call is dispatched and its task is
 * handed to FireAndForget with the logger. Whether an alert is showing is read straight from the
 * presenter rather than tracked here.
 */
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Utils;
using System;

namespace CYLATRO.MobileApp.Shared.Core
{
    public class AlertService : IAlertService
    {
        private readonly IAlertPresenter _presenter;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly ILogger _logger;

        public AlertService(IAlertPresenter presenter, IMainThreadDispatcher mainThreadDispatcher, ILogger logger)
        {
            _presenter = presenter ?? throw new ArgumentNullException(nameof(presenter));
            _mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// No state is kept in this class, so this reflects only what the presenter reports.
        /// </summary>
        public bool IsDisplayingAlert => _presenter.IsDisplayingAlert;

        public void DisplayAlert(string title, string message, string cancel, Action cancelAction)
        {
            _logger.Log($"Alert {title}: {message} [{cancel}]");
            _mainThreadDispatcher
                .InvokeAsync(() => _presenter.DisplayAlertAsync(title, message, cancel, cancelAction))
                .FireAndForget(_logger);
        }

        /// <summary>
        /// The log line lists both button labels, e.g. "Alert Delete: Sure? [Yes] [No]".
        /// </summary>
        public void DisplayAlert(string title, string message, string accept, Action acceptAction, string cancel, Action cancelAction)
        {
            _logger.Log($"Alert {title}: {message} [{accept}] [{cancel}]");
            _mainThreadDispatcher
                .InvokeAsync(() => _presenter.DisplayAlertAsync(title, message, accept, acceptAction, cancel, cancelAction))
                .FireAndForget(_logger);
        }
    }
}
