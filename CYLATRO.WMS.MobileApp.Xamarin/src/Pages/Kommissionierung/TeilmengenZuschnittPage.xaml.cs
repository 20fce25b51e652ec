/*
 * Code-behind for a page bound to TeilmengenAuftragZuschnittViewModel that loads its XAML, then
 * turns off pull-to-refresh and item selection on the list inside BestandListView.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeilmengenZuschnittPage : ViewModelContentPage<TeilmengenAuftragZuschnittViewModel>
    {
        public TeilmengenZuschnittPage()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates BestandListView from the XAML;
            // before that the field would still be null.
            BestandListView.GetListView().IsPullToRefreshEnabled = false;
            BestandListView.GetListView().SelectionMode = ListViewSelectionMode.None;
        }
    }
}
