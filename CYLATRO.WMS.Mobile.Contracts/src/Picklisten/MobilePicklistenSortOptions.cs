/*
 * Holds the pick-list sort order, a backwards-pick flag and a start slot key that is stored as a
 * plain int.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten
{
    public class MobilePicklistenSortOptions
    {
        public MobilePicklisteSortierung PicklisteSortierung { get; set; }
        public bool IsBackwardsPickActive { get; set; }
        public int StartWarenLagerPlatzKey { get; set; }
    }
}
