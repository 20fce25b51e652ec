using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using SharedControls = CYLATRO.MobileApp.Shared.Xamarin.CustomControls;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    /// <summary>
    /// The named elements and the slide template loaders that the InitializeComponent written in
    /// code (ArtikelPage.InitializeComponent.xaml.cs) fills and uses. The page shows an <see cref="ArtikelViewModel"/>:
    /// its slides are ArtikelDetails, LagerPlatzViewModels, BoxPlatzViewModels and ArtikelVorgabe,
    /// its images ArtikelImageViews.
    /// </summary>
    public partial class ArtikelPage
    {
        private ArtikelPage MainArtikelPage;
        private SharedControls.DefaultSlideView ImageSlideView;
        private SharedControls.DefaultSlideView PageSlideView;

        /// <summary>
        /// InitializeComponent sets root and parentValues; the DataTemplate calls LoadDataTemplate
        /// for every slide it creates.
        /// </summary>
        private abstract class TemplateLoader
        {
            public ArtikelPage root;
            public object[] parentValues;

            public abstract object LoadDataTemplate();
        }

        /// <summary>
        /// A list of the slide's own list view model (binding context "."), one text cell per row.
        /// </summary>
        private static CustomControls.ServiceRequestListView CreateListView(string automationId, string textPath, string detailPath)
        {
            var listView = new CustomControls.ServiceRequestListView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                AutomationId = automationId,
                ItemTemplate = new DataTemplate(() =>
                {
                    var cell = new DefaultTextCell();
                    cell.SetBinding(DefaultTextCell.TextProperty, textPath);
                    cell.SetBinding(DefaultTextCell.DetailProperty, detailPath);
                    return cell;
                })
            };
            listView.SetBinding(SharedControls.ServiceRequestListView.ViewModelProperty, ".");
            return listView;
        }

        /// <summary>
        /// The article details; a changeable detail shows an edit icon that runs the slide's
        /// ChangeArtikelDetailCommand with the row's detail.
        /// </summary>
        private class ArtikelInfoTemplate : TemplateLoader
        {
            public override object LoadDataTemplate()
            {
                var listView = CreateListView("ArtikelDetailList", nameof(ArtikelDetailViewModel.Value), nameof(ArtikelDetailViewModel.Key));
                listView.SetBinding(SharedControls.ServiceRequestListView.ViewModelProperty, nameof(ArtikelDetailPageViewModel.ArtikelDetails));
                listView.ItemTemplate = new DataTemplate(() =>
                {
                    var valueLabel = new Label { Style = (Style)root.FindStaticResource("InfoListItemText") };
                    valueLabel.SetBinding(Label.TextProperty, nameof(ArtikelDetailViewModel.Value));
                    var editIcon = new SvgCachedImage
                    {
                        Source = CustomSvgImageSource.FromResource("CYLATRO.WMS.MobileApp.Xamarin.Resources.edit-24px.svg"),
                        HeightRequest = 18,
                        WidthRequest = 18,
                        Margin = new Thickness(19, 0),
                        AutomationId = "ChangeArtikelDetailButton"
                    };
                    editIcon.SetBinding(VisualElement.IsVisibleProperty, nameof(ArtikelDetailViewModel.CanChange));
                    var editTap = new TapGestureRecognizer();
                    editTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext." + nameof(ArtikelDetailPageViewModel.ChangeArtikelDetailCommand), source: listView));
                    editTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(ArtikelDetailViewModel.Detail));
                    editIcon.GestureRecognizers.Add(editTap);
                    var keyLabel = new Label { Style = (Style)root.FindStaticResource("InfoListItemDetailText") };
                    keyLabel.SetBinding(Label.TextProperty, nameof(ArtikelDetailViewModel.Key));
                    return new ViewCell { View = new StackLayout { Style = (Style)root.FindStaticResource("InfoListStyle"), Children = { valueLabel, editIcon, keyLabel } } };
                });
                return listView;
            }
        }

        private class ArtikelLagerplatzTemplate : TemplateLoader
        {
            public override object LoadDataTemplate() => CreateListView("ArtikelLagerplatzList", "Title", "Details");
        }

        private class ArtikelBoxTemplate : TemplateLoader
        {
            public override object LoadDataTemplate() => CreateListView("ArtikelBoxList", nameof(BoxPlatzArtikelViewModel.Title), nameof(BoxPlatzArtikelViewModel.InBoxText));
        }

        private class ArtikelVorgabeTemplate : TemplateLoader
        {
            public override object LoadDataTemplate() => root.CreateVorgabeView();
        }

        private class ImageTemplate : TemplateLoader
        {
            public override object LoadDataTemplate() => root.CreateArtikelImageTemplate().CreateContent();
        }

        private class AddImageTemplate : TemplateLoader
        {
            public override object LoadDataTemplate()
            {
                // LoadAddImageTemplate binds through the element named MainArtikelPage; a page built
                // in code has no name scope of its own, so the name is registered here once.
                if (NameScope.GetNameScope(root) == null)
                {
                    var nameScope = new NameScope();
                    ((INameScope)nameScope).RegisterName("MainArtikelPage", root);
                    NameScope.SetNameScope(root, nameScope);
                }
                return root.LoadAddImageTemplate();
            }
        }

        /// <summary>
        /// One tab title of the slide view (SlideViewTitleItem); only the selected one is enabled.
        /// </summary>
        private class AdditionalInfoTitleTemplate : TemplateLoader
        {
            public override object LoadDataTemplate()
            {
                var tabLabel = new DefaultLabel { Margin = new Thickness(14) };
                tabLabel.SetBinding(Label.TextProperty, nameof(SlideViewTitleItem.Name));
                tabLabel.SetBinding(VisualElement.IsEnabledProperty, nameof(SlideViewTitleItem.IsSelected));
                tabLabel.SetDynamicResource(VisualElement.StyleProperty, "TabLabel");
                return new Telerik.XamarinForms.DataControls.ListView.ListViewTemplateCell { View = tabLabel };
            }
        }
    }
}
