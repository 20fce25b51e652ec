using System;
using System.Globalization;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    /// <summary>
    /// Turns true into false and false into true; anything that is not a bool counts as false.
    /// </summary>
    public class InvertedBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool boolean && boolean);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool boolean && boolean);
        }
    }
}
