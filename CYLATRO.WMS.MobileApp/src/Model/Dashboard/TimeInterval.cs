/*
 * Time units ordered from year down to hour; the values skip 2.
 */
namespace CYLATRO.WMS.MobileApp.Model.Dashboard;

public enum TimeInterval
{
    Year = 1,
    Month = 3,
    Week = 4,
    Day = 5,
    Hour = 6,
}
