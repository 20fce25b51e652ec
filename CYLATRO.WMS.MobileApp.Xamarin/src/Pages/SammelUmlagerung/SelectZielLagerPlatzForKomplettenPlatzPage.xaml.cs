/*
 * Xamarin.Forms page whose constructor only loads its compiled XAML layout; other behaviour comes
 * from ViewModelContentPage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectZielLagerPlatzForKomplettenPlatzPage : ViewModelContentPage
    {
        public SelectZielLagerPlatzForKomplettenPlatzPage()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
