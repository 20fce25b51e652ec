/*
 * Turns a bool into an embedded SVG image source for a radio-button style checkbox. Any value that
 * is not a bool, or a resource that fails to load, yields null.
 */
using Xamarin.Forms;
using System;
using System.Globalization;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class BooleanToCheckboxConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource converted = null;
            
            if (value is bool boolean)
            {
                // True selects the checked icon and false the unchecked one; the chosen name is
                // spliced into the embedded resource path below, e.g.
                // "...Resources.radio_button_checked-24px.svg".
                var imageName = boolean ? "radio_button_checked-24px" : "radio_button_unchecked-24px";
                var resourceString = $"CYLATRO.WMS.MobileApp.Xamarin.Resources.{imageName}.svg";
                try
                {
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
