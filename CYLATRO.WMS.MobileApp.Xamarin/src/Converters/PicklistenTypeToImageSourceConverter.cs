/*
 * Shows a pick list template type as an embedded SVG icon from the Picklistenvorlagen resources,
 * with no recoloring. The type is matched to an icon name, spliced into the resource path and
 * loaded through CustomSvgImageSource.
 */
using FFImageLoading.Svg.Forms;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class PicklistenTypeToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource converted = null;
            // A null value or one of another type skips the lookup and returns null.
            if (value is Model.Picklisten.PicklistenVorlageTyp model)
            {
                var imageName = string.Empty;
                // VersandBoxen and RollendeKommisionierung share the box icon; unlisted values end up as null
                // through the catch.
                switch (model)
                {
                    case Model.Picklisten.PicklistenVorlageTyp.VersandBoxen:
                        imageName = "box-24px";
                        break;
                    case Model.Picklisten.PicklistenVorlageTyp.EazyShipping:
                        imageName = "eazyshipping-24px";
                        break;
                    case Model.Picklisten.PicklistenVorlageTyp.RollendeKommisionierung:
                        imageName = "box-24px";
                        break;
                }
                // An unlisted type leaves imageName empty, so the path ends in
                // "Picklistenvorlagen..svg".
                var resourceString = $"CYLATRO.WMS.MobileApp.Xamarin.Resources.Picklistenvorlagen.{imageName}.svg";
                try
                {
                    // Exceptions from the load are swallowed, so a failed lookup leaves converted
                    // null and the binding shows no image instead of crashing.
                    converted = CustomSvgImageSource.FromResource(resourceString, null);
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
