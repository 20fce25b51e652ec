/*
 * Builds in code a two-column grid with a camera icon and a picture icon, each with a caption
 * beneath it. Every binding uses the page itself as source with a "BindingContext." path, so
 * values come from whichever view model the page currently holds. Column widths follow the two
 * support flags through an application-level converter. Captions share one detail text style. The
 * method only returns the view, and its caller places it.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    public partial class ArtikelPage : ViewModelContentPage
    {
        private View LoadAddImageTemplate()
        {
            // An explicit page source gives the column definitions and tap recognizers the view
            // model without depending on binding context inheritance.
            Element mainPage = this;
            // Both resource keys must exist in the application resources, or the lookup fails
            // before any view is built.
            var widthConverter = (IValueConverter)Application.Current.Resources["VisibilityToGridLengthStarConverter"];
            var detailTextStyle = (Style)Application.Current.Resources["DefaultListItemDetailText"];

            var photoColumn = new ColumnDefinition();
            // Each column's width is the converter's result for its flag, so the two icons can be
            // shown or hidden independently.
            photoColumn.SetBinding(ColumnDefinition.WidthProperty, new Binding("BindingContext.AddPhotoSupported", converter: widthConverter, source: mainPage));

            var imageColumn = new ColumnDefinition();
            imageColumn.SetBinding(ColumnDefinition.WidthProperty, new Binding("BindingContext.AddImageSupported", converter: widthConverter, source: mainPage));

            var addPhotoImage = new SvgCachedImage
            {
                Margin = new Thickness(5),
                Source = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("resource://CYLATRO.WMS.MobileApp.Xamarin.Resources.camera-44px.svg"),
                Aspect = Aspect.AspectFit,
            };
            Grid.SetColumn(addPhotoImage, 0);
            Grid.SetRow(addPhotoImage, 0);
            // No CommandParameter is bound, so the command runs with a null parameter.
            var addPhotoTap = new TapGestureRecognizer();
            addPhotoTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddPhotoCommand", source: mainPage));
            addPhotoImage.GestureRecognizers.Add(addPhotoTap);

            var addPhotoLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Style = detailTextStyle
            };
            Grid.SetColumn(addPhotoLabel, 0);
            Grid.SetRow(addPhotoLabel, 1);
            addPhotoLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.AddPhotoTitle", source: mainPage));

            var addImageImage = new SvgCachedImage
            {
                Margin = new Thickness(5),
                Source = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("resource://CYLATRO.WMS.MobileApp.Xamarin.Resources.photo-44px.svg"),
                Aspect = Aspect.AspectFit,
                AutomationId = "AddImageButton"
            };
            Grid.SetColumn(addImageImage, 1);
            Grid.SetRow(addImageImage, 0);
            var addImageTap = new TapGestureRecognizer();
            addImageTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddImageCommand", source: mainPage));
            addImageImage.GestureRecognizers.Add(addImageTap);

            var addImageLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Style = detailTextStyle
            };
            Grid.SetColumn(addImageLabel, 1);
            Grid.SetRow(addImageLabel, 1);
            addImageLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.AddImageTitle", source: mainPage));

            // Placement comes from the attached Grid row and column values set above, not from the
            // order of the children.
            return new Grid
            {
                Margin = new Thickness(8, 8, 8, 20),
                ColumnDefinitions =
                {
                      photoColumn,
                      imageColumn,
                },
                RowDefinitions =
                {
                    new RowDefinition
                    {
                        // The icon row takes all height left after the Auto caption row, and
                        // AspectFit scales the icons into that space.
                        Height = new GridLength(1, GridUnitType.Star)
                    },
                    new RowDefinition
                    {
                        Height = new GridLength(1, GridUnitType.Auto)
                    }
                },
                Children =
                {
                    addPhotoImage,
                    addPhotoLabel,
                    addImageImage,
                    addImageLabel
                }
            };
        }
    }
}
