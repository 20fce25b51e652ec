/*
 * Content view built from compiled XAML that, once its elements exist, creates an on-demand
 * controller for article-entry input bound to its InputStack element.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectQuellLagerPlatzContent : ContentView
    {
        /// <summary>
        /// Held in a field so the controller stays referenced as long as this view.
        /// </summary>
        private readonly OnDemandViewController<IArtikelEingabeViewModel> _artikelEingabeOnDemandViewController;

        public SelectQuellLagerPlatzContent()
        {
            InitializeComponent();

            // Must run after InitializeComponent, because InputStack is only assigned from the
            // XAML there and would still be null before.
            _artikelEingabeOnDemandViewController = OnDemandViewControllerFactory.CreateArtikelEingabeController(InputStack, 1);
        }
    }
}
