/*
 * Builds a replace-string map from a bound hex color string, keyed by the text to replace.
 */
using Xamarin.Forms;
using System;
using System.Globalization;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class ColorStringToReplaceStringMapConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Dictionary<string, string> replaceStringMap = new Dictionary<string, string>();

            // Only a non-empty string adds the single entry that maps the fixed gray "#d8d8d8" to
            // the given color. Null, empty or non-string values return an empty map, never null.
            if (value is string hexColor && !string.IsNullOrEmpty(hexColor))
            {
                replaceStringMap.Add("#d8d8d8", hexColor);
            }

            return replaceStringMap;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

	}
}
