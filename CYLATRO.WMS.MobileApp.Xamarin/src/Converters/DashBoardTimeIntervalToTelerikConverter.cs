/*
 * Translates the dashboard model's TimeInterval enum into the Telerik chart TimeInterval for
 * bindings. ConvertDashboardTimeInterval holds the case mapping and Convert only checks the type,
 * so both paths fall back to the chart's Default interval for unknown input.
 */
using System;
using System.Globalization;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using Telerik.XamarinForms.Chart;
using Xamarin.Forms;
using TimeInterval = Telerik.XamarinForms.Chart.TimeInterval;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class DashBoardTimeIntervalToTelerikConverter : BindableObject, IValueConverter
    {
        public TimeInterval ConvertDashboardTimeInterval(Model.Dashboard.TimeInterval dashBoardTimeInterval)
        {
            // Each named dashboard value maps to the chart member of the same name. Any other
            // value, such as a newly added enum member, returns Default rather than throwing.
            switch (dashBoardTimeInterval)
            {
                // Year maps onto the chart's single-year interval.
                case Model.Dashboard.TimeInterval.Year: return TimeInterval.Year;
                case Model.Dashboard.TimeInterval.Day: return TimeInterval.Day;
                case Model.Dashboard.TimeInterval.Week: return TimeInterval.Week;
                case Model.Dashboard.TimeInterval.Hour: return TimeInterval.Hour;
                case Model.Dashboard.TimeInterval.Month: return TimeInterval.Month;
                default: return TimeInterval.Default;
            }
        }
        
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or one of another type also gets Default.
            if(value is Model.Dashboard.TimeInterval dashBoardTimeInterval)
            {
                return ConvertDashboardTimeInterval(dashBoardTimeInterval);
            }
            return TimeInterval.Default;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
