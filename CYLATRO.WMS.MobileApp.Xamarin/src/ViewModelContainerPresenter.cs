/*
 * Customises the shared view-model container presenter for this app. Pages are wrapped in
 * CustomNavigationPage so back presses reach the application controller. The flyout menu page is
 * built from the controller's menu view model. Non-UWP pages without a title view get a styled
 * label bound to Title. The menu scrolls to its first element whenever it is presented, and on
 * Android the keyboard is hidden when the dashboard is the root page.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Xamarin;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using Xamarin.Forms;
using IApplicationController = CYLATRO.WMS.MobileApp.Core.IApplicationController;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public class ViewModelContainerPresenter : CYLATRO.MobileApp.Shared.Xamarin.ViewModelContainerPresenter
    {
        private readonly App _app;

        /// <summary>
        /// Rejects a null app because CreateMenuPage and OnMenuPresented read from it.
        /// </summary>
        public ViewModelContainerPresenter(App app) : base(app) => _app = app ?? throw new ArgumentNullException(nameof(app));

        protected override NavigationPage CreateNavigationPage(Page page) => new CustomNavigationPage(page);

        protected override void PreparePage(Page page)
        {
            base.PreparePage(page);
            SetCustomNavigationPageTitleView(page);
        }

        protected override Page CreateMenuPage()
        {
            var menuViewModel = _app.GetServiceProvider().GetInstance<IApplicationController>().MenuViewModel;
            // The controller's MenuViewModel must be a BaseViewModel, or the cast throws.
            return new MenuPage { CoreViewModel = (BaseViewModel)menuViewModel };
        }

        protected override bool ShouldHideKeyboardForRootPage(Page page) => Device.RuntimePlatform == Device.Android && page is Pages.Dashboard.DashboardPage;

        protected override void OnMenuPresented()
        {
            base.OnMenuPresented();
            if (_app.FlyoutPage.Flyout is MenuPage menuPage)
            {
                menuPage.ScrollToFirstElement();
            }
        }

        private void SetCustomNavigationPageTitleView(Page page)
        {
            if (Device.RuntimePlatform == Device.UWP)
            {
                return;
            }

            var titleView = NavigationPage.GetTitleView(page);
            // An existing title view is kept, so pages that set their own are never overwritten.
            if (titleView != null)
            {
                return;
            }

            var label = new Label();
            // Binds to a Title property of the inherited binding context. Both styles are dynamic
            // resources, so later resource changes still apply.
            label.SetBinding(Label.TextProperty, "Title");
            label.SetDynamicResource(VisualElement.StyleProperty, "NavigationBarTitleLabel");

            var layout = new StackLayout();
            layout.Children.Add(label);
            layout.SetDynamicResource(VisualElement.StyleProperty, "NavigationPageTitleView");

            NavigationPage.SetTitleView(page, layout);
        }
    }
}
