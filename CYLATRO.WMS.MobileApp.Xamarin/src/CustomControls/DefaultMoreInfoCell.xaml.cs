/*
 * A list cell that extends DefaultImageCell with a "more info" badge and an extra detail line,
 * driven by three bindable string properties. Each property is pushed into its label in two ways:
 * all three at once when a non-null binding context arrives, or one at a time when that property
 * alone changes. The Get overrides give the base class this cell's own XAML controls.
 */
using CYLATRO.MobileApp.Shared.Xamarin.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultMoreInfoCell : DefaultImageCell
    {
        /// <summary>
        /// Defaults to null, so the badge starts hidden until a non-blank value is set.
        /// </summary>
        public static readonly BindableProperty MoreInfoTextProperty =
            BindableProperty.Create("MoreInfoText",
                                    typeof(string),
                                    typeof(DefaultMoreInfoCell),
                                    null);

        public static readonly BindableProperty MoreInfoDetailTextProperty =
            BindableProperty.Create("MoreInfoDetailText",
                                    typeof(string),
                                    typeof(DefaultMoreInfoCell),
                                    null);

        public static readonly BindableProperty MoreInfoColorProperty =
            BindableProperty.Create("MoreInfoColor",
                                    typeof(string),
                                    typeof(DefaultMoreInfoCell),
                                    null);

        public DefaultMoreInfoCell()
        {
            InitializeComponent();
        }

        public string MoreInfoText { get => (string)GetValue(MoreInfoTextProperty); set => SetValue(MoreInfoTextProperty, value); }

        public string MoreInfoDetailText { get => (string)GetValue(MoreInfoDetailTextProperty); set => SetValue(MoreInfoDetailTextProperty, value); }

        public string MoreInfoColor { get => (string)GetValue(MoreInfoColorProperty); set => SetValue(MoreInfoColorProperty, value); }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // With a null context, the labels keep whatever they last showed.
            if (BindingContext != null)
            {
                UpdateMoreInfoTextLabel();
                UpdateMoreInfoDetailTextLabel();
                UpdateMoreInfoTextLabelTextColor();
            }
        }

        protected override Label GetDetailLabel()
        {
            // The base class reads its labels, content view and image through these overrides, so
            // it works on this layout's controls.
            return MoreInfoImageDetailLabel;
        }

        protected override Label GetTextLabel()
        {
            return MoreInfoImageTextLabel;
        }

        protected override View GetContentView()
        {
            return MoreInfoContentView;
        }

        protected override FFImageLoading.Forms.CachedImage GetCachedImage()
        {
            return MoreInfoCachedImage;
        }

        private void UpdateMoreInfoTextLabel()
        {
            MoreInfoTextLabel.Text = MoreInfoText;
            // Visibility is set on the badge container MoreInfoLabel, not on the text label.
            // Whitespace-only text such as "  " counts as blank and hides it.
            MoreInfoLabel.IsVisible = !string.IsNullOrWhiteSpace(MoreInfoText);
        }

        private void UpdateMoreInfoTextLabelTextColor()
        {
            // The same color fills the badge background and is used to pick a readable text color.
            Color color = StringToColorConverter.ConvertStringToColor(MoreInfoColor);
            MoreInfoLabel.BackgroundColor = color;

            // Requires the application resources to hold a Color under "TextColor", otherwise the
            // lookup or the cast fails.
            MoreInfoTextLabel.TextColor = DefaultTextCell.TextColorDependentByBackgroundColor((Color)global::Xamarin.Forms.Application.Current.Resources["TextColor"], color);
        }

        private void UpdateMoreInfoDetailTextLabel()
        {
            MoreInfoDetailTextLabel.Text = MoreInfoDetailText;
            MoreInfoDetailTextLabel.IsVisible = !string.IsNullOrWhiteSpace(MoreInfoDetailText);
        }

        /// <summary>
        /// Each property change arrives here by name, so only the matching label is refreshed, and
        /// this happens whether or not a binding context is set.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == MoreInfoTextProperty.PropertyName)
            {
                UpdateMoreInfoTextLabel();
            }
            else if (propertyName == MoreInfoDetailTextProperty.PropertyName)
            {
                UpdateMoreInfoDetailTextLabel();
            }
            else if (propertyName == MoreInfoColorProperty.PropertyName)
            {
                UpdateMoreInfoTextLabelTextColor();
            }
        }
    }
}
