/*
 * Code-behind for a compiled-XAML page; it adds no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Artikelzustand
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzPage : ViewModelContentPage
    {
        public SelectLagerPlatzPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
