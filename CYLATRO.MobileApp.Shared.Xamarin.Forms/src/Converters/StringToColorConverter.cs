using System;
using System.Globalization;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.Converters
{
    /// <summary>
    /// Turns a colour text, a hex value such as "#FF0000" or a colour name such as "Red", into a
    /// colour; empty or unreadable text gives Color.Default.
    /// </summary>
    public class StringToColorConverter : IValueConverter
    {
        private static readonly ColorTypeConverter ColorTypeConverter = new ColorTypeConverter();

        public static Color ConvertStringToColor(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return Color.Default;
            }

            try
            {
                return (Color)ColorTypeConverter.ConvertFromInvariantString(value.Trim());
            }
            catch (InvalidOperationException)
            {
                return Color.Default;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertStringToColor(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
