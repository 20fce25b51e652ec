/*
 * Defines a Xamarin.Forms list cell whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.NachschubProduktion
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NachschubArtikelItemCell : ViewCell
    {
        public NachschubArtikelItemCell()
        {
            // Builds the XAML-declared views; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
