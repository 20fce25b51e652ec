/*
 * Converts a bound image model into a stream-based ImageSource built from its Bild byte array.
 * Null input or a null Bild yields null.
 */
using CYLATRO.WMS.MobileApp.Model.Image;
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class ImageItemToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource imageSource = null;
            if (value != null)
            {
                // Any non-null value must be a Model.Image.Image, because the direct cast throws
                // for other types.
                Model.Image.Image imageItemValue = (Model.Image.Image)value;
                if (imageItemValue.Bild != null)
                {
                    // Each call of the factory opens a new MemoryStream over the same array, so
                    // the source can be read more than once.
                    imageSource = ImageSource.FromStream(() =>
                    {
                        return new MemoryStream(imageItemValue.Bild);
                    });
                }
            }
            return imageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
