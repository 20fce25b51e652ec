/*
 * Pairs a date with an item count, one point in a time series.
 */
using System;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Dashboard;

public class MobileDatetimeDataDto
{
    public DateTime Date { get; set; }

    public int NumberOfItems { get; set; }
}
