/*
 * Code-behind for a XAML-compiled content page that adapts its markup-built layout to screen size:
 * after the base page handles each responsive layout update, it adjusts its own controls.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

using System.Diagnostics.CodeAnalysis;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Plusbuchung
{

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1601:Partial elements should be documented", Justification = "Code generated")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzPage : ViewModelContentPage
    {
        public SelectLagerPlatzPage()
        {
            this.InitializeComponent();
        }

        protected override void UpdateResponsiveLayout(CYLATRO.MobileApp.Shared.Xamarin.ResponsiveLayoutInfo info)
        {
            base.UpdateResponsiveLayout(info);

            // Hiding the instruction text when IsLowHeight is true leaves more vertical room for
            // the list, and it reappears once height allows.
            this.InstructionLabel.IsVisible = !info.IsLowHeight;
            this.LagerplatzLists.UpdateResponsiveLayout(info);
        }
    }
}
