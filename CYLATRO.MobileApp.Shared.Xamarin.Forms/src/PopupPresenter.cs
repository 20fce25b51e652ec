using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Shows view model containers that are popup pages above the app's pages and keeps them in
    /// the order they were opened; ClosePopup closes the newest.
    /// </summary>
    public class PopupPresenter : IPopupPresenter
    {
        private readonly List<IViewModelContainer> _popups = new List<IViewModelContainer>();

        public event Action<IViewModelContainer> PopupDisplayed;

        public event Action<IViewModelContainer> PopupClosed;

        public BaseViewModel CurrentPopupPageViewModel => _popups.LastOrDefault()?.CoreViewModel;

        public int PopupCount => _popups.Count + (OpenMenu != null ? 1 : 0);

        /// <summary>
        /// A menu button's menu open above all popups: not shown here, but closed here on Back, as a tap outside it does.
        /// </summary>
        private PopupPage OpenMenu => PopupNavigation.Instance.PopupStack.LastOrDefault() as SubMenuButton.MenuPopupPage;

        public void DisplayPopup(IViewModelContainer viewModelpage, string pageKey)
        {
            if (!(viewModelpage is PopupPage popupPage))
            {
                throw new ArgumentException($"Page '{pageKey}' is no popup page", nameof(viewModelpage));
            }

            _popups.Add(viewModelpage);
            PopupNavigation.Instance.PushAsync(popupPage).FireAndForget();

            PopupDisplayed?.Invoke(viewModelpage);
        }

        public void ClosePopup()
        {
            if (OpenMenu != null)
            {
                PopupNavigation.Instance.RemovePageAsync(OpenMenu).FireAndForget();
                return;
            }

            var container = _popups.LastOrDefault();
            if (container == null)
            {
                return;
            }

            _popups.Remove(container);

            var popupPage = (PopupPage)container;
            if (PopupNavigation.Instance.PopupStack.Contains(popupPage))
            {
                PopupNavigation.Instance.RemovePageAsync(popupPage).FireAndForget();
            }

            PopupClosed?.Invoke(container);
        }
    }
}
