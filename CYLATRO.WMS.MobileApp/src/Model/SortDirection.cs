/*
 * Ascending or descending order; Asc is the default zero value.
 */
namespace CYLATRO.WMS.MobileApp.Model
{
    public enum SortDirection
    {
        Asc,
        Desc
    }
}
