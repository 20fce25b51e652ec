/*
 * Builds the content for two sections of the article info page: each section is shown as a list
 * view whose view model is the section's own binding context, with text cells for the rows.
 * InitView binds the page title, defines a template for a key/value box list and one for a
 * storage-place list, then stores both in the view model's layout under the section keys.
 */
using CYLATRO.MobileApp.Shared.Xamarin.Forms;
using CYLATRO.MobileApp.Shared.Core.Model.Web.Shared;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Xamarin.Design;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Artikel;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelPage : ViewModelContentPage
    {
        /// <summary>
        /// Needs BindingContext to already be an ArtikelPageViewModel; otherwise the cast below
        /// yields null and the dictionary writes at the end throw.
        /// </summary>
        private void InitView()
        {
            this.SetBinding(ContentPage.TitleProperty, new Binding(nameof(ArtikelPageViewModel.Title)));

            var viewModel = this.BindingContext as ArtikelPageViewModel;

            DataTemplate dataTemplateForBoxes = new DataTemplate(()=>
            {
                Xamarin.CustomControls.ServiceRequestListView boxListView = new Xamarin.CustomControls.ServiceRequestListView();
                // The binding path "." binds the list's view model to the whole binding context of
                // the created list, so each section hands its own item straight to its list.
                boxListView.SetBinding(CYLATRO.MobileApp.Shared.Xamarin.CustomControls.ServiceRequestListView.ViewModelProperty, ".");
                boxListView.VerticalOptions = LayoutOptions.FillAndExpand;
                boxListView.SetValue(View.AutomationIdProperty, "ArtikelBoxList");

                DataTemplate dataTemplateForBox = new DataTemplate(() =>
                {
                    var cell = new Xamarin.CustomControls.DefaultTextCell();
                    // Value is shown as the main text and Key as the smaller detail line, so each
                    // row reads value first and label second.
                    cell.SetBinding(Xamarin.CustomControls.DefaultTextCell.TextProperty, nameof(ArtikelDetailViewModel.Value));
                    cell.SetBinding(Xamarin.CustomControls.DefaultTextCell.DetailProperty, nameof(ArtikelDetailViewModel.Key));

                    cell.SetValue(Xamarin.CustomControls.DefaultTextCell.TextAutomationIdProperty, "BoxKeyValueItem");

                    return cell;
                });
                boxListView.ItemTemplate = dataTemplateForBox;

                return boxListView;
            });
            // A DataTemplate runs its factory each time content is made, so every section that
            // uses it gets its own list view and cell template.
            DataTemplate dataTemplate = new DataTemplate(()=> 
            {
                Xamarin.CustomControls.ServiceRequestListView listView = new Xamarin.CustomControls.ServiceRequestListView();
                listView.SetBinding(CYLATRO.MobileApp.Shared.Xamarin.CustomControls.ServiceRequestListView.ViewModelProperty, ".");
                listView.VerticalOptions = LayoutOptions.FillAndExpand;
                listView.SetValue(View.AutomationIdProperty, "ArtikelLagerplatzList");

                DataTemplate dataTemplateForWarenlagerPlatz = new DataTemplate(() =>
                {
                    var cell = new Xamarin.CustomControls.DefaultTextCell();

                    // Each storage-place row shows its Title as text and its Details underneath.
                    cell.SetBinding(Xamarin.CustomControls.DefaultTextCell.TextProperty, nameof(ArtikelWarenLagerPlatzViewModel.Title));
                    cell.SetBinding(Xamarin.CustomControls.DefaultTextCell.DetailProperty, nameof(ArtikelWarenLagerPlatzViewModel.Details));

                    cell.SetValue(Xamarin.CustomControls.DefaultTextCell.TextAutomationIdProperty, "LagerplatzItem");
                    
                    return cell;
                });
                listView.ItemTemplate = dataTemplateForWarenlagerPlatz;

                return listView;
            });
            // The storage-place template is stored under the SectionTempReadingsData key and the
            // box template under SectionBoxData; any other section key gets neither of these
            // templates here.
            viewModel.Layout.DataTemplateContentList[CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels.GroupedWarenLagerPlatzArtikelWithMhdChargeListViewModel.SectionTempReadingsData] = dataTemplate;
            viewModel.Layout.DataTemplateContentList[CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels.GroupedWarenLagerPlatzArtikelWithMhdChargeListViewModel.SectionBoxData] = dataTemplateForBoxes;            
        }
    }
}
