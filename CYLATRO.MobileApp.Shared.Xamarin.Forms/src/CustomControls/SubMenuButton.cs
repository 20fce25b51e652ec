using CYLATRO.MobileApp.Shared.Core.Utils;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    /// <summary>
    /// Button that opens its MenuContent as a popup menu. The menu shares the button's binding
    /// context; a tap outside the menu closes it.
    /// </summary>
    public class SubMenuButton : ContentView
    {
        public static readonly BindableProperty MenuContentProperty = BindableProperty.Create(
            nameof(MenuContent),
            typeof(View),
            typeof(SubMenuButton));

        public View MenuContent
        {
            get => (View)GetValue(MenuContentProperty);
            set => SetValue(MenuContentProperty, value);
        }

        public void OpenMenu()
        {
            var menuContent = MenuContent;
            if (menuContent == null || !IsEnabled)
            {
                return;
            }

            // A view has one parent, so the menu is taken out of an earlier popup first.
            if (menuContent.Parent is ContentPage previousPopup)
            {
                previousPopup.Content = null;
            }

            menuContent.BindingContext = BindingContext;

            var popupPage = new MenuPopupPage
            {
                Content = menuContent,
                CloseWhenBackgroundIsClicked = true
            };

            PopupNavigation.Instance.PushAsync(popupPage).FireAndForget();
        }

        /// <summary>
        /// The menu's popup; the popup presenter closes it on Back.
        /// </summary>
        internal class MenuPopupPage : PopupPage
        {
        }
    }
}
