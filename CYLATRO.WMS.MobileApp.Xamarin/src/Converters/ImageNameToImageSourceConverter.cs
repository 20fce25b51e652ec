/*
 * Resolves an image name, given as a string or an enum value, to an embedded SVG image source that
 * can optionally be recolored. Convert normalizes the name and GetImageSource builds the resource
 * path and color map. A missing resource or input of any other type yields null.
 */
using Xamarin.Forms;
using System;
using System.Globalization;
using System.Collections.Generic;
using FFImageLoading.Svg.Forms;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class ImageNameToImageSourceConverter : IValueConverter
    {
        private ImageSource GetImageSource(object parameter, string name)
        {
            Dictionary<string, string> imageColorMap = null;
            // When the converter parameter is a Color, a string map built from the gray "#7d7d7d"
            // and that color is passed to the loader. Otherwise the map stays null.
            if (parameter is Color color)
            {
                imageColorMap = ColorController.GetStringMap("#7d7d7d", color, true);
            }
            string resourceString = $"CYLATRO.WMS.MobileApp.Xamarin.Resources.{name}.svg";
            try
            {
                return CustomSvgImageSource.FromResource(resourceString, imageColorMap);
            }
            catch (Exception)
            {
            }
            return null;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource imageSource = null;

            if (value is string stringValue)
            {
                imageSource = GetImageSource(parameter, stringValue);
            }
            else if (value is Enum enumValue)
            {
                // Enum names are lowercased, so a value named Settings looks for
                // "...Resources.settings.svg".
                imageSource = GetImageSource(parameter, enumValue.ToString().ToLower());
            }

            new SvgImageSourceConverter().Convert(imageSource, targetType, null, culture);
            return imageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
