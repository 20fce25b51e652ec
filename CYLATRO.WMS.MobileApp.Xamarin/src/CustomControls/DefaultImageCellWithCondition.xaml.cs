/*
 * A list cell that adds a condition badge to DefaultImageCell, showing ConditionText on a
 * background colored from the ConditionColor string. The Get overrides point the base class's
 * label, image and content lookups at this cell's own XAML elements, so the inherited logic drives
 * them. The badge is refreshed when a non-null binding context is set, and again whenever either
 * bindable property changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultImageCellWithCondition : DefaultImageCell
    {
        #region Constructors

        public DefaultImageCellWithCondition()
        {
            InitializeComponent();
        }

        #endregion

        #region Events & event handlers

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // With a null context the badge is not touched, so it keeps whatever it showed before.
            if (BindingContext != null)
            {
                UpdateConditionTextLabel();
                UpdateConditionTextLabelTextColor();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The base class asks these overrides for its controls, so each one returns the matching
        /// element declared in this cell's XAML.
        /// </summary>
        protected override Label GetDetailLabel()
        {
            return ImageDetailWithConditionLabel;
        }

        protected override Label GetTextLabel()
        {
            return ImageTextWithConditionLabel;
        }

        protected override Label GetErrorLabel()
        {
            return ImageErrorWithConditionLabel;
        }

        protected override View GetContentView()
        {
            return ImageWithConditionContentView;
        }

        protected override FFImageLoading.Forms.CachedImage GetCachedImage()
        {
            return CachedImageWithCondition;
        }

        private void UpdateConditionTextLabel()
        {
            ConditionTextLabel.Text = ConditionText;
            // The badge is hidden for null, empty or whitespace-only text, though the text is
            // still assigned to the label.
            ConditionLabel.IsVisible = !string.IsNullOrWhiteSpace(ConditionText);
        }

        private void UpdateConditionTextLabelTextColor()
        {
            var backgroundColor = CYLATRO.MobileApp.Shared.Xamarin.Converters.StringToColorConverter.ConvertStringToColor(ConditionColor);
            ConditionLabel.BackgroundColor = backgroundColor;
            // The text color is derived from the app-wide TextColor resource and the badge
            // background, so the text stays readable on light or dark badges.
            ConditionTextLabel.TextColor = DefaultTextCell.TextColorDependentByBackgroundColor((Color)Application.Current.Resources["TextColor"], backgroundColor);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Each property triggers only its own update, and any other name gets only the base
            // handling.
            if (propertyName == ConditionTextProperty.PropertyName)
            {
                UpdateConditionTextLabel();
            }
            else if (propertyName == ConditionColorProperty.PropertyName)
            {
                UpdateConditionTextLabelTextColor();
            }
        }

        #endregion

        #region Bindable Properties

        /// <summary>
        /// Both properties are strings with no default value or change callback, so changes are
        /// handled in OnPropertyChanged instead.
        /// </summary>
        public static readonly BindableProperty ConditionTextProperty = BindableProperty.Create(nameof(ConditionText), typeof(string), typeof(DefaultImageCellWithCondition));
        public static readonly BindableProperty ConditionColorProperty = BindableProperty.Create(nameof(ConditionColor), typeof(string), typeof(DefaultImageCellWithCondition));

        public string ConditionText
        {
            get => (string)GetValue(ConditionTextProperty);
            set => SetValue(ConditionTextProperty, value);
        }

        public string ConditionColor
        {
            get => (string)GetValue(ConditionColorProperty);
            set => SetValue(ConditionColorProperty, value);
        }

        #endregion
    }
}
