/*
 * Platform-side popup display: shows a view model container under a page key, closes popups,
 * raises events for both and exposes the popup count and current view model.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IPopupPresenter
    {
        event Action<IViewModelContainer> PopupDisplayed;

        event Action<IViewModelContainer> PopupClosed;

        BaseViewModel CurrentPopupPageViewModel { get; }

        int PopupCount { get; }

        void DisplayPopup(IViewModelContainer viewModelpage, string pageKey);

        void ClosePopup();
    }
}
