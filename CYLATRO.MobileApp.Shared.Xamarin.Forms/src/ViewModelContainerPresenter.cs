using System;
using System.Linq;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Shows view model containers as pages of one navigation page. The navigation page is the
    /// detail of a flyout page whose flyout is the menu, when CreateMenuPage gives one. Both pages
    /// are kept on the application.
    /// </summary>
    public class ViewModelContainerPresenter : IViewModelContainerPresenter
    {
        private readonly IFormsApplication _application;

        public ViewModelContainerPresenter(IFormsApplication application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
        }

        public Task SetRootPageAsync(IViewModelContainer container)
        {
            var page = (Page)container;
            PreparePage(page);

            var navigationPage = CreateNavigationPage(page);
            _application.NavigationPage = navigationPage;

            var flyoutPage = _application.FlyoutPage;
            if (flyoutPage == null)
            {
                var menuPage = CreateMenuPage();
                if (menuPage != null)
                {
                    // FlyoutPage refuses a flyout without a title.
                    if (string.IsNullOrEmpty(menuPage.Title))
                    {
                        menuPage.Title = "Menu";
                    }

                    flyoutPage = new FlyoutPage { Flyout = menuPage, Detail = navigationPage };
                    flyoutPage.IsPresentedChanged += FlyoutPageOnIsPresentedChanged;
                    _application.FlyoutPage = flyoutPage;
                }
            }
            else
            {
                flyoutPage.Detail = navigationPage;
                flyoutPage.IsPresented = false;
            }

            _application.MainPage = (Page)flyoutPage ?? navigationPage;

            if (ShouldHideKeyboardForRootPage(page))
            {
                ServiceProvider.Instance.GetInstanceOrNull<IKeyboardVisibilityChanger>()?.HideKeyboard();
            }

            return Task.CompletedTask;
        }

        public async Task ShowPageAsync(IViewModelContainer container, int pagesToRemoveBefore = 0)
        {
            if (_application.NavigationPage == null)
            {
                await SetRootPageAsync(container);
                return;
            }

            var page = (Page)container;
            PreparePage(page);

            var navigation = _application.NavigationPage.Navigation;
            // A page opened from the menu shows in place of the menu, as a new root page does.
            CloseMenu();
            await navigation.PushAsync(page);

            // The pages are taken out below the new page, so the user does not see them go.
            RemovePagesBelowTop(navigation, pagesToRemoveBefore);
        }

        public async Task ShowPageModalAsync(IViewModelContainer container, int pagesToRemoveBefore = 0)
        {
            if (_application.NavigationPage == null)
            {
                await SetRootPageAsync(container);
                return;
            }

            var page = (Page)container;
            PreparePage(page);

            var navigation = _application.NavigationPage.Navigation;
            for (var i = 0; i < pagesToRemoveBefore && navigation.ModalStack.Count > 0; i++)
            {
                await navigation.PopModalAsync(false);
            }

            await navigation.PushModalAsync(page);
        }

        public async Task GoBackAsync(int count = 1)
        {
            if (_application.NavigationPage == null)
            {
                return;
            }

            var navigation = _application.NavigationPage.Navigation;
            for (var i = 0; i < count; i++)
            {
                if (navigation.ModalStack.Count > 0)
                {
                    await navigation.PopModalAsync();
                }
                else if (navigation.NavigationStack.Count > 1)
                {
                    // The pages between are taken out first, so only the last step is animated.
                    RemovePagesBelowTop(navigation, count - i - 1);
                    await navigation.PopAsync();
                    return;
                }
            }
        }

        public bool IsMenuOverlayPresented()
        {
            return _application.FlyoutPage?.IsPresented ?? false;
        }

        public void OpenMenu()
        {
            var flyoutPage = _application.FlyoutPage;
            if (flyoutPage != null)
            {
                flyoutPage.IsPresented = true;
            }
        }

        public void CloseMenu()
        {
            var flyoutPage = _application.FlyoutPage;
            if (flyoutPage != null)
            {
                flyoutPage.IsPresented = false;
            }
        }

        public void ToggleMenu()
        {
            var flyoutPage = _application.FlyoutPage;
            if (flyoutPage != null)
            {
                flyoutPage.IsPresented = !flyoutPage.IsPresented;
            }
        }

        /// <summary>
        /// Forgets the navigation page, so the next page shown becomes a new root; the menu stays.
        /// </summary>
        public void Reset()
        {
            _application.NavigationPage = null;
        }

        protected virtual NavigationPage CreateNavigationPage(Page page)
        {
            return new NavigationPage(page);
        }

        /// <summary>
        /// Called for every page before it is shown.
        /// </summary>
        protected virtual void PreparePage(Page page)
        {
        }

        /// <summary>
        /// The menu shown as flyout; null shows the pages without a menu.
        /// </summary>
        protected virtual Page CreateMenuPage()
        {
            return null;
        }

        protected virtual bool ShouldHideKeyboardForRootPage(Page page)
        {
            return false;
        }

        /// <summary>
        /// Called whenever the menu opens.
        /// </summary>
        protected virtual void OnMenuPresented()
        {
        }

        private void FlyoutPageOnIsPresentedChanged(object sender, EventArgs e)
        {
            if (_application.FlyoutPage?.IsPresented == true)
            {
                OnMenuPresented();
            }
        }

        private static void RemovePagesBelowTop(INavigation navigation, int count)
        {
            for (var i = 0; i < count && navigation.NavigationStack.Count > 1; i++)
            {
                var stack = navigation.NavigationStack;
                navigation.RemovePage(stack[stack.Count - 2]);
            }
        }
    }
}
