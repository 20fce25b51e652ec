/*
 * Code-behind for a Xamarin.Forms page that places an article-entry view inside MainLayout through
 * an on-demand view. The constructor builds the on-demand view and its controller. Each
 * binding-context change passes the page's ArtikelEingabe view model to that controller, and the
 * view configuration binds the entry to it.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Retoure;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Retoure
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectArtikelPage : ViewModelContentPage
    {
        OnDemandViewController<IArtikelEingabeViewModel> _artikelEingabeOnDemandViewController;

        public SelectArtikelPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it needs MainLayout from the XAML, and it
            // creates the controller that OnBindingContextChanged dereferences.
            SetArtikelEingabe();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A null or non-SelectArtikelViewModel context assigns null here.
            _artikelEingabeOnDemandViewController.ViewModel
                = (BindingContext as SelectArtikelViewModel)?.ArtikelEingabe;
        }

        void SetArtikelEingabe()
        {
            var stackArtikelEntry = new StackOnDemandView<ArtikelEingabe, IArtikelEingabeViewModel>(MainLayout)
            {
                ViewConfiguration = entry =>
                {
                    // Reads the controller's view model when configuration runs, so the entry
                    // binds to the most recently assigned ArtikelEingabe.
                    entry.BindingContext = this._artikelEingabeOnDemandViewController.ViewModel;
                    entry.VerticalOptions = LayoutOptions.Start;
                },
                ViewIsVisible = v => v.IsVisible,
                ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsVisible),
                Position = 0
            };

            _artikelEingabeOnDemandViewController =
                new OnDemandViewController<IArtikelEingabeViewModel>(stackArtikelEntry);
        }
    }
} 
