/*
 * A list cell that shows a place's text and detail lines and highlights itself depending on the
 * view model bound to it. Each non-null binding context change refreshes both labels, the
 * background and the icon. Later changes to Text or Detail refresh only their own label. Highlight
 * colors are looked up by key in the application-wide resources, and the background falls back to
 * transparent when no color applies.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultPlatzCell : ViewCell
    {
        /// <summary>
        /// Bindable string shown in the main label; OneWay by default, so the cell only reads it.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(
                propertyName: nameof(Text),
                returnType: typeof(string),
                declaringType: typeof(DefaultTextCell),
                defaultValue: default(string),
                defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty DetailProperty =
            BindableProperty.Create(
                propertyName: nameof(Detail),
                returnType: typeof(string),
                declaringType: typeof(DefaultTextCell),
                defaultValue: default(string),
                defaultBindingMode: BindingMode.OneWay);

        public DefaultPlatzCell()
        {
            InitializeComponent();
        }

        public string Text
        {
            get => (string) GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string Detail
        {
            get => (string) GetValue(DetailProperty);
            set => SetValue(DetailProperty, value);
        }

        /// <summary>
        /// A null context leaves the previous labels and highlight as they were.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext != null)
            {
                UpdateTextLabel();
                UpdateDetailLabel();
                UpdateBackgroundColor();
            }
        }

        /// <summary>
        /// Null, empty or whitespace-only text hides the label so it takes no space in the layout.
        /// </summary>
        private void UpdateTextLabel()
        {
            PlatzTextLabel.Text = Text;
            PlatzTextLabel.IsVisible = !string.IsNullOrWhiteSpace(Text);
        }

        private void UpdateDetailLabel()
        {
            PlatzDetailLabel.Text = Detail;
            PlatzDetailLabel.IsVisible = !string.IsNullOrWhiteSpace(Detail);
        }

        /// <summary>
        /// Picks at most one highlight. For a suggestion, the preset place wins over the place
        /// where the article lay before, so with both flags true the cell gets the Vorgabe color
        /// and the favorite icon. A current BelegterPlatzMhdChargeViewModel gets a color but no
        /// icon. Anything else clears both.
        /// </summary>
        private void UpdateBackgroundColor()
        {
            string backgroundColorResource = null;
            string iconResource = null;

            if (BindingContext is PlatzVorschlagViewModel vorschlagViewModel)
            {
                // A null Platz counts as false, so it gives no highlight.
                if (vorschlagViewModel.Platz?.IsVorgabe ?? false)
                {
                    backgroundColorResource = "VorgabeLagerPlatzBackgroundColor";
                    iconResource = "favorite";
                }
                else if (vorschlagViewModel.Platz?.IsPlatzWoArtikelLag ?? false)
                {
                    backgroundColorResource = "BisherigerLagerPlatzBackgroundColor";
                    iconResource = "archive";
                }
            }
            else if (BindingContext is BelegterPlatzMhdChargeViewModel belegterPlatzViewModel && belegterPlatzViewModel.IsCurrent)
            {
                backgroundColorResource = "SameMhdChargeBackgroundColor";
            }

            // The key must exist in the application resources, because the indexer throws on a
            // missing key. A value that is not a Color becomes null and then transparent.
            Color? backgroundColor = !string.IsNullOrEmpty(backgroundColorResource)
                ? Application.Current.Resources[backgroundColorResource] as Color?
                : null;

            PlatzContentView.BackgroundColor = backgroundColor ?? Color.Transparent;

            // The icon key names an embedded SVG, e.g. "archive" loads
            // CYLATRO.WMS.MobileApp.Xamarin.Resources.archive.svg.
            if (iconResource != null)
            {
                Icon.Source = CustomSvgImageSource.FromResource($"CYLATRO.WMS.MobileApp.Xamarin.Resources.{iconResource}.svg");
                Icon.IsVisible = true;
                return;
            }

            // Hiding the icon here keeps a reused cell from showing an icon left over from its
            // previous item.
            Icon.IsVisible = false;
        }

        /// <summary>
        /// Only the labels react here; the background and icon are recomputed only when the binding
        /// context changes.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            try
            {
                base.OnPropertyChanged(propertyName);
            }
            catch (Exception)
            {
            }

            if (propertyName == TextProperty.PropertyName)
            {
                UpdateTextLabel();
                return;
            }

            if (propertyName == DetailProperty.PropertyName)
            {
                UpdateDetailLabel();
            }
        }
    }
}
