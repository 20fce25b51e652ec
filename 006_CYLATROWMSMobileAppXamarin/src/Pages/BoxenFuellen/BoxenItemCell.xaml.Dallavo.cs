using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CYLATRO.WMS.MobileApp.Shared.XamarinForms.Pages;
using CYLATRO.WMS.MobileApp.Shared.Core.Constants;
using CYLATRO.WMS.MobileApp.Shared.Core;
using Xamarin.Essentials;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoxenItemCell : ViewCell
    {
        public BoxenItemCell()
        {
            // Builds the XAML layout; its bindings read from the list item set as BindingContext.
            InitializeComponent();
        }
    }
}
