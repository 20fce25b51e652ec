/*
 * Labels chart DateTime axis points by the hour alone, so a time of 14:30 becomes "14 Uhr".
 */
using System;
using Telerik.XamarinForms.Chart;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class HourLabelFormatter : LabelFormatterBase<DateTime>
    {
        public override string FormatTypedValue(DateTime value)
        {
            return $"{value.Hour} Uhr";
        }
    }
}
