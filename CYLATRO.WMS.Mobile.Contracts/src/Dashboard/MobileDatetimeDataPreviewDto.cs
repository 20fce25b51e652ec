/*
 * Pairs a date with a title string.
 */
using System;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Dashboard;

public class MobileDatetimeDataPreviewDto
{
    public DateTime Date { get; set; }

    public string Title { get; set; }
}
