/*
 * Picks an embedded PNG priority badge for an integer priority from 1 to 9. Out-of-range values,
 * input that is not an int, and failed loads return null.
 */
using Xamarin.Forms;
using System;
using System.Globalization;
using System.Reflection;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class PicklistenPrioToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource converted = null;
            if (value is int priovalue)
            {
                // The bounds keep the name to one digit, so 3 loads "Prio3.png" from the
                // Picklistenvorlagen resources, while 0 or 10 load nothing.
                if (priovalue > 0 && priovalue < 10)
                {
                    var resource = $"CYLATRO.WMS.MobileApp.Xamarin.Resources.Picklistenvorlagen.Prio{priovalue}.png";
                    try
                    {
                        converted = ImageSource.FromResource(resource, Assembly.GetExecutingAssembly());
                    }
                    catch (Exception)
                    {
                    }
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
