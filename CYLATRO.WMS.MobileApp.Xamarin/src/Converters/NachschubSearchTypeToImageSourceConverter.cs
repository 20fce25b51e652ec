/*
 * Maps a Nachschub search result type to an embedded SVG icon tinted with the app's MainColor
 * resource. Pickliste, Pickwagen and Boxenplatz each get their own icon. Any other value, or a
 * load that fails, returns null.
 */
using FFImageLoading.Svg.Forms;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class NachschubSearchTypeToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource converted = null;
            if (value is Model.Picklisten.Nachschub.NachschubSearchResultType model)
            {
                // An unlisted value leaves the name empty, which gives the path
                // "...Picklistenvorlagen..svg".
                var imageName = string.Empty;
                switch (model)
                {
                    case Model.Picklisten.Nachschub.NachschubSearchResultType.Pickliste:
                        imageName = "box-24px";
                        break;
                    case Model.Picklisten.Nachschub.NachschubSearchResultType.Pickwagen:
                        imageName = "eazyshipping-24px";
                        break;
                    case Model.Picklisten.Nachschub.NachschubSearchResultType.Boxenplatz:
                        imageName = "dolly-24px";
                        break;
                }
                var resourceString = $"CYLATRO.WMS.MobileApp.Xamarin.Resources.Picklistenvorlagen.{imageName}.svg";
                try
                {
                    var customSvgImage = SvgImageSource.FromResource(resourceString);
                    // The icon's gray "#d8d8d8" is paired with MainColor in the ColorController
                    // map. The resource indexer or the cast throws if MainColor is missing or is
                    // not a Color, and the catch then leaves the result null.
                    customSvgImage.ReplaceStringMap = ColorController.GetStringMap("#d8d8d8", (Color)Application.Current.Resources["MainColor"], true);
                    converted = customSvgImage;
                }
                catch (Exception)
                {
                }
            }
            return converted;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
