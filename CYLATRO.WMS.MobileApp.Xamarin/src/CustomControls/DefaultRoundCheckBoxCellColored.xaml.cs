using System.Diagnostics.CodeAnalysis;
using CYLATRO.MobileApp.Shared.Xamarin.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultRoundCheckBoxCellColored : DefaultRoundCheckBoxCell
    {
        /// <summary>
        /// Properties of <see cref="LabelTextColorProperty"/>
        /// </summary>
        public static readonly BindableProperty LabelTextColorProperty
            = BindableProperty.Create(
                nameof(LabelTextColor),
                typeof(string),
                typeof(DefaultMoreInfoCell),
                default(string),
                defaultBindingMode: BindingMode.OneWay
            );

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public DefaultRoundCheckBoxCellColored() => InitializeComponent();

        /// <inheritdoc />
        protected override Label GetDetailLabel() => CheckBoxCellColoredDetailLabel;

        /// <inheritdoc />
        protected override Label GetTextLabel() => CheckBoxCellColoredTextLabel;

        /// <inheritdoc />
        protected override Label GetErrorLabel() => CheckBoxCellColoredErrorLabel;

        /// <summary>
        /// Gets or Sets the background color of the label border.
        /// </summary>
        public string LabelTextColor
        {
            get => (string)GetValue(LabelTextColorProperty);
            set => SetValue(LabelTextColorProperty, value);
        }

        /// <inheritdoc />
        protected override void OnBindingContextChanged()
        {
            // Base handling runs before the null check, so it still happens when the context is
            // cleared.
            base.OnBindingContextChanged();
            if (BindingContext is null)
            {
                return;
            }

            UpdateTextLabelTextColor();
        }

        /// <summary>
        /// When the binding context changes to a non-null value, the string in LabelTextColor is
        /// converted to a Color and set as the background of CheckBoxCellLabel. The text label's
        /// color is then picked from the app's "TextColor" resource and that background. The label
        /// overrides hand the base cell this class's XAML labels. No property-changed callback is
        /// registered, so changing LabelTextColor alone does not recolor until the binding context
        /// changes again.
        /// </summary>
        private void UpdateTextLabelTextColor()
        {
            // The converted color is read once and used both as the background and as the input
            // for the text-color choice below.
            var labelTextColor = StringToColorConverter.ConvertStringToColor(LabelTextColor);
            CheckBoxCellLabel.BackgroundColor = labelTextColor;
            CheckBoxCellColoredTextLabel.TextColor = DefaultTextCell.TextColorDependentByBackgroundColor(
                (Color) Application.Current.Resources["TextColor"],
                labelTextColor
            );
        }
    }
}
