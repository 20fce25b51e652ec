/*
 * Formats chart DateTime axis labels with a custom date pattern and an optional composite label
 * template.
 */
using System;
using Telerik.XamarinForms.Chart;

namespace CYLATRO.WMS.MobileApp.Xamarin.Converters
{
    public class DateLabelFormatter : LabelFormatterBase<DateTime>
    {
        private readonly string _pattern;
        private readonly string _label;

        public DateLabelFormatter(string pattern, string label)
        {
            _pattern = pattern;
            _label = label;
        }

        public override string FormatTypedValue(DateTime value)
        {
            var formattedDateValue = value.ToString(_pattern);

            if (string.IsNullOrEmpty(_label))
            {
                return formattedDateValue;
            }

            // _label is a composite format string whose {0} receives the formatted date, so
            // pattern "dd.MM" with label "Tag {0}" gives, for example, "Tag 05.03".
            return string.Format(_label, formattedDateValue);
        }
    }
}
