/*
 * Builds, in code, the Vorgabe view and the Artikel image template for this page.
 * CreateVorgabeView stacks labels, an entry, a picker and two buttons whose texts, values and
 * commands bind by property name to the view's binding context, which this code never sets and
 * which is expected to expose the ArtikelVorgabeViewModel members. CreateArtikelImageTemplate
 * returns a DataTemplate whose images bind to ImageViewModel members and get their source through
 * a converter that FindConverter looks up, first in the page's resources, then in the
 * application's.
 */
using FFImageLoading.Forms;
using CYLATRO.WMS.MobileApp.ViewModel;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ImageViewModel = CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels.ImageViewModel;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info;
public partial class ArtikelPage : ViewModelContentPage
{
    private View CreateVorgabeView()
    {
        var introductionLabel = new Label();
        introductionLabel.SetBinding(Label.TextProperty, nameof(ArtikelVorgabeViewModel.Introduction));

        var lagerPlatzTitleLabel = new Label();
        lagerPlatzTitleLabel.SetBinding(Label.TextProperty, nameof(ArtikelVorgabeViewModel.LagerPlatzTitle));

        var lagerPlatzEntry = new Entry();
        // TwoWay writes the typed text back to LagerPlatz, and pressing return runs the same
        // command as the submit button.
        lagerPlatzEntry.SetBinding(Entry.TextProperty, nameof(ArtikelVorgabeViewModel.LagerPlatz), BindingMode.TwoWay);
        lagerPlatzEntry.SetBinding(Entry.ReturnCommandProperty, nameof(ArtikelVorgabeViewModel.SubmitLagerPlatzCommand));

        var submitLagerPlatzButton = new Button();
        submitLagerPlatzButton.SetBinding(Button.TextProperty, nameof(ArtikelVorgabeViewModel.SubmitLagerPlatzButtonText));
        submitLagerPlatzButton.SetBinding(Button.CommandProperty, nameof(ArtikelVorgabeViewModel.SubmitLagerPlatzCommand));

        var lagerPlatzBereichTitleLabel = new Label();
        lagerPlatzBereichTitleLabel.SetBinding(Label.TextProperty, nameof(ArtikelVorgabeViewModel.LagerPlatzBereichTitle));

        var lagerPlatzBereichPicker = new Picker();
        lagerPlatzBereichPicker.SetBinding(Picker.TitleProperty, nameof(ArtikelVorgabeViewModel.LagerPlatzBereichPickerTitle));
        lagerPlatzBereichPicker.SetBinding(Picker.ItemsSourceProperty, nameof(ArtikelVorgabeViewModel.LagerPlatzBereiche));
        // Each item in LagerPlatzBereiche is shown by its Title property; the path is a plain
        // string, so it is not checked at compile time like the nameof paths.
        lagerPlatzBereichPicker.ItemDisplayBinding = new Binding("Title");
        // TwoWay writes the chosen item back to LagerPlatzBereich.
        lagerPlatzBereichPicker.SetBinding(Picker.SelectedItemProperty, nameof(ArtikelVorgabeViewModel.LagerPlatzBereich), BindingMode.TwoWay);

        var submitRemoveVorgabeButton = new Button();
        submitRemoveVorgabeButton.SetBinding(Button.TextProperty, nameof(ArtikelVorgabeViewModel.SubmitRemoveVorgabeButtonText));
        submitRemoveVorgabeButton.SetBinding(Button.CommandProperty, nameof(ArtikelVorgabeViewModel.SubmitRemoveVorgabeCommand));

        return new StackLayout
        {
            Children =
            {
                introductionLabel,
                lagerPlatzTitleLabel,
                lagerPlatzEntry,
                submitLagerPlatzButton,
                lagerPlatzBereichTitleLabel,
                lagerPlatzBereichPicker,
                submitRemoveVorgabeButton
            }
        };
    }

    private DataTemplate CreateArtikelImageTemplate()
    {
        // The factory runs once per item, so each item gets its own image and tap recognizer,
        // bound against that item.
        return new DataTemplate(() =>
        {
            var image = new CachedImage
            {
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(10),
                AutomationId = "ArtikelImage"
            };
            // If FindConverter returns null, the binding has no converter and the raw Image value
            // reaches the source property.
            image.SetBinding(CachedImage.SourceProperty,
                new Binding(nameof(ImageViewModel.Image), converter: FindConverter("ImageItemToImageSourceConverter")));

            var tapGestureRecognizer = new TapGestureRecognizer();
            // Tapping the image runs the item's ImageDetailCommand.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ImageViewModel.ImageDetailCommand));
            image.GestureRecognizers.Add(tapGestureRecognizer);

            return image;
        });
    }

    private IValueConverter FindConverter(string key)
    {
        // Page resources win when both dictionaries hold the key.
        if (Resources != null && Resources.TryGetValue(key, out var value))
        {
            // If the found value is not an IValueConverter, this returns null without trying the
            // application resources.
            return value as IValueConverter;
        }

        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value as IValueConverter;
        }

        // Null when neither dictionary holds the key.
        return null;
    }
}
