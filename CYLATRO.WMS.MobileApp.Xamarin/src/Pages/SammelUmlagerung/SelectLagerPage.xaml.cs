/*
 * Code-behind for a compiled XAML page, derived from ViewModelContentPage, whose only code builds
 * its markup-defined view.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPage : ViewModelContentPage
    {
        public SelectLagerPage()
        {
            // Creates the controls declared in the XAML, so named elements stay null until this
            // call.
            InitializeComponent();
        }
    }
}
