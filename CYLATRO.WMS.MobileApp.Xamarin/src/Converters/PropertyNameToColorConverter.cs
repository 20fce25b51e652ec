using Xamarin.Forms;
using System;
using System.Globalization;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    /// <summary>
    /// Represents behavior that can convert the key of an application resource to
    /// the <see cref="Color"/> object stored under that key.
    /// </summary>
    public class PropertyNameToColorConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified resource key to a color object.
        /// </summary>
        /// <returns>Returns the color stored under the key, or transparent.</returns>
        /// <param name="value">The resource key.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string values, unknown keys and keys holding something other than a Color all
            // give Transparent.
            if (value is string stringValue)
            {
                if (Application.Current.Resources.ContainsKey(stringValue))
                {
                    if (Application.Current.Resources[stringValue] is Color colorValue)
                        return colorValue;
                }
            }
            return Color.Transparent;
        }

        /// <summary>
        /// Null, empty or whitespace text gives Transparent; any other text is parsed as a hex
        /// colour such as "#FF0000".
        /// </summary>
        public static Color ConvertStringToColor(string s)
        {
            if (!string.IsNullOrWhiteSpace(s))
            {
                return Color.FromHex(s);
            }
            else
            {
                return Color.Transparent;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Reverse conversion always yields an empty string, whatever the colour.
            return string.Empty;
        }
    }
}
