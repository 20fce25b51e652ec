/*
 * Code-behind for a XAML-compiled content page that builds its layout from markup and passes each
 * responsive layout change on to its embedded LagerplatzLists control once the base page has
 * handled it.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

using System.Diagnostics.CodeAnalysis;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Plusbuchung
{

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1601:Partial elements should be documented", Justification = "Code generated")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzForArtikelPage : ViewModelContentPage
    {
        public SelectLagerPlatzForArtikelPage()
        {
            this.InitializeComponent();
        }

        protected override void UpdateResponsiveLayout(CYLATRO.MobileApp.Shared.Xamarin.ResponsiveLayoutInfo info)
        {
            base.UpdateResponsiveLayout(info);

            // The list gets the same layout info as the page, so both adapt to one screen state.
            this.LagerplatzLists.UpdateResponsiveLayout(info);
        }
    }
}
