/*
 * Popup contract for callers: shows a popup from a page key and view model, closes it, and offers
 * GoBack and the displayed and closed events. It also checks whether a popup is showing or about
 * to show for a page key and view model type.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IPopupService
    {
        event Action<IViewModelContainer> PopupDisplayed;

        event Action<IViewModelContainer> PopupClosed;

        BaseViewModel CurrentPageViewModel { get; }

        int PopupCount { get; }

        bool IsAboutToDisplayPopup<TPageViewModel>(string pageKey) where TPageViewModel : BaseViewModel;

        bool IsDisplayingPopup();

        void DisplayPopup(string pageKey, BaseViewModel viewModel);

        void ClosePopup();

        bool GoBack();
    }
}
