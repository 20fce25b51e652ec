using System;
using System.Globalization;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    /// <summary>
    /// A place that matches the pick list's template is highlighted; any other keeps no background.
    /// </summary>
    public class MatchPicklistenVorlageColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool boolean && boolean ? (Color)Application.Current.Resources["SelectedBackgroundColor"] : Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
