using System;
using System.Globalization;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    /// <summary>
    /// Turns a percentage (0 to 100) into a fraction (0 to 1), e.g. for an opacity.
    /// </summary>
    public class PercentToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? 1d : System.Convert.ToDouble(value, culture) / 100d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? 100d : System.Convert.ToDouble(value, culture) * 100d;
        }
    }
}
