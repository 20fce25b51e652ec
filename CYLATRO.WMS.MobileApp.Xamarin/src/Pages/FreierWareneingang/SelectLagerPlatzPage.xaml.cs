/*
 * Hosts an on-demand article input view inside the XAML-defined InputStack and hands it the
 * article input view model from the page's binding context. On low-height screens it hides the
 * instruction label and passes the layout info on to the storage location lists.
 */
using CYLATRO.MobileApp.Shared.Xamarin;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.FreierWareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzPage : ViewModelContentPage
    {
        private readonly OnDemandViewController<IArtikelEingabeViewModel> _artikelEingabeOnDemandViewController;

        public SelectLagerPlatzPage()
        {
            InitializeComponent();

            // InputStack only exists once InitializeComponent has run, so the controller is
            // created here.
            _artikelEingabeOnDemandViewController
                = OnDemandViewControllerFactory.CreateArtikelEingabeController(InputStack, 1);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // If the binding context is not an ISelectLagerPlatzForArtikelListViewModel, the
            // controller receives null.
            _artikelEingabeOnDemandViewController.ViewModel
                = (BindingContext as ISelectLagerPlatzForArtikelListViewModel)?.ArtikelEingabeViewModel;
        }

        protected override void UpdateResponsiveLayout(ResponsiveLayoutInfo info)
        {
            base.UpdateResponsiveLayout(info);

            // The instruction label is hidden when height is low.
            InstructionLabel.IsVisible = !info.IsLowHeight;

            LagerplatzLists.UpdateResponsiveLayout(info);
        }
    }
}
