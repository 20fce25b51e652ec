/*
 * Tracks which single progress indicator is showing, by identifier, and forwards show and dismiss
 * requests to a presenter on the main thread. The identifier is updated under a lock before
 * dispatching. State queries therefore answer at once, while the presenter call runs later outside
 * the lock.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Logging;

namespace CYLATRO.MobileApp.Shared.Core
{
    public class ProgressService : IProgressService
    {
        private readonly IProgressPresenter _presenter;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly ILogger _logger;
        /// <summary>
        /// Identifier of the indicator shown last; null when none is showing.
        /// </summary>
        private string _currentIdentifier;
        private readonly object _lock = new object();

        public ProgressService(IProgressPresenter presenter, IMainThreadDispatcher mainThreadDispatcher, ILogger logger)
        {
            _presenter              = presenter ?? throw new ArgumentNullException(nameof(presenter));
            _mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public string CurrentIdentifier
        {
            get { lock (_lock) return _currentIdentifier; }
        }

        public void Update(bool show, string identifier, string text = null, string cancel = null, Action cancelAction = null)
        {
            if (show)
            {
                this.Show(identifier, text, cancel, cancelAction);
            }
            else
            {
                this.Dismiss(identifier);
            }
        }

        public void Show(string identifier, string text = null, string cancel = null, Action cancelAction = null)
        {
            lock (_lock)
            {
                // Showing the same identifier again does nothing. A different identifier replaces
                // the current one and is shown without a dismiss first: Show("a") then Show("b")
                // leaves "b" current. The nested lock in IsShowingProgress works because C# locks
                // are reentrant.
                if (this.IsShowingProgress(identifier)) return;

                _logger.Log($"Show progress {identifier}");
                _currentIdentifier = identifier;
            }

            this._mainThreadDispatcher.Invoke(() =>
            {
                this._presenter.Show(identifier, text, cancel, cancelAction);
            });
        }

        public void Dismiss(string identifier)
        {
            lock (_lock)
            {
                // Only the current identifier can dismiss; after Show("b"), Dismiss("a") does
                // nothing.
                if (!this.IsShowingProgress(identifier)) return;

                _logger.Log($"Dismiss progress {identifier}");
                _currentIdentifier = null;
            }

            this._mainThreadDispatcher.Invoke(() =>
            {
                this._presenter.Dismiss(identifier);
            });
        }

        public bool IsShowingProgress(string identifier)
        {
            lock (_lock)
            {
                // Compares strings by value. A null current identifier gives false for any
                // argument, including null.
                return _currentIdentifier?.Equals(identifier) ?? false;
            }
        }

        public bool IsShowingProgress()
        {
            lock (_lock)
            {
                return _currentIdentifier != null;
            }
        }
    }
}
