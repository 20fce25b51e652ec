/*
 * Turns the selected search-type option into a bool for visibility bindings. ConvertBack throws,
 * so the converter only supports one-way bindings.
 */
using Xamarin.Forms;
using System;
using System.Globalization;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class SelectedSearchTypeToVisibleConverter : BindableObject, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The match needs this exact generic pairing. The same enum wrapped with another
            // formatter type yields false.
            if (value is EnumViewModel<SearchTypeId, ISearchTypeIdFormatter> enumViewModelValue)
            {
                // Visible only for Artikel; null or another type hides the field.
                return enumViewModelValue.EnumValue == SearchTypeId.Artikel;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
