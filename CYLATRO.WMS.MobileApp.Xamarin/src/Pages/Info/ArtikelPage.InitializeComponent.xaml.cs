/*
 * Builds the article page in code: it registers item templates in the page resources, lays out a
 * grid holding a title list, article name, image slider and info slider, and adds a booking
 * submenu.
 */
using Telerik.XamarinForms.DataControls;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using SharedControls = CYLATRO.MobileApp.Shared.Xamarin.CustomControls;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    public partial class ArtikelPage : ViewModelContentPage
    {
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            var mainLayout = new StackLayout();
            var contentGrid = new Grid();
            var artikelInfoViewsTitle = new AdditionalInfoTitles();
            var imageSlideView = new SharedControls.DefaultSlideView();
            var pageSlideView = new SharedControls.DefaultSlideView();

            if (StyleId == null)
            {
                StyleId = "MainArtikelPage";
            }
            if (imageSlideView.StyleId == null)
            {
                imageSlideView.StyleId = "ImageSlideView";
            }
            if (pageSlideView.StyleId == null)
            {
                pageSlideView.StyleId = "PageSlideView";
            }
            MainArtikelPage = this;
            ImageSlideView = imageSlideView;
            PageSlideView = pageSlideView;
            Resources = resources;

            var artikelInfoLoader = new ArtikelInfoTemplate { root = this };
            var artikelInfoTemplate = new DataTemplate(artikelInfoLoader.LoadDataTemplate);
            artikelInfoLoader.parentValues = new object[] { artikelInfoTemplate, resources, this };
            resources.Add("ArtikelInfo", artikelInfoTemplate);

            var artikelLagerplatzLoader = new ArtikelLagerplatzTemplate { root = this };
            var artikelLagerplatzTemplate = new DataTemplate(artikelLagerplatzLoader.LoadDataTemplate);
            artikelLagerplatzLoader.parentValues = new object[] { artikelLagerplatzTemplate, resources, this };
            resources.Add("ArtikelLagerplatz", artikelLagerplatzTemplate);

            var artikelBoxLoader = new ArtikelBoxTemplate { root = this };
            var artikelBoxTemplate = new DataTemplate(artikelBoxLoader.LoadDataTemplate);
            artikelBoxLoader.parentValues = new object[] { artikelBoxTemplate, resources, this };
            resources.Add("ArtikelBox", artikelBoxTemplate);

            var artikelVorgabeLoader = new ArtikelVorgabeTemplate { root = this };
            var artikelVorgabeTemplate = new DataTemplate(artikelVorgabeLoader.LoadDataTemplate);
            artikelVorgabeLoader.parentValues = new object[] { artikelVorgabeTemplate, resources, this };
            resources.Add("ArtikelVorgabe", artikelVorgabeTemplate);

            var imageLoader = new ImageTemplate { root = this };
            var imageTemplate = new DataTemplate(imageLoader.LoadDataTemplate);
            imageLoader.parentValues = new object[] { imageTemplate, resources, this };
            resources.Add("Image", imageTemplate);

            var addImageLoader = new AddImageTemplate { root = this };
            var addImageTemplate = new DataTemplate(addImageLoader.LoadDataTemplate);
            addImageLoader.parentValues = new object[] { addImageTemplate, resources, this };
            resources.Add("AddImage", addImageTemplate);

            this.SetBinding(TitleProperty, "Title");

            mainLayout.Style = (Style)FindStaticResource("PageNonePadding");
            mainLayout.Spacing = 0;

            contentGrid.RowSpacing = 6;
            contentGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)FindStaticResource("SlideViewTitleGridHeight") });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            Grid.SetRow(artikelInfoViewsTitle, 0);
            Grid.SetColumn(artikelInfoViewsTitle, 0);
            artikelInfoViewsTitle.SetBinding(BindingContextProperty, "ArtikelInfoViews");
            artikelInfoViewsTitle.AutomationId = "ArtikelInfoViewsTitle";
            var titleLoader = new AdditionalInfoTitleTemplate { root = this };
            var titleTemplate = new DataTemplate(titleLoader.LoadDataTemplate);
            titleLoader.parentValues = new object[] { titleTemplate, artikelInfoViewsTitle, contentGrid, mainLayout, this };
            artikelInfoViewsTitle.SetValue(RadListView.ItemTemplateProperty, titleTemplate);
            artikelInfoViewsTitle.SetValue(RadListView.LayoutDefinitionProperty, new Telerik.XamarinForms.DataControls.ListView.ListViewLinearLayout
            {
                Orientation = Telerik.XamarinForms.Common.Orientation.Horizontal
            });
            contentGrid.Children.Add(artikelInfoViewsTitle);

            var artikelNameLabel = new Label();
            Grid.SetRow(artikelNameLabel, 1);
            Grid.SetColumn(artikelNameLabel, 0);
            artikelNameLabel.SetBinding(Label.TextProperty, "ArtikelName");
            artikelNameLabel.Style = (Style)FindStaticResource("InstructionLabel");
            artikelNameLabel.Margin = (Thickness)FindStaticResource("PageInlinePadding");
            contentGrid.Children.Add(artikelNameLabel);

            imageSlideView.SetBinding(RadSlideView.ItemsSourceProperty, "ArtikelImageViews.Items");
            imageSlideView.VerticalOptions = LayoutOptions.FillAndExpand;
            Grid.SetRow(imageSlideView, 2);
            Grid.SetColumn(imageSlideView, 0);
            imageSlideView.AutomationId = "ImageSlideView";
            contentGrid.Children.Add(imageSlideView);

            var imageLoadingIndicator = new ActivityIndicator();
            imageLoadingIndicator.VerticalOptions = LayoutOptions.Center;
            imageLoadingIndicator.HorizontalOptions = LayoutOptions.Center;
            Grid.SetRow(imageLoadingIndicator, 2);
            Grid.SetColumn(imageLoadingIndicator, 0);
            imageLoadingIndicator.SetBinding(IsVisibleProperty, new Binding("ArtikelImageViews.IsLoading", BindingMode.OneWay));
            imageLoadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("ArtikelImageViews.IsLoading", BindingMode.OneWay));
            imageLoadingIndicator.Color = (Color)FindStaticResource("ActivityIndicatorColor");
            contentGrid.Children.Add(imageLoadingIndicator);

            pageSlideView.SetBinding(RadSlideView.ItemsSourceProperty, "ArtikelInfoViews.AdditionalInfoViews");
            pageSlideView.VerticalOptions = LayoutOptions.FillAndExpand;
            pageSlideView.HorizontalOptions = LayoutOptions.FillAndExpand;
            pageSlideView.SetBinding(RadSlideView.SelectedIndexProperty, new Binding("ArtikelInfoViews.SelectedAdditionalInfoViewsIndex", BindingMode.TwoWay));
            pageSlideView.AutomationId = "PageSlideViewEntry";
            Grid.SetRow(pageSlideView, 3);
            Grid.SetColumn(pageSlideView, 0);
            pageSlideView.SetValue(RadSlideView.IndicatorFontSizeProperty, 1d);
            pageSlideView.SetValue(RadSlideView.SelectedIndicatorFontSizeProperty, 1d);
            pageSlideView.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new Thickness(16, 0));
            contentGrid.Children.Add(pageSlideView);

            mainLayout.Children.Add(contentGrid);

            var separator = new BoxView();
            separator.Style = (Style)FindStaticResource("SeparatorStyle");
            separator.SetBinding(IsVisibleProperty, "IsBuchungAvalible");
            mainLayout.Children.Add(separator);

            var moreButton = new SubMenuButton();
            moreButton.SetBinding(IsVisibleProperty, "IsBuchungAvalible");

            var moreButtonsLayout = new StackLayout();
            moreButtonsLayout.Style = (Style)FindStaticResource("MoreButtonLayout");

            var plusbuchungButton = new DefaultPopupMenuButton();
            plusbuchungButton.SetValue(DefaultSvgButton.ImageSourceProperty, new ImageSourceConverter().ConvertFromInvariantString("resource://CYLATRO.WMS.MobileApp.Xamarin.Resources.Menu.plusbuchung-24px.svg"));
            plusbuchungButton.SetBinding(DefaultSvgButton.TextProperty, "PlusbuchungButtonTitel");
            plusbuchungButton.SetBinding(DefaultSvgButton.CommandProperty, "PlusbuchungCommand");
            plusbuchungButton.SetBinding(IsVisibleProperty, "IsPlusbuchungAvalible");
            plusbuchungButton.AutomationId = "MoreButtonsPlusbuchungButton";
            moreButtonsLayout.Children.Add(plusbuchungButton);

            var minusbuchungButton = new DefaultPopupMenuButton();
            minusbuchungButton.SetValue(DefaultSvgButton.ImageSourceProperty, new ImageSourceConverter().ConvertFromInvariantString("resource://CYLATRO.WMS.MobileApp.Xamarin.Resources.Menu.minusbuchung-24px.svg"));
            minusbuchungButton.SetBinding(DefaultSvgButton.TextProperty, "MinusbuchungButtonTitel");
            minusbuchungButton.SetBinding(DefaultSvgButton.CommandProperty, "MinusbuchungCommand");
            minusbuchungButton.SetBinding(IsVisibleProperty, "IsMinusbuchungAvailable");
            minusbuchungButton.AutomationId = "MoreButtonsMinusbuchungButton";
            moreButtonsLayout.Children.Add(minusbuchungButton);

            var umlagerungButton = new DefaultPopupMenuButton();
            umlagerungButton.SetValue(DefaultSvgButton.ImageSourceProperty, new ImageSourceConverter().ConvertFromInvariantString("resource://CYLATRO.WMS.MobileApp.Xamarin.Resources.Menu.umlagerung-24px.svg"));
            umlagerungButton.SetBinding(DefaultSvgButton.TextProperty, "UmlagerungButtonTitel");
            umlagerungButton.SetBinding(DefaultSvgButton.CommandProperty, "UmlagerungCommand");
            umlagerungButton.SetBinding(IsVisibleProperty, "IsUmlagerungAvailable");
            umlagerungButton.AutomationId = "MoreButtonsUmlagerungButton";
            moreButtonsLayout.Children.Add(umlagerungButton);

            moreButton.SetValue(SharedControls.SubMenuButton.MenuContentProperty, moreButtonsLayout);
            mainLayout.Children.Add(moreButton);

            Content = mainLayout;
        }

        private object FindStaticResource(string key)
        {
            // Page resources are checked first and the application's resources second, so a key
            // defined on the page overrides the global one.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
