/*
 * Turns the selected identifier-handling option into a bool for visibility bindings. ConvertBack
 * throws, so the converter only supports one-way bindings.
 */
using Xamarin.Forms;
using System;
using System.Globalization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class SelectedIdentifierHandlingToVisibleConverter : BindableObject, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The match needs this exact generic pairing of enum and formatter interface. The same
            // enum wrapped with another formatter type falls through to false.
            if (value is EnumViewModel<IdentifierHandling, IIdentifierHandlingFormatter> enumViewModelValue)
            {
                // Visible only when All is chosen; null or another type hides the field.
                return enumViewModelValue.EnumValue == IdentifierHandling.All;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
