/*
 * Adds a bindable Color to the cached SVG image and turns it into the image's string replacement
 * map. The map is rebuilt when Color changes and when a non-null binding context arrives.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DefaultSvgImage : SvgCachedImage
    {
        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create("Color",
                typeof(Color),
                typeof(DefaultSvgImage),
                null);

        /// <summary>
        /// ReplaceStringMap is applied to the SVG text before it renders. The helper gets the fixed
        /// hex string, the chosen Color, and whether a Color was actually set.
        /// </summary>
        private void UpdateColor()
        {
            ReplaceStringMap = ColorController.GetStringMap("#7d7d7d", Color, !Color.IsDefault);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A cleared context skips the rebuild.
            if (BindingContext is null)
            {
                return;
            }

            UpdateColor();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Exceptions from the base handler are swallowed so the Color check below still runs.
            try
            {
                base.OnPropertyChanged(propertyName);
            }
            catch (Exception)
            {
                //Nothing to do
            }

            if (propertyName == ColorProperty.PropertyName)
            {
                UpdateColor();
            }
        }
    }
}
