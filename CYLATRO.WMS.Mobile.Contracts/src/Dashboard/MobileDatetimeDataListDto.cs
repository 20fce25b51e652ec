/*
 * Wraps a list of dated item counts with a separate total count that nothing here keeps in step
 * with the list.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Dashboard;

public class MobileDatetimeDataListDto
{
    public List<MobileDatetimeDataDto> DatetimeData { get; set; }

    public int NumberOfItems { get; set; }
}
