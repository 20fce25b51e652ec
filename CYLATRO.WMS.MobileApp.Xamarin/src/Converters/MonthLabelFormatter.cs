/*
 * Labels chart DateTime axis points with the culture's year-month pattern ("Y"), which shows the
 * month and year without the day.
 */
using System;
using Telerik.XamarinForms.Chart;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class MonthLabelFormatter : LabelFormatterBase<DateTime>
    {
        public override string FormatTypedValue(DateTime value)
        {
            return $"{value:Y}";
        }
    }
}
