/*
 * Builds the row template for a pick-position list: a grid with a fixed-width checkbox column and
 * a stretching column holding a text label above a detail label. Each row binds HasBeenPicked,
 * Text and DetailText from its binding context. Styles and the converter come from
 * GetStaticResource, which checks this view's resources before the application's.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
    using FFImageLoading.Forms;
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;
    using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

    public partial class PickArtikelContent : ContentView
    {
        private DataTemplate CreatePickPositionTemplate()
        {
            // The factory lambda runs for every row the list creates, so each row gets its own
            // controls and repeats the resource lookups.
            return new DataTemplate(() =>
            {
                var grid = new Grid { ColumnSpacing = 8 };
                grid.SetDynamicResource(VisualElement.StyleProperty, "DefaultTextCellGrid");
                // The 24-unit first column holds the checkbox, and the star column gives the
                // labels all remaining width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var checkboxImage = new CachedImage
                {
                    Style = (Style)GetStaticResource("CheckboxImage")
                };
                Grid.SetColumn(checkboxImage, 0);
                Grid.SetRow(checkboxImage, 0);
                // Spanning both auto-height rows keeps the checkbox beside both the text and the
                // detail line.
                Grid.SetRowSpan(checkboxImage, 2);
                checkboxImage.SetBinding(
                    CachedImage.SourceProperty,
                    new Binding("HasBeenPicked", converter: (IValueConverter)GetStaticResource("BooleanToCheckboxConverter")));
                grid.Children.Add(checkboxImage);

                var imageTextLabel = new DefaultLabel
                {
                    StyleId = "ImageTextLabel",
                    AutomationId = "PickPositionTextLabel"
                };
                Grid.SetColumn(imageTextLabel, 1);
                Grid.SetRow(imageTextLabel, 0);
                imageTextLabel.SetBinding(Label.TextProperty, new Binding("Text"));
                // A dynamic resource, unlike the one-time static lookup, picks up later
                // replacements of that dictionary entry.
                imageTextLabel.SetDynamicResource(VisualElement.StyleProperty, "DefaultListItemText");
                grid.Children.Add(imageTextLabel);

                var imageDetailLabel = new DefaultLabel
                {
                    StyleId = "ImageDetailLabel"
                };
                Grid.SetColumn(imageDetailLabel, 1);
                Grid.SetRow(imageDetailLabel, 1);
                imageDetailLabel.SetBinding(Label.TextProperty, new Binding("DetailText"));
                imageDetailLabel.SetDynamicResource(VisualElement.StyleProperty, "DefaultListItemDetailText");
                imageDetailLabel.SetDynamicResource(DefaultLabel.DisabledStyleProperty, "DefaultListItemDisabledDetailText");
                grid.Children.Add(imageDetailLabel);

                return grid;
            });
        }

        /// <summary>
        /// A key found in this view's Resources shadows the same key in the application's. A
        /// missing key returns null, and the casts above then pass null through.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
