/*
 * Code-behind for an info page: the constructor loads the XAML, then supplies the template that
 * draws each tab of a tab strip as a styled label bound to a SlideViewTitleItem.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelPage : ViewModelContentPage
    {
        public ArtikelPage()
        {
            InitializeComponent();

            // The factory runs once for each tab cell, so every tab gets its own label and
            // bindings.
            this.TabstripDataTemplate = new DataTemplate(() =>
            {
                var cell            = new Telerik.XamarinForms.DataControls.ListView.ListViewTemplateCell();
                var tabLabel        = new DefaultLabel();
                tabLabel.SetBinding(Label.TextProperty, new Binding(nameof(SlideViewTitleItem.Name)));
                // IsEnabled follows IsSelected, so only the selected tab's label is enabled.
                tabLabel.SetBinding(VisualElement.IsEnabledProperty, new Binding(nameof(SlideViewTitleItem.IsSelected)));
                tabLabel.SetDynamicResource(VisualElement.StyleProperty, "TabLabel");
                tabLabel.Margin     = new Thickness(14);
                cell.View           = tabLabel;
                return cell;
            });
        }
    }
}
