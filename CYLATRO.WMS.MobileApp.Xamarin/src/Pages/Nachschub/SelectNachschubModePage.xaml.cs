/*
 * A XAML-compiled page on the ViewModelContentPage base whose only code-behind builds the layout
 * declared in markup.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CYLATRO.WMS.MobileApp.Xamarin.Pages;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Nachschub
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectNachschubModePage : ViewModelContentPage
    {
        public SelectNachschubModePage()
        {
            // Creates the controls from the paired XAML file; they exist only after this call.
            InitializeComponent();
        }
    }
}
