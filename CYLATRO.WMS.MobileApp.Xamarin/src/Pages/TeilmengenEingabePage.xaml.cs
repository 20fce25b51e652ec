/*
 * Sets up a Xamarin.Forms page whose definition list only displays data, with pull-to-refresh and
 * row selection switched off once the XAML has loaded.
 */
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeilmengenEingabePage
    {
        public TeilmengenEingabePage() : base()
        {
            // This must run first, because it creates DefinitionListView from the XAML.
            InitializeComponent();
            DefinitionListView.GetListView().IsPullToRefreshEnabled = false;
            DefinitionListView.GetListView().SelectionMode = ListViewSelectionMode.None;
        }
    }
}
