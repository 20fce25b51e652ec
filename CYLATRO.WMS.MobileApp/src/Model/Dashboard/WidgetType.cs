/*
 * Two chart kinds: Pie is 0 and Bar is 1, numbered implicitly.
 */
namespace CYLATRO.WMS.MobileApp.Model.Dashboard;

public enum WidgetType
{
    Pie,
    Bar,
}
