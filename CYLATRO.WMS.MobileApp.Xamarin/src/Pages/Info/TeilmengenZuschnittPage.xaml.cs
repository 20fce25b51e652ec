/*
 * Loads the compiled XAML page, then makes its list view display-only by turning off
 * pull-to-refresh and row selection.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeilmengenZuschnittPage
    {
        public TeilmengenZuschnittPage()
        {
            InitializeComponent();

            // These settings follow InitializeComponent, which builds the XAML-defined
            // BestandListView they change.
            BestandListView.GetListView().IsPullToRefreshEnabled = false;
            BestandListView.GetListView().SelectionMode = ListViewSelectionMode.None;
        }
    }
}
