/*
 * Shows action sheets on the main thread through a presenter and tracks which one is open.
 * DisplayActionSheet dispatches DisplayActionSheetAsync and returns without waiting. That method
 * skips a request whose title matches the open sheet, logs the buttons, and keeps the title until
 * the presenter's task ends. IsDisplayingActionSheet reports whether a title is being kept.
 */
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Utils;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core
{
    public class ActionSheetService : IActionSheetService
    {
        private readonly IActionSheetPresenter _presenter;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly ILogger _logger;

        /// <summary>
        /// Title of the sheet being shown, or null when none is.
        /// </summary>
        private string _currendTitle;

        public ActionSheetService(IActionSheetPresenter presenter, IMainThreadDispatcher mainThreadDispatcher, ILogger logger)
        {
            _presenter = presenter ?? throw new ArgumentNullException(nameof(presenter));
            _mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public bool IsDisplayingActionSheet => _currendTitle != null;

        public void DisplayActionSheet(string title, ActionSheetButton cancelButton, ActionSheetButton destructionButton, params ActionSheetButton[] additionalButtons)
        {
            _mainThreadDispatcher.InvokeAsync(() => DisplayActionSheetAsync(title, cancelButton, destructionButton, additionalButtons)).FireAndForget(_logger);
        }

        private async Task DisplayActionSheetAsync(string title, ActionSheetButton cancelButton, ActionSheetButton destructionButton, params ActionSheetButton[] additionalButtons)
        {
            // A repeated request for the open title is dropped, so two taps asking for "Options"
            // show one sheet. A null title equals the cleared state and also returns here.
            if (_currendTitle == title)
            {
                return;
            }

            _currendTitle = title;
            // Buttons titled A and B log as "[A] [B]". additionalButtons must not be null, or
            // Select throws.
            var buttonsString = string.Join(" ", additionalButtons.Select(b => $"[{b.Title}]"));
            _logger.Log($"ActionSheet {title}: {cancelButton?.Title} [{destructionButton?.Title}] {buttonsString}");
            try
            {
                await _presenter.DisplayActionSheetAsync(title, cancelButton, destructionButton, additionalButtons);
            }
            finally
            {
                // Cleared only after the presenter's task completes, so IsDisplayingActionSheet stays
                // true for the whole time the user sees the sheet. If the presenter throws, the title
                // is still cleared.
                _currendTitle = null;
            }
        }
    }
}
