/*
 * Pairs a date with an item count.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard;

public class DatetimeData
{
    public DateTime Date { get; set; }
    public int NumberOfItems { get; set; }
}
