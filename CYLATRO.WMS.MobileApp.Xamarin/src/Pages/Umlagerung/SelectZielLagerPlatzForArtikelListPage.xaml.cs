/*
 * Code-behind for a page that hosts an on-demand article input view in InputStack and adapts to
 * screen height. The constructor creates the controller once, each binding context change passes
 * it the input view model, and layout updates hide the instruction label on low screens and
 * forward the layout info to the lists.
 */
using CYLATRO.MobileApp.Shared.Xamarin;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Umlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectZielLagerPlatzForArtikelListPage
    {
        private readonly OnDemandViewController<IArtikelEingabeViewModel> _artikelEingabeOnDemandViewController;
        
        public SelectZielLagerPlatzForArtikelListPage()
        {
            InitializeComponent();
            // InitializeComponent runs first so that InputStack exists when the controller is
            // created on it.
            _artikelEingabeOnDemandViewController = OnDemandViewControllerFactory.CreateArtikelEingabeController(
                InputStack,
                1);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // If the binding context is not an ISelectLagerPlatzForArtikelListViewModel, the
            // controller's view model is set to null.
            _artikelEingabeOnDemandViewController.ViewModel = (BindingContext as ISelectLagerPlatzForArtikelListViewModel)?.ArtikelEingabeViewModel;
        }

        protected override void UpdateResponsiveLayout(ResponsiveLayoutInfo info)
        {
            base.UpdateResponsiveLayout(info);
            InstructionLabel.IsVisible = !info.IsLowHeight;
            LagerplatzLists.UpdateResponsiveLayout(info);
        }
    }
}
