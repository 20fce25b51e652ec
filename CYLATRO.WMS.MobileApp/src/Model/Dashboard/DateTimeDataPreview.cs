using System;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard;

/// <summary>
///     Model for DateTimeItems which are displayed in previews for the DateTimeWidget
/// </summary>
public class DatetimeDataPreview
{
    /// <summary>
    ///     Date of the preview
    /// </summary>
    public DateTime Date { get; set; }
    /// <summary>
    ///     Title of the Preview
    /// </summary>
    public string Title { get; set; }
    /// <summary>
    ///     Converter Interface to convert the Date to a String
    /// </summary>
    public IDateTimeToStringFormatter DateTimeToStringFormatter { get; set; }
}
