/*
 * Navigation page that lets the application controller intercept the hardware back button before
 * default navigation handles it.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IApplicationController = CYLATRO.WMS.MobileApp.Core.IApplicationController;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomNavigationPage : NavigationPage
    {
        private IServiceProvider _serviceProvider;

        public CustomNavigationPage(Page mainPage) : base(mainPage) => InitializeComponent();

        /// <summary>
        /// Resolved lazily on first use from the shared ServiceProvider singleton and then cached
        /// in the field.
        /// </summary>
        private IServiceProvider ServiceProvider => _serviceProvider ?? (_serviceProvider = CYLATRO.MobileApp.Shared.Xamarin.ServiceProvider.Instance);

        protected override bool OnBackButtonPressed()
        {
            var appController = ServiceProvider.GetInstance<IApplicationController>();
            // A true result means the controller handled back itself, so default popping is
            // skipped. A missing controller falls through to the default behaviour.
            if (appController != null && appController.HandleBackButtonPressed())
            {
                return true;
            }

            return base.OnBackButtonPressed();
        }
    }
}
