/*
 * Builds the page from its compiled XAML and adapts it to screen size, hiding the instruction
 * label when height is low and passing the same layout info to LagerplatzLists.
 */
using CYLATRO.MobileApp.Shared.Xamarin;
using CYLATRO.WMS.MobileApp.ViewModel.Retoure;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Retoure
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzPage : ViewModelContentPage
    {
        public SelectLagerPlatzPage()
        {
            InitializeComponent();
        }

        protected override void UpdateResponsiveLayout(ResponsiveLayoutInfo info)
        {
            // Runs the base page's responsive handling before this page's own adjustments.
            base.UpdateResponsiveLayout(info);
            InstructionLabel.IsVisible = !info.IsLowHeight;
            LagerplatzLists.UpdateResponsiveLayout(info);
        }
    }
}
