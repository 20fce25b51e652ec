/*
 * Wraps a popup presenter so that callers on any thread can show and close popups, and drops a
 * repeated request for a page that is still pending. DisplayPopup records the pending page key
 * under a lock. It then builds the page through the navigation service and hands it to the
 * presenter on the main thread, clearing the key afterwards. Presenter events are relayed as
 * PopupDisplayed and PopupClosed, and a closed popup's view model is disposed here once
 * subscribers have been told. The constructor attaches to the presenter events and Dispose
 * detaches from them.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core
{
    public sealed class PopupService : IPopupService, IDisposable
    {
        private readonly IPopupPresenter _presenter;
        private readonly INavigationService _navigationService;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly ILogger _logger;

        /// <summary>
        /// Key of the popup that has been requested but not yet handed to the presenter; null when
        /// nothing is pending. Both caller threads and the dispatched action read and write it,
        /// hence the lock.
        /// </summary>
        private string _pageKeyToDisplay;
        private readonly Object _pageKeyToDisplayLock = new Object();

        public PopupService(IPopupPresenter presenter, IMainThreadDispatcher mainThreadDispatcher, ILogger logger, INavigationService navigationService)
        {
            _presenter = presenter ?? throw new ArgumentNullException(nameof(presenter));
            _mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            _presenter.PopupDisplayed += PresenterOnPopupDisplayed;
            _presenter.PopupClosed += PresenterOnPopupClosed;
        }

        public event Action<IViewModelContainer> PopupDisplayed;

        public event Action<IViewModelContainer> PopupClosed;

        public BaseViewModel CurrentPageViewModel => this._presenter.CurrentPopupPageViewModel;

        public int PopupCount => this._presenter.PopupCount;

        private String PageKeyToDisplay
        {
            get
            {
                lock (_pageKeyToDisplayLock)
                {
                    return _pageKeyToDisplay;
                }
            }
            set
            {
                lock (_pageKeyToDisplayLock)
                {
                    _pageKeyToDisplay = value;
                }
            }
        }

        private void PresenterOnPopupDisplayed(IViewModelContainer viewModelContainer)
        {
            // A container without a view model is ignored entirely: nothing is logged and no event
            // is relayed.
            if (viewModelContainer.CoreViewModel == null)
                return;

            _logger.Log($"Popup {viewModelContainer.CoreViewModel.GetType().Name}: wurde angezeigt");
            PopupDisplayed?.Invoke(viewModelContainer);
        }

        private void PresenterOnPopupClosed(IViewModelContainer viewModelContainer)
        {
            if (viewModelContainer.CoreViewModel == null)
                return;

            _logger.Log($"Popup {viewModelContainer.CoreViewModel.GetType().Name}: wurde geschlossen");
            PopupClosed?.Invoke(viewModelContainer);

            // Disposal comes after the relay so PopupClosed handlers still get a live view model.
            // Clearing the reference afterwards keeps the disposed one from being reused through
            // the container.
            viewModelContainer.CoreViewModel?.Dispose();
            viewModelContainer.CoreViewModel = null;
        }

        public void Dispose()
        {
            this._presenter.PopupDisplayed -= this.PresenterOnPopupDisplayed;
            this._presenter.PopupClosed -= this.PresenterOnPopupClosed;
        }

        public bool IsAboutToDisplayPopup<TPageViewModel>(String pageKey) where TPageViewModel : BaseViewModel
        {
            // A pending key counts before the page exists, so a check made between DisplayPopup
            // and the main-thread action still returns true. Otherwise the result depends on the
            // type of the shown popup's view model.
            if (this.PageKeyToDisplay == pageKey)
                return true;

            return this.CurrentPageViewModel is TPageViewModel;
        }

        public bool IsDisplayingPopup()
        {
            return this.CurrentPageViewModel != null;
        }

        public void DisplayPopup(String pageKey, BaseViewModel viewModel)
        {
            // Only a request for the key already pending is dropped. A different key overwrites
            // the pending key and goes ahead, so showing A and then B quickly dispatches both.
            if (this.PageKeyToDisplay == pageKey)
            {
                _logger.Log($"Popup {pageKey} unterdrückt, weil es bereits für die Anzeige vorgesehen ist");
                return;
            }

            this.PageKeyToDisplay = pageKey;

            _logger.Log($"Popup {pageKey}: wird angezeigt");

            this._mainThreadDispatcher.Invoke(() =>
            {
                var page = this._navigationService.GetPageByKey(pageKey, viewModel);
                this._presenter.DisplayPopup(page, pageKey);

                // The key is cleared only after the presenter call, which keeps the duplicate
                // guard active until the page has been handed over.
                this.PageKeyToDisplay = null;
            });
        }

        public void ClosePopup()
        {
            _logger.Log("Popup: wird geschlossen");

            this._mainThreadDispatcher.Invoke(() =>
            {
                this._presenter.ClosePopup();
            });
        }

        public bool GoBack()
        {
            // Returns false when no popup is open, so the caller can handle back navigation
            // itself.
            if (this.PopupCount < 1)
                return false;

            // A popup view model gets to cancel through its own command, and the back press counts
            // as handled whether or not the command runs.
            if (this.CurrentPageViewModel is IPopupViewModel popupViewModel)
            {
                popupViewModel.CancelCommand.ExecuteIfCan(null, true);
                return true;
            }

            this.ClosePopup();

            return true;
        }
    }
}
