/*
 * Provides a list-row ViewCell whose content comes from XAML that is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoxenItemCell : ViewCell
    {
        public BoxenItemCell()
        {
            // Builds the XAML-declared content; without this call the cell has no content.
            InitializeComponent();
        }
    }
}
