/*
 * Code-behind for a compiled-XAML page; its constructor only builds the controls declared in
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoxPlatzPage : ViewModelContentPage
    {
        public BoxPlatzPage()
        {
            // Named XAML elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
