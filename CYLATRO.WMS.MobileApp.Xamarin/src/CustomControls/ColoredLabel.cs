using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public sealed class ColoredLabel : RadBorder
    {
        public ColoredLabel()
        {
            // Subscribes to its own event, so the finalizer unsubscribing holds no outside
            // reference alive.
            SizeChanged += IdLabelOnSizeChanged;
            LabelText = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            LabelText.SetDynamicResource(Label.FontFamilyProperty, "FontFamilyRegular");
            LabelText.SetDynamicResource(Label.FontSizeProperty, "SubHeadlineFontSize");
            Content = LabelText;
        }

        ~ColoredLabel()
        {
            SizeChanged -= IdLabelOnSizeChanged;
        }

        /// <summary>
        /// TextProperty
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(ColoredLabel), null);

        /// <summary>
        /// text color chosen for the current background
        /// </summary>
        public Color TextColor { get; private set; }

        /// <summary>
        /// text of this view
        /// </summary>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// The label bound by this class
        /// </summary>
        private Label LabelText { get; }

        /// <summary>
        /// set Color if object is bind
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            // Runs the base first so bound values are applied before the text and colour are
            // copied to the inner label.
            base.OnBindingContextChanged();
            SetTextColor();
            SetText();
        }

        /// <summary>
        /// ensures a minimum width for the frame
        /// </summary>
        private void IdLabelOnSizeChanged(object sender, System.EventArgs e)
        {
            // Checks the measured width, not the request, so a narrow layout is pushed to at least
            // 48 units after each resize.
            if (Width < 48)
                WidthRequest = 48;
        }

        /// <summary>
        /// sets textcolor based on background color
        /// </summary>
        private void SetTextColor()
        {
            // Dark text from the app resource on light or mostly transparent backgrounds, white
            // otherwise; throws if "TextColor" is missing from the application resources.
            var color = LabelText.TextColor = BackgroundColor.Luminosity > 0.6 || BackgroundColor.A < 0.5
                ? (Color)Application.Current.Resources["TextColor"]
                : Color.White;
            LabelText.TextColor = color;
            // Exposes the chosen colour so callers can match it; the setter is private so it
            // always follows the background.
            TextColor = color;
        }

        /// <summary>
        /// sets text to label after update
        /// </summary>
        private void SetText()
        {
            LabelText.Text = Text;
        }

        /// <summary>
        /// OnProperty Changed Methode
        /// </summary>
        /// <param name="propertyName"></param>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Only the background colour and Text are mirrored into the inner label; other
            // property changes are left to the base.
            switch (propertyName)
            {
                case nameof(BackgroundColor):
                    SetTextColor();
                    break;
                default:
                {
                    if(propertyName == nameof(Text))
                        SetText();
                    break;
                }
            }
        }
    }
}
