/*
 * Sort settings for a pick list: the sort order, whether picking runs backwards, and the start
 * storage place key.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PicklistenSortOptions
    {
        public PicklisteSortierung PicklisteSortierung { get; set; }
        public bool IsBackwardsPickActive { get; set; }
        public int StartWarenLagerPlatzKey { get; set; }
    }
}
