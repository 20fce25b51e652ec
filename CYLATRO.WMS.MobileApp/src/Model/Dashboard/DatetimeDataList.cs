/*
 * Holds date/count entries plus its own NumberOfItems, which nothing here derives from the list.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard;

public class DatetimeDataList
{
    public List<DatetimeData> DatetimeData { get; set; }
    public int NumberOfItems { get; set; }
}
